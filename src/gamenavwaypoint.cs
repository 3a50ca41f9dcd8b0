/*
 * Empty MonoBehaviour whose Start, Update and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class gamenavwaypoint : MonoBehaviour
{
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void Main()
	{
	}
}
