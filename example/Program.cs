// The start: builds the level in code, as the scene file would, and plays it from standard input.
// Each line: "SECONDS VERTICAL HORIZONTAL" holds those keys that long at 50 frames a second,
// "click LABEL" clicks a GUI button, "send OBJECT MESSAGE" sends a message to a named object.
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Components get Awake and Start only at the first Engine.Frame; Build also sets the Scene fields
// that the printout reads, so it must run first.
Scene.Build();
// Simulated seconds: each frame adds 0.02, so t=1.00 means 50 frames; send lines add none.
float time = 0;
string line;
while ((line = System.Console.ReadLine()) != null) {
	// At most three words, the last keeping any further spaces; a blank line gives none and is
	// skipped.
	var words = line.Split(' ', 3, System.StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	if (words[0] == "click") {
		// Substring(6) drops "click ", so spaces inside the label are kept; GUILayout.Button
		// matches it in the next frame's OnGUI and Frame then clears it, hence one frame.
		Engine.Click(line.Substring(6));
		Engine.Frame(0.02f);
		time += 0.02f;
	} else if (words[0] == "send") {
		// Goes at once to each component of the first active object of that name, with no frame
		// run and no time added.
		GameObject.Find(words[1]).SendMessage(words[2]);
	} else {
		// The axes keep these values until the next movement line, so click frames run with the
		// last ones held.
		Engine.SetAxis("Vertical", float.Parse(words[1], CultureInfo.InvariantCulture));
		Engine.SetAxis("Horizontal", float.Parse(words[2], CultureInfo.InvariantCulture));
		// Frames are seconds × 50 rounded: "0.3 1 0" holds full throttle for 15 frames.
		for (int i = 0; i < System.Math.Round(float.Parse(words[0], CultureInfo.InvariantCulture) * 50); i++) {
			Engine.Frame(0.02f);
			time += 0.02f;
		}
	}
	// Printed after every line; star is the first active star's index, -1 if none, and spawned
	// counts active objects in both pool managers.
	System.Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
		"t={0:F2} bike={1} speed={2:F0} gear={3} cp={4}/{5} chase={6} timeScale={7:F2} star={8} text=\"{9}\" endCanvas={10} openLevel={11} stars={12} level={13} spawned={14}",
		time, Scene.Bike.transform.position, Scene.Bike.speed, Scene.Bike.currentGear, LevelManager.Ccp, LevelManager.TotalCp,
		Scene.Watcher.CurrentCarInChase, Time.timeScale, System.Array.FindIndex(Scene.Stars, s => s.activeSelf), Scene.WellDone.text,
		Scene.EndCanvas.activeSelf, PlayerPrefs.GetInt("OpenLevel", 1), PlayerPrefs.GetInt("Stars1"), Application.loadedLevelName,
		Scene.Pools.pools.SelectMany(pool => pool.spawnedObject)
			.Concat(Scene.AudioPools.audioPool.SelectMany(pool => pool.spawnedObject)).Count(o => o.activeSelf)));
}

// The level as its scene file holds it: a road along z from the start to the garage at z 400.
public static class Scene
{
	public static BikeControl Bike;
	public static IaWatcher Watcher;
	public static GameObject[] Stars = new GameObject[4];
	public static Text WellDone;
	public static GameObject EndCanvas;
	public static PoolManager Pools;
	public static AudioPoolManager AudioPools;

