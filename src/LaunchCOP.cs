/*
 * Sets the assigned police script's pursuitmode when a Bike-tagged collider enters.
 */
using UnityEngine;

public class LaunchCOP : MonoBehaviour {
	
	 public PoliceIA CopScript ;
	
	
	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Bike"){
			CopScript.pursuitmode =  true ;
        }  
	}
}
