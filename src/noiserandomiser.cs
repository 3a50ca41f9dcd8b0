using System;
using UnityEngine;

[Serializable]
public class noiserandomiser : MonoBehaviour
{
	public AudioClip[] noise;
	public float minTime = 0.5f;
	public float threshhold = 0.5f;
	private int lastTime;
	
	public virtual void Update()
	{
		// Each frame after minTime has passed, a draw above threshhold plays a random clip;
		// either way the timer resets to the current whole second.
		if(Time.time - lastTime > minTime)
		{
			if(UnityEngine.Random.value > threshhold)
			{
				// Range with int arguments excludes the upper bound, so the index stays within
				// noise.
				audio.clip = noise[UnityEngine.Random.Range(0, noise.Length)];
				audio.volume = 0.5f;
				audio.Play();
				lastTime = ((int) Time.time);
			}
			else
			{
				lastTime = ((int) Time.time);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