	/// <summary>
	/// The parent is set first, so the coordinates are relative to it: Hips at y 0.3 under Player
	/// sits 0.3 above it.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static BoxCollider Box(GameObject go, float x, float y, float z)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		return box;
	}

	/// <summary>
	/// y 0.7 is half the 1.4 box height, so the car rests on the ground top at y 0.
	/// </summary>
	static PoliceIA PoliceCar(string name, string tag, float x, float z)
	{
		var car = Make(name, x, 0.7f, z);
		car.tag = tag;
		car.AddComponent<Rigidbody>().isKinematic = true;
		Box(car, 2, 1.4f, 4);
		car.AddComponent<GarageSlowDown>();
		return car.AddComponent<PoliceIA>();
	}

	/// <summary>
	/// Left inactive, so frames never run its scripts and Find skips it; copies made by Instantiate
	/// take that inactive state.
	/// </summary>
	static GameObject Prefab<T>(string name) where T : Component
	{
		var prefab = new GameObject(name);
		prefab.AddComponent<T>();
		prefab.SetActive(false);
		return prefab;
	}

	public static void Build()
	{
		// The ground has a gap from z 195 to 205, where the bike is in the air.
		Box(Make("Ground", 0, -0.5f, 87.5f), 60, 1, 215);
		Box(Make("Ground2", 0, -0.5f, 327.5f), 60, 1, 245);

		// LevelManager and PoliceIA find the bike by this name in Start.
		var bike = Make("PlayerBIKE", 0, 0.5f, 0);
		bike.tag = "Bike";
		Box(bike, 0.8f, 1, 2);
		Bike = bike.AddComponent<BikeControl>();
		Make("Car", 0, 0, 0, bike.transform);
		var player = Make("Player", 0, 0.5f, 0, bike.transform);
		var crash = player.AddComponent<AudioSource>();
		crash.clip = AudioClip.Create("Crash", 44100, 1, 44100, false);
		var rider = player.AddComponent<BikeAnimation>();
		rider.ikActive = true;
		rider.myBike = bike.transform;
		rider.crashSound = crash;
		rider.player = player.transform;
		rider.BikeScript = Bike;
		rider.eventPoint = Make("EventPoint", 0, 0, 1.1f, bike.transform).transform;
		rider.leftHandObj = Make("LeftHandTarget", -0.3f, 0.9f, 0.6f, bike.transform).transform;
		rider.rightHandObj = Make("RightHandTarget", 0.3f, 0.9f, 0.6f, bike.transform).transform;
		rider.leftFootObj = Make("LeftFootTarget", -0.2f, 0.2f, 0, bike.transform).transform;
		rider.rightFootObj = Make("RightFootTarget", 0.2f, 0.2f, 0, bike.transform).transform;
		Transform body = player.transform;
		// Each part is a child of the one before, a chain 0.3 apart; ??= keeps Hips as playerRoot.
		foreach (var part in new[] { "Hips", "Spine", "Head" }) {
			body = Make(part, 0, 0.3f, 0, body).transform;
			body.gameObject.AddComponent<Rigidbody>().isKinematic = true;
			Box(body.gameObject, 0.4f, 0.3f, 0.3f);
			rider.playerRoot ??= body;
		}

		Make("Camera", 0, 2, -4).AddComponent<Camera>();
		Make("BackCam", 0, 2, 4).AddComponent<Camera>();
		var cutCam = Make("CutCam", 0, 5, 390).AddComponent<Camera>();
		var miniMap = Make("MiniMapCam", 0, 300, 0);
		miniMap.AddComponent<Camera>();
		miniMap.AddComponent<Follow2D>().target = bike.transform;

		var checkpoints = new Transform[6];
		for (int i = 0; i < 6; i++) {
			// At z 0, 80, 160, 240, 320 and 390; LevelManager advances one at a time within 10 of
			// the next, so cp tops out at 5/6.
			checkpoints[i] = Make("Checkpoint" + i, 0, 0, i < 5 ? i * 80 : 390).transform;
			checkpoints[i].gameObject.AddComponent<DebugDRAW>().radius = 10;
		}
		var route = Make("RouteLine", 0, 0, 0);
		route.AddComponent<LineRenderer>().positionCount = 5;

		var levelManager = Make("LevelManager", 0, 0, 0);
		var level = levelManager.AddComponent<LevelManager>();
		level.checkpoints = checkpoints;
		level.routeLine = route.AddComponent<AdPointToLine>();
		// LevelManager's DelayedStart goes out through gameObject.SendMessage, which reaches only
		// this object's components, so its receiver must be added here.
		Watcher = levelManager.AddComponent<IaWatcher>();
		Watcher.MinDist = 40;
		Watcher.MaxPursuitCARS = 2;
		EndCanvas = Make("EndCanvas", 0, 0, 0);
		EndCanvas.SetActive(false);
		levelManager.AddComponent<GameManager>().EndCanvas = EndCanvas;

		var garage = Make("Garage", 0, 1, 400);
		garage.tag = "garage";
		// Spans x ±1.75 and z 397 to 403; as a trigger, its overlaps bring OnTriggerEnter, not
		// OnCollisionEnter.
		Box(garage, 3.5f, 3.5f, 6).isTrigger = true;
		var door = Make("GarageDoor", 0, 6, 403.5f);
		// CloseDoor drops the door from y 6 to y 1.5; with no parent, local and world position are
		// the same.
		door.AddComponent<GarageDoor>().closedPosition = new Vector3(0, 1.5f, 403.5f);
		var garageScript = garage.AddComponent<BikeGarage>();
		garageScript.GarageDoor = door;
		garageScript.CutCam = cutCam;

		var rock = Make("Rock", 5, 1, 120);
		rock.layer = 3;
		Box(rock, 2, 2, 2);

		PoliceCar("Police1", "PoliceCAR", 35, 50);
		PoliceCar("Police2", "PoliceCAR", -35, 170);
		PoliceCar("Police3", "PoliceCAR", 35, 290);
		var copTrigger = Make("CopTrigger", 0, 2, 150);
		Box(copTrigger, 20, 4, 1).isTrigger = true;
		copTrigger.AddComponent<LaunchCOP>().CopScript = PoliceCar("Cop", "Untagged", -30, 230);

		var traffic = Make("Traffic", 0, 0, 0).AddComponent<DesactivateFAR>();
		traffic.visibilityDistance = 100;
		traffic.RepeatRate = 1;
		for (int i = 0; i < 3; i++)
			traffic.AddCarToList(Make("TrafficCar" + i, -5, 0, 50 + i * 150));

		for (int i = 0; i < 4; i++)
			Stars[i] = Make("starEnd" + i, 0, 0, 0);
		WellDone = Make("WellDone", 0, 0, 0).AddComponent<Text>();
		var fade = Make("Fade", 0, 0, 0);
		fade.AddComponent<Image>();
		fade.AddComponent<DestroyAfter>().duration = 2;
		Make("Menu", 0, 0, 0).AddComponent<ManagerB>();

		Pools = Make("Pools", 0, 0, 0).AddComponent<PoolManager>();
		Pools.pools.Add(new Pool { objects = { Prefab<ChangeStat>("Coin"), Prefab<ChangeStat>("Gem") }, objectToSpawnNumbers = { 2, 1 } });
		Pools.pools.Add(new Pool { objects = { Prefab<DieTimer>("Spark") }, objectToSpawnNumbers = { 2 } });
		// Registered before any frame, so Resources.Load("AudioEffect") returns this template when
		// the scripts start.
		Engine.AddResource("AudioEffect", Prefab<AudioSource>("AudioEffect"));
		AudioPools = Make("AudioPools", 0, 0, 0).AddComponent<AudioPoolManager>();
		AudioPools.audioPool.Add(new AudioPool {
			objects = { AudioClip.Create("Bleep", 22050, 1, 44100, false), AudioClip.Create("Horn", 44100, 1, 44100, false) },
			objectToSpawnNumbers = { 2, 1 }, is3DEffect = { false, true } });
		var spawner = Make("Spawner", 0, 0, 0).AddComponent<RandomSpawner>();
		spawner.apm = AudioPools;
		spawner.pm = Pools;
	}
}
