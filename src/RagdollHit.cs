using UnityEngine;

public class RagdollHit : MonoBehaviour {

	// A police car that hits the rider's body throws him off the bike.
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "PoliceCAR"){
			GameObject.Find("Player").SendMessage("forceCrash");
		}
	}
}
