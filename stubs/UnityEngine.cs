// Stand-in for the Unity engine: only what src/ calls, and Engine, the host's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Vector3(float x, float y, float z)
	{
		public float x = x, y = y, z = z;
		public static float Distance(Vector3 a, Vector3 b) { float x = a.x - b.x, y = a.y - b.y, z = a.z - b.z; return MathF.Sqrt(x * x + y * y + z * z); }
	}

	public class GameObject
	{
		public string tag;
		public Transform transform;
		public GameObject() { transform = AddComponent<Transform>(); }
		public T AddComponent<T>() where T : Component, new() { T part = new T { gameObject = this }; Engine.parts.Add(part); return part; }
	}

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => (T) GetComponent(typeof(T));
		public Component GetComponent(Type type) => Engine.parts.FirstOrDefault(part => part.gameObject == gameObject && type.IsInstanceOfType(part));
		public bool CompareTag(string tag) => gameObject.tag == tag;
	}

	public class Transform : Component { public Vector3 position; }
	public class Collider : Component { }

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);
	}

	public class WaitForSeconds(float seconds) { internal float seconds = seconds; }
	public static class Time { public static float time { get; internal set; } }
	public static class Mathf { public const float Infinity = float.PositiveInfinity; }

	public static class Random
	{
		public static float value => (float) System.Random.Shared.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public class Animator : Component
	{
		HashSet<string> on = new();
		public void SetBool(string name, bool value) { if (value) on.Add(name); else on.Remove(name); }
		public bool GetBool(string name) => on.Contains(name);
	}

	public class NavMeshAgent : Component
	{
		public float speed;
		Vector3? destination;
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public float remainingDistance => Vector3.Distance(transform.position, destination ?? transform.position);
		/// <summary>
		/// Agents glide straight to the destination at full speed, with no NavMesh or acceleration
		/// as Unity's have.
		/// </summary>
		internal void Move(float step)
		{
			Vector3 from = transform.position, to = destination ?? from;
			float part = speed * step / remainingDistance;
			transform.position = part < 1 ? new Vector3(from.x + (to.x - from.x) * part, from.y + (to.y - from.y) * part, from.z + (to.z - from.z) * part) : to;
		}
	}

	public class AudioClip { public string name; }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() => Console.WriteLine("[sound] " + clip.name + " at volume " + volume);
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		internal static HashSet<string> pressed = new();
		public static void Press(string name) => pressed.Add(name);
		/// <summary>
		/// GetKey here is true only in the frame of the press, unlike Unity's, which holds while
		/// the key is down; GetButtonDown accepts any name, where Unity throws for an undefined
		/// button.
		/// </summary>
		public static bool GetKey(KeyCode key) => GetButtonDown(key.ToString());
		public static bool GetButtonDown(string button) => pressed.Contains(button);
	}

	public static class Application
	{
		public static bool hasQuit;
		public static void Quit() => hasQuit = true;
	}

	public static class Engine
	{
		internal static List<Component> parts = new();
		static List<(IEnumerator routine, float due)> waiting = new();
		static HashSet<Component> started = new();
		public static void Reset() { parts.Clear(); waiting.Clear(); Time.time = 0; Application.hasQuit = false; }
		public static void Frame(float step)
		{
			Time.time += step;
			foreach (MonoBehaviour script in parts.OfType<MonoBehaviour>().ToList())
			{
				if (started.Add(script)) Call(script, "Start");
				Call(script, "Update");
			}
			foreach (var wait in waiting.Where(wait => wait.due <= Time.time).ToList()) { waiting.Remove(wait); Resume(wait.routine); }
			foreach (NavMeshAgent agent in parts.OfType<NavMeshAgent>()) agent.Move(step);
			Input.pressed.Clear();
		}
		/// <summary>
		/// Only public Start and Update are found here, unlike Unity, which also calls private
		/// ones.
		/// </summary>
		static void Call(MonoBehaviour script, string name) => script.GetType().GetMethod(name, Type.EmptyTypes)?.Invoke(script, null);
		internal static void Resume(IEnumerator routine)
		{
			if (routine.MoveNext()) waiting.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}
	}
}
