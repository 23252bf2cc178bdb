/*
 * Shows a yellow wire sphere of radius around the selected object.
 */
using UnityEngine;

public class DebugDRAW : MonoBehaviour {
	
	public float radius ;
	public bool plain;
	
	
	
	private void OnDrawGizmosSelected(){
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position,radius);
		
		
	}
	
}
