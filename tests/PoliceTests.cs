/*
 * Checks the police cars: a watcher keeps every car off until the bike comes near, lets at most
 * two chase at once, and frees a slot when a chaser falls far behind. A launch trigger sends one
 * named car after the bike, and a car in the garage zone drops to speed 5.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoliceTests : Level
{
	readonly GameObject[] cars;

	/// <summary>
	/// Assigned in the constructor body, which runs after Level's constructor has reset and rebuilt
	/// the scene, so the lookup finds this test's cars.
	/// </summary>
	public PoliceTests() => cars = GameObject.FindGameObjectsWithTag("PoliceCAR");

	[Fact]
	public void TheWatcherSleepsEveryCarAndWakesTheNearOnes()
	{
		// Run(0.1f) is 5 frames, long enough for the watcher to switch every car off.
		Run(0.1f);
		Assert.All(cars, car => Assert.False(car.activeSelf));
		// Placing the bike beside the first car wakes only that car and sets it chasing.
		Scene.Bike.transform.position = new Vector3(10, 0.5f, 50);
		Run(0.3f);
		var police = cars[0].GetComponent<PoliceIA>();
		Assert.True(cars[0].activeSelf);
		Assert.True(police.pursuitmode);
		// On waking, the car's own centerOfMass is copied onto its Rigidbody.
		Assert.Equal(police.centerOfMass, cars[0].GetComponent<Rigidbody>().centerOfMass);
		Assert.False(cars[1].activeSelf);
		Assert.Equal(1, Scene.Watcher.CurrentCarInChase);
	}

	[Fact]
	public void NoMoreThanTheCapChaseAndOneLeftBehindMakesRoom()
	{
		Run(0.1f);
		// Three cars are put near the bike; only two may chase, so the third stays off.
		cars[0].transform.position = new Vector3(20, 0.7f, 0);
		cars[1].transform.position = new Vector3(-20, 0.7f, 0);
		cars[2].transform.position = new Vector3(0, 0.7f, 30);
		Run(0.3f);
		Assert.Equal(2, Scene.Watcher.CurrentCarInChase);
		Assert.False(cars[2].activeSelf);
		// Sending the first car 300 units away frees its slot for the waiting third car, keeping
		// the count at two.
		cars[0].transform.position = new Vector3(0, 0.7f, 300);
		Run(0.3f);
		Assert.False(cars[0].activeSelf);
		Assert.True(cars[2].activeSelf);
		Assert.Equal(2, cars.Count(car => car.activeSelf));
	}

	[Fact]
	public void TheLaunchTriggerSendsItsCarAfterTheBike()
	{
		var cop = GameObject.Find("Cop").GetComponent<PoliceIA>();
		Run(0.02f);
		// Moving the bike to z 150 enters the launch trigger; one frame later the car named Cop is
		// chasing.
		Scene.Bike.transform.position = new Vector3(0, 0.5f, 150);
		Run(0.02f);
		Assert.True(cop.pursuitmode);
		float distance = Vector3.Distance(cop.transform.position, Scene.Bike.transform.position);
		Run(2);
		Assert.Equal(cop.maxSpeed, cop.speed);
		Assert.True(Vector3.Distance(cop.transform.position, Scene.Bike.transform.position) < distance - 10);
	}

	[Fact]
	public void ACarInTheGarageZoneSlowsToFive()
	{
		var cop = GameObject.Find("Cop").GetComponent<PoliceIA>();
		// PursuitOK starts the chase directly, and 1.5 s lets the car speed up before it is moved
		// into the garage zone.
		cop.PursuitOK();
		Run(1.5f);
		cop.transform.position = new Vector3(0, 0.7f, 400);
		Run(2);
		Assert.Equal(5, cop.speed);
	}
}
