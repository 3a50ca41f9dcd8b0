/*
 * Checks AIhorse, noiserandomiser and BackKeyQuit through the engine loop: each test gets a new
 * Scene, whose constructor resets the engine's static state, and a StringWriter that captures
 * console output. Tests advance time by calling Engine.Frame with Scene.Step, directly or through
 * RunUntil, then assert on the Isrunning flag, the agent's remaining distance, the audio clip and
 * the printed text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so one test at a time: the stand-in's state is static.
public class Jobs
{
	Scene scene = new Scene();
	StringWriter console = new StringWriter();
	public Jobs() => Console.SetOut(console);
	bool Running => scene.horse.Mek.GetBool("Isrunning");
	NavMeshAgent Agent => scene.horse.GetComponent<NavMeshAgent>();

	void RunUntil(Func<bool> done)
	{
		// The 50000-frame cap (1000 s of game time) makes a condition that never holds fail the
		// assert instead of hanging.
		for (int frame = 0; frame < 50000 && !done(); frame++) Engine.Frame(Scene.Step);
		Assert.True(done());
	}

	[Fact]
	public void IdleHorseRoamsToANearPoint()
	{
		scene.horse.threshhold = 0;
		RunUntil(() => console.ToString().Contains("Time for random roaming!"));
		Assert.True(Time.time > scene.horse.minTime);
		Agent.speed = 0; // stays at the start, which the point is near
		RunUntil(() => Time.time > 3);
		// Two pieces means roaming was written exactly once.
		Assert.Equal(2, console.ToString().Split("roaming").Length);
		scene.horse.minTime = 1000; // one search: a second would also write randomlocalpos
		RunUntil(() => Running);
		Assert.Contains("number of recaluculation iterations", console.ToString());
		// A nonzero distance shows a destination was set; the horse has not moved toward it since
		// its speed is 0.
		Assert.InRange(Agent.remainingDistance, 0.001f, 101);
	}

	[Fact]
	public void PlayerScaresTheHorseOtherTagsDoNot()
	{
		// One frame first, so Start has run before the trigger.
		Engine.Frame(Scene.Step);
		scene.horse.OnTriggerEnter(new GameObject().AddComponent<Collider>());
		Assert.False(Running || Agent.remainingDistance > 0);
		scene.horse.OnTriggerEnter(scene.player);
		Assert.Contains("IMA RUNN AWAYYYY!", console.ToString());
		Assert.True(Running && Agent.remainingDistance > 0);
	}

	[Fact]
	public void RunAnimationFollowsThePath()
	{
		scene.horse.minTime = 1000;
		Animator animator = scene.horse.GetComponent<Animator>();
		animator.SetBool("Isrunning", true);
		animator.SetBool("Iswalking", true);
		Engine.Frame(Scene.Step);
		Assert.False(Running || animator.GetBool("Iswalking"));
		Agent.SetDestination(new Vector3(1010, 5, 1000));
		Engine.Frame(Scene.Step);
		Assert.True(Running);
		RunUntil(() => !Running);
	}

	[Fact]
	public void NoisePlaysARandomClipAtHalfVolumeNeverAtThreshholdOne()
	{
		AudioSource audio = scene.noise.audio;
		scene.noise.threshhold = 1;
		RunUntil(() => Time.time > 10);
		Assert.Null(audio.clip);
		scene.noise.threshhold = 0;
		RunUntil(() => Time.time > 20);
		Assert.Contains(audio.clip, scene.noise.noise);
		// Four pieces means exactly three clips played at half volume.
		Assert.Equal(4, console.ToString().Split(" at volume 0.5").Length); // 12, 15 and 18 s
	}

	[Fact]
	public void EscapeOrBackQuitsNothingElseDoes()
	{
		RunUntil(() => Time.time > 1);
		Assert.False(Application.hasQuit);
		foreach (string name in new[] { "Escape", "Back" })
		{
			// A new Scene clears hasQuit, so each key is tested on its own.
			scene = new Scene();
			Input.Press(name);
			Engine.Frame(Scene.Step);
			Assert.True(Application.hasQuit);
		}
	}
}
