/*
 * Sets this police car's maxSpeed to 5 when it enters a garage-tagged trigger.
 */
using UnityEngine;

public class GarageSlowDown : MonoBehaviour {
			
	
	PoliceIA ps ;
	
	void Start () {
		ps = GetComponent<PoliceIA>();
	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "garage"){
			ps.maxSpeed = 5;
		}
	}
}
