/*
 * Moves the bike each frame straight from the Vertical and Horizontal axes, without forces. Speed
 * eases toward a target set by the throttle, the bike yaws only while speed is above zero, and it
 * moves speed/3.6 metres per second along its facing. While crash is set, speed is held at 0,
 * though grounded is still updated.
 */
using UnityEngine;

public class BikeControl : MonoBehaviour {

	public float topSpeed = 120;
	public float reverseSpeed = 10;
	public float acceleration = 40;
	public float brake = 80;
	public float turnSpeed = 60;
	public float groundRay = 1;
	public float speed;
	public float steer;
	public int currentGear = 1;
	public bool grounded = true;
	public bool crash = false;

	void Update () {
		grounded = Physics.Raycast(transform.position, Vector3.down, groundRay);
		if(crash)
		{
			speed = 0;
			return;
		}
		steer = Mathf.Clamp(Input.GetAxis("Horizontal"), -1, 1);
		float throttle = Input.GetAxis("Vertical");
		if(throttle > 0) {
			currentGear = 1;
			speed = Mathf.MoveTowards(speed, throttle * topSpeed, acceleration * Time.deltaTime);
		} else if(throttle < 0 && currentGear > 0 && speed > 0) {
			speed = Mathf.MoveTowards(speed, 0, brake * Time.deltaTime);
		} else if(throttle < 0) {
			currentGear = 0;
			speed = Mathf.MoveTowards(speed, -throttle * reverseSpeed, acceleration * Time.deltaTime);
		} else {
			speed = Mathf.MoveTowards(speed, 0, acceleration * Time.deltaTime);
		}
		if(speed > 0)
			transform.eulerAngles = transform.eulerAngles + new Vector3(0, steer * turnSpeed * Time.deltaTime, 0);
		// speed is in km/h; gear 0 backs up
		float metres = speed / 3.6f * Time.deltaTime;
		transform.position = transform.position + transform.forward * (currentGear > 0 ? metres : -metres);
	}
}
