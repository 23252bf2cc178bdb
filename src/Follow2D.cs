/*
 * Holds this object at height 300 over the target's position, turned to the target's yaw each
 * frame.
 */
using UnityEngine;

public class Follow2D : MonoBehaviour {
	
	public Transform target;
	
	
	void Update () {
		
		transform.position= new Vector3(target.position.x,300,target.position.z);
		
		
		this.transform.eulerAngles = new Vector3(
			this.transform.eulerAngles.x,
			target.eulerAngles.y,
			this.transform.eulerAngles.z);		
	}
}
