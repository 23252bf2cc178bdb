/*
 * Snaps the door to its closed local position when it receives CloseDoor.
 */
using UnityEngine;

public class GarageDoor : MonoBehaviour {

	public Vector3 closedPosition;

	void CloseDoor () {
		transform.localPosition = closedPosition;
	}
}
