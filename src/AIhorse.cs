/*
 * Makes a NavMesh agent roam and flee. A Player entering its trigger sends it to a random point in
 * the minPosition–maxPosition box, and a timer check started from Update sometimes picks a random
 * point within 101 units instead. currentlyOnRun, set from remaining distance, blocks roaming
 * while a path is pending, and randomlocalpos with localCalcIsDone hand the picked point from
 * FindALocalPosition to CheckTime.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class AIhorse : MonoBehaviour
{
	public Vector3 minPosition = new Vector3(0.499f, 0.17f, 0.476f);
	public Vector3 maxPosition = new Vector3(1999.13f, 13.64f, 1999.24f);
	public Animator Mek;
	public Vector3 randomlocalpos;
	public bool localCalcIsDone;
	public bool currentlyOnRun;
	public float minTime = 0.5f;
	public float threshhold = 0.5f;
	private int lastTime;
	private NavMeshAgent agent;
	
	public virtual void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		Mek = GetComponent<Animator>();
		Mek.SetBool("Isrunning", false);
		Mek.SetBool("Iswalking", false);
	}
	
	public virtual void Update()
	{
		// A fresh CheckTime coroutine is started every frame; it ends at once unless more than
		// minTime has passed since lastTime.
		StartCoroutine(CheckTime());
		// Only an exact zero counts as arrived; Infinity (no path) and any positive distance mark
		// the horse as running.
		if(agent.remainingDistance != Mathf.Infinity && agent.remainingDistance == 0)
		{
			currentlyOnRun = false;
			Mek.SetBool("Isrunning", false);
		}
		else
		{
			currentlyOnRun = true;
			Mek.SetBool("Isrunning", true);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.CompareTag("Player"))
		{
			Debug.Log("in 'scare' radius! IMA RUNN AWAYYYY!");
			Vector3 randomPos = new Vector3(UnityEngine.Random.Range(minPosition.x, maxPosition.x), UnityEngine.Random.Range(minPosition.y, maxPosition.y), UnityEngine.Random.Range(minPosition.z, maxPosition.z));
			agent.SetDestination(randomPos);
			Mek.SetBool("Isrunning", true);
		}
	}
	
	public virtual IEnumerator FindALocalPosition()
	{
		float distancefromtarget = Mathf.Infinity;
		var iterations = 0;
		Debug.Log("Calculating new local position from MIN and MAX of map...");
		float startingTime = Time.time;
		float totalTimeSpent;
		// Draws points from the whole box until one lies within 101 units of the horse, waiting
		// 0.01 s between draws.
		while(distancefromtarget > 101)
		{
			iterations++;
			randomlocalpos = new Vector3(UnityEngine.Random.Range(minPosition.x, maxPosition.x), UnityEngine.Random.Range(minPosition.y, maxPosition.y), UnityEngine.Random.Range(minPosition.z, maxPosition.z));
			distancefromtarget = Vector3.Distance(randomlocalpos, transform.position);
			yield return new WaitForSeconds(0.01f);
		}
		totalTimeSpent = Time.time - startingTime;
		Debug.Log("number of recaluculation iterations: " + iterations);
		Debug.Log("Number of seconds spent on calculations: " + totalTimeSpent);
		Debug.Log(distancefromtarget);
		localCalcIsDone = true;
	}
	
	public virtual IEnumerator CheckTime()
	{
		if(Time.time - lastTime > minTime)
		{
			// Roams only when the random draw is above threshhold and no path is in progress;
			// the timer resets either way.
			if(UnityEngine.Random.value > threshhold && currentlyOnRun == false)
			{
				Debug.Log("Time for random roaming!");
				// lastTime is truncated to a whole second, so at 3.7 s it becomes 3, and a frame
				// at 3.72 s already gives 0.72 > minTime 0.5.
				lastTime = ((int) Time.time);
				StartCoroutine(FindALocalPosition());
				// Polls every 0.1 s until FindALocalPosition sets the flag.
				while(localCalcIsDone == false)
				{
					yield return new WaitForSeconds(0.1f);
				}
				agent.SetDestination(randomlocalpos);
				localCalcIsDone = false;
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
