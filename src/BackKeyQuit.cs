using System;
using UnityEngine;

[System.Serializable]
public class BackKeyQuit : MonoBehaviour {
		public BackKeyQuit () {}
		public virtual void Update () {
			// Escape counts while held, but "Back" must be an Input Manager button or Unity throws
			// an error.
			if (Input.GetKey (KeyCode.Escape) || Input.GetButtonDown("Back")) Application.Quit ();
		}
		public virtual void Main () {}
}
