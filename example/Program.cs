// The host's part: builds the scene and runs its frames.
using System;
using UnityEngine;

Scene scene = new Scene();
bool running = false;
// Runs until a script sets Application.hasQuit; at 0.02 s per frame, frame 1250 ends at 25 s.
for (int frame = 1; !Application.hasQuit; frame++)
{
	// Pressed before the frame so that frame's Update calls see it; Engine.Frame clears pressed
	// keys at its end.
	if (frame == 2000) Input.Press("Escape");
	Engine.Frame(Scene.Step);
	if (frame == 1250) scene.horse.OnTriggerEnter(scene.player);
	// running keeps the last printed flag, so a line is written at the scare and on each later
	// change.
	if (frame == 1250 || scene.horse.Mek.GetBool("Isrunning") != running)
	{
		running = scene.horse.Mek.GetBool("Isrunning");
		Vector3 at = scene.horse.transform.position;
		Console.WriteLine($"{Time.time:F2}s Isrunning {running} at ({at.x:F0}, {at.z:F0}), {scene.horse.GetComponent<NavMeshAgent>().remainingDistance:F1} left");
	}
}
Console.WriteLine("Escape: BackKeyQuit quit.");

public class Scene
{
	public const float Step = 0.02f;
	public AIhorse horse;
	public Collider player;
	public noiserandomiser noise;

	public Scene()
	{
		// The engine's lists, clock and quit flag are static, so each new Scene clears them first.
		Engine.Reset();
		GameObject horseObject = new GameObject();
		horseObject.transform.position = new Vector3(1000, 5, 1000);
		horseObject.AddComponent<NavMeshAgent>().speed = 150;
		horseObject.AddComponent<Animator>();
		horse = horseObject.AddComponent<AIhorse>();
		horse.minTime = 2;
		player = new GameObject { tag = "Player" }.AddComponent<Collider>();
		GameObject noiseObject = new GameObject();
		noiseObject.AddComponent<AudioSource>();
		noise = noiseObject.AddComponent<noiserandomiser>();
		noise.noise = new[] { new AudioClip { name = "neigh" }, new AudioClip { name = "snort" } };
		noise.minTime = 3;
		new GameObject().AddComponent<BackKeyQuit>();
		new GameObject().AddComponent<gamenavwaypoint>();
	}
}
