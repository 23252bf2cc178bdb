/*
 * Checks the helper tools: the minimap camera follows the bike from above, far traffic is switched
 * by distance, and a fade image fades in and then removes itself. Pools hand out idle copies of
 * prefabs and sounds, which switch off after a set time. A spawner GUI shows a button for each
 * entry, the menu loads the level chooser, and a checkpoint draws its gizmo. Most pool tests run
 * one frame before touching the pools.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ToolTests : Level
{
	[Fact]
	public void TheMinimapFollowsTheBikeFromAbove()
	{
		// After 2 s of steering half right, the camera sits at height 300 straight above the bike
		// and shares its heading to two decimals.
		Ride(2, 1, 0.5f);
		var bike = Scene.Bike.transform;
		var camera = GameObject.Find("MiniMapCam").transform;
		Assert.Equal(new Vector3(bike.position.x, 300, bike.position.z), camera.position);
		Assert.Equal(bike.eulerAngles.y, camera.eulerAngles.y, 2);
	}

	[Fact]
	public void FarTrafficIsSwitchedOffAndNearTrafficOn()
	{
		var far = GameObject.Find("Traffic").GetComponent<DesactivateFAR>();
		// After 1.1 s (55 frames), only the first of three traffic cars is on; moving the bike to
		// z 200 and waiting another second swaps it for the second.
		Run(1.1f);
		Assert.Equal(new[] { true, false, false }, far.AiCars.Select(car => car.activeSelf));
		Scene.Bike.transform.position = new Vector3(0, 0.5f, 200);
		Run(1);
		Assert.Equal(new[] { false, true, false }, far.AiCars.Select(car => car.activeSelf));
	}

	[Fact]
	public void ACarAtExactlyTheVisibilityDistanceIsSwitchedOff()
	{
		var far = GameObject.Find("Traffic").GetComponent<DesactivateFAR>();
		// Setting the visibility distance to exactly the first car's distance from Car shows that
		// a car at equal distance counts as far.
		far.visibilityDistance = Vector3.Distance(far.AiCars[0].transform.position, GameObject.Find("Car").transform.position);
		Run(1.1f);
		Assert.False(far.AiCars[0].activeSelf);
	}

	[Fact]
	public void TheImageFadesInThenGoes()
	{
		var image = GameObject.Find("Fade").GetComponent<Image>();
		// After 51 frames the alpha is halfway, at 0.5; 1.1 s later the Fade object is gone.
		Run(1.02f);
		Assert.Equal(0.5f, image.canvasRenderer.GetAlpha(), 2);
		Run(1.1f);
		Assert.Null(GameObject.Find("Fade"));
	}

	[Fact]
	public void ASpawnedSparkSwitchesOffAfterTwoSeconds()
	{
		Run(0.02f);
		// The spark copy is still on at 1.9 s and off by 2.1 s.
		var spark = PoolManager.instance.SpawnGameObject(1, 0);
		Run(1.9f);
		Assert.True(spark.activeSelf);
		Run(0.2f);
		Assert.False(spark.activeSelf);
	}

	[Fact]
	public void EachSpawnWakesAnIdleCopyPlacedAndTurnedAsAsked()
	{
		Run(0.02f);
		var pools = PoolManager.instance;
		var copies = pools.pools[0].spawnedObject;
		var at = new Vector3(1, 2, 3);
		var turn = Quaternion.Euler(0, 90, 0);
		// In pool 0, prefab 0 owns slots 0 and 1 and prefab 1 owns slot 2: each spawn takes the
		// next idle copy of its prefab, and a prefab with none left returns null.
		pools.Spawn(0, 0, at, turn);
		Assert.Equal((at, turn), (copies[0].transform.position, copies[0].transform.rotation));
		Assert.Same(copies[1], pools.SpawnGameObject(0, 0, at, turn));
		pools.Spawn(0, 1, at);
		Assert.Equal(at, copies[2].transform.position);
		Assert.Null(pools.SpawnGameObject(0, 1, at));
		Assert.Null(pools.SpawnGameObject(0, 0));
		var sparks = pools.pools[1].spawnedObject;
		// Spawn takes spark slot 0, the next request gets slot 1, and slot 0 stays on.
		pools.Spawn(1, 0);
		Assert.Same(sparks[1], pools.SpawnGameObject(1, 0, at));
		Assert.True(sparks[0].activeSelf);
	}

	[Fact]
	public void APrefabsCopiesFormOneBlockAndNoneIsLeftOnceAllAreAwake()
	{
		var pools = new GameObject("Pools").AddComponent<PoolManager>();
		// The counts 2, 3 and 1 give A slots 0–1, B slots 2–4 and C slot 5.
		var pool = new Pool { objectToSpawnNumbers = { 2, 3, 1 } };
		foreach (var name in new[] { "A", "B", "C" })
			pool.objects.Add(new GameObject(name));
		pools.pools.Add(pool);
		Run(0.02f);
		for (int slot = 2; slot <= 4; slot++)
			Assert.Same(pool.spawnedObject[slot], pools.SpawnGameObject(0, 1));
		Assert.Null(pools.SpawnGameObject(0, 1));
		// With every B copy awake, Spawn changes nothing and three stay active.
		pools.Spawn(0, 1);
		Assert.Equal(3, pool.spawnedObject.Count(copy => copy.activeSelf));
	}

	[Fact]
	public void ASpawnedSoundPlaysUntilItsClipEnds()
	{
		Run(0.02f);
		var copies = AudioPoolManager.instance.audioPool[0].spawnedObject;
		// Rolloff is set per copy: linear for slot 0, logarithmic for slot 2.
		Assert.Equal(AudioRolloffMode.Linear, copies[0].audio.rolloffMode);
		Assert.Equal(AudioRolloffMode.Logarithmic, copies[2].audio.rolloffMode);
		// Spawn(0, 1) plays the Horn clip on slot 2, which switches off once the clip ends,
		// between 0.96 and 1.06 s.
		AudioPoolManager.instance.Spawn(0, 1);
		Assert.Equal("Horn", copies[2].audio.clip.name);
		Assert.True(copies[2].audio.isPlaying);
		Run(0.96f);
		Assert.True(copies[2].activeSelf);
		Run(0.1f);
		Assert.False(copies[2].activeSelf);
	}

	[Fact]
	public void TheSpawnerShowsAButtonForEachClipAndPrefabAndAClickSpawnsIt()
	{
		Run(0.02f);
		// Buttons list the sound clips first, then the prefabs, each labelled with its name.
		Assert.Equal(new[] { "Spawn: Bleep", "Spawn: Horn", "Spawn: Coin", "Spawn: Gem", "Spawn: Spark" }, Engine.Buttons);
		foreach (var label in new[] { "Spawn: Horn", "Spawn: Gem", "Spawn: Spark" }) {
			Engine.Click(label);
			Run(0.02f);
		}
		var gem = PoolManager.instance.pools[0].spawnedObject[2];
		// The spawned Gem gets exp 1 and an x position between -8 and 7.
		Assert.Equal(1, gem.GetComponent<ChangeStat>().exp);
		Assert.InRange(gem.transform.position.x, -8, 7);
		Assert.True(PoolManager.instance.pools[1].spawnedObject[0].activeSelf);
		Assert.True(AudioPoolManager.instance.audioPool[0].spawnedObject[2].activeSelf);
	}

	[Fact]
	public void StartGameLoadsTheLevelChooser()
	{
		GameObject.Find("Menu").SendMessage("StartGame");
		Assert.Equal("ChooseLevel", Application.loadedLevelName);
	}

	[Fact]
	public void TheSelectedCheckpointDrawsAYellowWireSphereOfItsRadius()
	{
		// The gizmo drawing is read back as console text, so standard output is captured around
		// the call and restored before the asserts.
		var stdout = System.Console.Out;
		var log = new System.IO.StringWriter();
		System.Console.SetOut(log);
		GameObject.Find("Checkpoint3").SendMessage("OnDrawGizmosSelected");
		System.Console.SetOut(stdout);
		Assert.Equal(Color.yellow, Gizmos.color);
		// Checkpoint3 at (0, 0, 240) draws a wire sphere of radius 10.
		Assert.Contains("wire sphere (0.0, 0.0, 240.0) radius 10", log.ToString());
	}
}
