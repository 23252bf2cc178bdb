/*
 * Checks the level flow from start to finish: checkpoints are counted as the bike passes them,
 * riding into the garage after the last checkpoint wins and stores progress in PlayerPrefs, and
 * the star rating follows the elapsed time. Each test starts from a freshly built level through
 * the Level base class.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Level
{
	[Fact]
	public void CheckpointsCountAndDrawTheRoute()
	{
		// Five seconds at full throttle is 250 frames of 0.02 s, which passes only the first of
		// the six checkpoints.
		Ride(5, 1);
		Assert.Equal(6, LevelManager.TotalCp);
		Assert.Equal(1, LevelManager.Ccp);
		var route = GameObject.Find("RouteLine").GetComponent<LineRenderer>();
		Assert.Equal(GameObject.Find("Checkpoint1").transform.position, route.GetPosition(0));
	}

	[Fact]
	public void RidingIntoTheGarageAtTheLastCheckpointWins()
	{
		// Fourteen seconds (700 frames) reaches the garage; the counter reads 5 there while
		// TotalCp is 6.
		Ride(14, 1);
		Assert.Equal(5, LevelManager.Ccp);
		Assert.Equal("WELL DONE !", Scene.WellDone.text);
		Assert.True(Scene.Stars[3].activeSelf);
		// Winning level 1 opens level 2 and saves the three-star result under Stars1.
		Assert.Equal(2, PlayerPrefs.GetInt("OpenLevel"));
		Assert.Equal(3, PlayerPrefs.GetInt("Stars1"));
		Assert.NotNull(GameObject.Find("CutCam"));
		Assert.Null(GameObject.Find("Camera"));
		var polices = GameObject.Find("Garage").GetComponent<BikeGarage>().polices;
		Assert.Equal(4, polices.Length);
		Assert.All(polices, police => Assert.False(police.pursuitmode));
		Assert.False(Scene.EndCanvas.activeSelf);
		// Ten more seconds let the ending play out: the time scale is back to 1, the garage door
		// has moved to its final position, and only now is the end canvas shown.
		Run(10);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new Vector3(0, 1.5f, 403.5f), GameObject.Find("GarageDoor").transform.position);
		Assert.True(Scene.EndCanvas.activeSelf);
	}

	[Fact]
	public void TheGarageDoesNothingBeforeTheLastCheckpoint()
	{
		Run(0.02f);
		// The bike is dropped straight into the garage at z 400 without passing any checkpoint, so
		// no result text is set and the main camera stays.
		Scene.Bike.transform.position = new Vector3(0, 0.5f, 400);
		Run(0.1f);
		Assert.Null(Scene.WellDone.text);
		Assert.NotNull(GameObject.Find("Camera"));
	}

	// Six checkpoints give 60 s: under a third three stars, under a half two, else one.
	[Theory]
	[InlineData(19.9f, 3)]
	[InlineData(20, 2)]
	[InlineData(30, 1)]
	public void TheStarsForTheTime(float seconds, int stars)
	{
		// A zero-length frame, then one frame as long as the run, makes the level time exactly
		// seconds; with 60 s allowed, 19.9 is under 20 (3 stars), 20 is not but is under 30 (2),
		// and 30 is neither (1).
		Engine.Frame(0);
		Engine.Frame(seconds);
		GameObject.Find("Player").SendMessage("SlowDownCowBoy", true);
		Assert.True(Scene.Stars[stars].activeSelf);
		Assert.Equal(stars, PlayerPrefs.GetInt("Stars1"));
	}

	[Fact]
	public void AWorseRunKeepsTheBestStars()
	{
		// A saved best of 3 must survive a 30 s run worth 1 star: the shown star follows this run,
		// while the saved value keeps the best.
		PlayerPrefs.SetInt("Stars1", 3);
		Engine.Frame(0);
		Engine.Frame(30);
		GameObject.Find("Player").SendMessage("SlowDownCowBoy", true);
		Assert.True(Scene.Stars[1].activeSelf);
		Assert.Equal(3, PlayerPrefs.GetInt("Stars1"));
	}
}
