using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the example's level, built anew.
public abstract class Level
{
	protected Level()
	{
		Engine.Reset();
		Scene.Build();
	}

	protected static Animator Rider => GameObject.Find("Player").GetComponent<Animator>();

	protected static void Run(float seconds)
	{
		for (int i = 0; i < System.Math.Round(seconds * 50); i++)
			Engine.Frame(0.02f);
	}

	protected static void Ride(float seconds, float vertical, float horizontal = 0)
	{
		Engine.SetAxis("Vertical", vertical);
		Engine.SetAxis("Horizontal", horizontal);
		Run(seconds);
	}

	// Rides on until the bike crashes, for ten seconds at the most.
	protected static void RideToCrash(float vertical)
	{
		Ride(0, vertical);
		for (int i = 0; i < 500 && !Scene.Bike.crash; i++)
			Engine.Frame(0.02f);
		Assert.True(Scene.Bike.crash);
	}
}
