/*
 * Chases the object named PlayerBIKE while pursuit mode is on: each frame the car turns to face
 * the bike around the vertical axis only and moves forward at a speed easing toward maxSpeed.
 * PursuitOK starts the chase; StopPursuit ends it and zeroes speed, so a later chase starts from
 * rest.
 */
using UnityEngine;

public class PoliceIA : MonoBehaviour {

	public float maxSpeed = 40;
	public float acceleration = 40;
	public float speed;
	public bool pursuitmode;
	public Vector3 centerOfMass = new Vector3(0, -0.5f, 0);
	private Transform target;

	void Start () {
		target = GameObject.Find("PlayerBIKE").transform;
	}

	public void SetCenterOfMass () {
		GetComponent<Rigidbody>().centerOfMass = centerOfMass;
	}

	public void PursuitOK () {
		pursuitmode = true;
	}

	public void StopPursuit () {
		pursuitmode = false;
		speed = 0;
	}

	void Update () {
		if(!pursuitmode)
			return;
		// speed is in km/h, like the bike's; it falls to maxSpeed too when that is lowered
		speed = Mathf.MoveTowards(speed, maxSpeed, acceleration * Time.deltaTime);
		Vector3 toTarget = target.position - transform.position;
		transform.eulerAngles = new Vector3(0, Mathf.Atan2(toTarget.x, toTarget.z) * Mathf.Rad2Deg, 0);
		transform.position = transform.position + transform.forward * (speed / 3.6f * Time.deltaTime);
	}
}
