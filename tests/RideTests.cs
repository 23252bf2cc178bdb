/*
 * Checks riding and crashing: the input axes drive the bike and the rider's animator parameters,
 * and IK pins hands and feet. Hitting the rock at speed throws the rider off as a ragdoll and
 * loses the level, and the ending runs once however many end messages arrive. Axis values are set
 * through Level.Ride and held for the given seconds at 50 frames per second.
 */
using UnityEngine;
using Xunit;

public class RideTests : Level
{
	[Fact]
	public void TheKeysDriveTheBikeAndTheRiderLeansAndLeavesTheGroundLate()
	{
		// Three seconds at full throttle give speed 120 (to two decimals) while still in gear 1.
		Ride(3, 1);
		Assert.Equal(120, Scene.Bike.speed, 2);
		Assert.Equal(1, Scene.Bike.currentGear);
		Assert.Equal(Scene.Bike.speed, Rider.GetFloat("speed"));
		// Steering half right for 0.1 s (5 frames) sets right to 0.5 and moves the bike to
		// positive x.
		Ride(0.1f, 1, 0.5f);
		Assert.Equal(0.5f, Rider.GetFloat("right"));
		Assert.True(Scene.Bike.transform.position.x > 0);
		// Riding straight until the bike leaves the ground shows that the animator's grounded flag
		// lags behind: still true after 0.16 s (8 frames), false after 0.06 s more (3 frames).
		Ride(0.02f, 1);
		while (Scene.Bike.grounded)
			Engine.Frame(0.02f);
		Run(0.16f);
		Assert.True(Rider.GetBool("grounded"));
		Run(0.06f);
		Assert.False(Rider.GetBool("grounded"));
	}

	[Fact]
	public void InReverseTheRidersSpeedIsNegative()
	{
		// Full reverse for one second gives gear 0, travel towards negative z and a negative speed
		// parameter.
		Ride(1, -1);
		Assert.Equal(0, Scene.Bike.currentGear);
		Assert.True(Scene.Bike.transform.position.z < 0);
		Assert.True(Rider.GetFloat("speed") < 0);
	}

	[Fact]
	public void IkPinsHandsAndFeetTheLeftFootOnlyAbove30()
	{
		// After 0.5 s the hands are pinned but the left foot is still at the zero vector; another
		// 0.5 s takes the speed past 30 and the left foot is pinned too.
		Ride(0.5f, 1);
		Assert.Equal(GameObject.Find("RightHandTarget").transform.position, Rider.GetIKPosition(AvatarIKGoal.RightHand));
		Assert.Equal(default, Rider.GetIKPosition(AvatarIKGoal.LeftFoot));
		Ride(0.5f, 1);
		Assert.Equal(GameObject.Find("LeftFootTarget").transform.position, Rider.GetIKPosition(AvatarIKGoal.LeftFoot));
		// Turning ikActive off zeroes the IK weights from the next frame.
		GameObject.Find("Player").GetComponent<BikeAnimation>().ikActive = false;
		Run(0.02f);
		Assert.Equal(0, Rider.GetIKPositionWeight(AvatarIKGoal.RightHand));
		Assert.Equal(0, Rider.GetIKRotationWeight(AvatarIKGoal.RightHand));
	}

	[Fact]
	public void HittingTheRockAtSpeedThrowsTheRiderOff()
	{
		// Three seconds straight, then one second with a slight right lean, steer towards the
		// rock; RideToCrash then holds the throttle for up to 500 frames until the crash.
		Ride(3, 1);
		Ride(1, 1, 0.1f);
		RideToCrash(1);
		var player = GameObject.Find("Player");
		// On crash the rider is detached from the bike, its audio plays, the level is lost with
		// zero stars, and every ragdoll body stops being kinematic.
		Assert.Null(player.transform.parent);
		Assert.True(player.audio.isPlaying);
		Assert.Equal("TOO BAD !", Scene.WellDone.text);
		Assert.True(Scene.Stars[0].activeSelf);
		var root = player.GetComponent<BikeAnimation>().playerRoot;
		Assert.All(root.GetComponentsInChildren(typeof(Rigidbody)), body => Assert.False(((Rigidbody)body).isKinematic));
		Assert.Equal(3, root.GetComponentsInChildren(typeof(RagdollHit)).Length);
		// After the crash the time scale stays between 0.26 and 0.99 with the end canvas hidden;
		// six seconds in, it is back to 1 and the canvas shows.
		Run(1);
		Assert.InRange(Time.timeScale, 0.26f, 0.99f);
		Assert.False(Scene.EndCanvas.activeSelf);
		Run(5);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Scene.EndCanvas.activeSelf);
	}

	[Fact]
	public void APoliceCarCatchingTheRiderEndsTheLevelAsLost()
	{
		// At throttle 0.2 the bike is slow enough for a police car to end the run as lost.
		RideToCrash(0.2f);
		Assert.Equal("TOO BAD !", Scene.WellDone.text);
		Assert.True(Scene.Stars[0].activeSelf);
		// Once the level is lost, reaching the first checkpoint no longer counts, so Ccp stays 0.
		Scene.Bike.transform.position = GameObject.Find("Checkpoint1").transform.position;
		Run(0.1f);
		Assert.Equal(0, LevelManager.Ccp);
	}

	[Theory]
	[InlineData(0.5f, 3)]
	[InlineData(1, 0)]
	public void NoCrashAtFiftyOrBelowNorFromAnotherLayer(float throttle, int layer)
	{
		var rock = GameObject.Find("Rock");
		rock.transform.position = new Vector3(0, 1, 20);
		// Half throttle on layer 3 keeps the speed at or below 50 with topSpeed 100, while full
		// throttle on layer 0 meets a rock the crash check ignores; either way the bike passes the
		// rock at z 20 without crashing.
		rock.layer = layer;
		Scene.Bike.topSpeed = 100;
		Ride(2.5f, throttle);
		Assert.True(Scene.Bike.transform.position.z > 22);
		Assert.False(Scene.Bike.crash);
	}

	[Fact]
	public void TheEndRunsOnce()
	{
		Run(0.02f);
		var player = GameObject.Find("Player");
		// forceCrash, then a winning SlowDownCowBoy, then forceCrash again: only the first counts,
		// so the result stays lost, no level is opened and the ragdoll is set up once.
		player.SendMessage("forceCrash");
		player.SendMessage("SlowDownCowBoy", true);
		player.SendMessage("forceCrash");
		Assert.Equal("TOO BAD !", Scene.WellDone.text);
		Assert.False(Scene.Stars[3].activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("OpenLevel"));
		Assert.Equal(3, player.GetComponent<BikeAnimation>().playerRoot.GetComponentsInChildren(typeof(RagdollHit)).Length);
	}
}
