/*
 * Draws a debug GUI with one button per pooled clip or prefab, and each button spawns through the
 * managers assigned in the inspector; it lists only audio pool 0 and object pools 0 and 1.
 */
using UnityEngine;

public class RandomSpawner : MonoBehaviour {
		public AudioPoolManager apm; 
		public PoolManager pm; 
		void OnGUI(){
				GUILayout.Label("Spawn Audio Source");
				for(int i=0; i<apm.audioPool[0].objects.Count; i++){
						if(GUILayout.Button("Spawn: " + apm.audioPool[0].objects[i].name)){
								apm.Spawn(0, i);
						}
				}

				GUILayout.Label("Spawn from Pool 0");
				for(int i=0; i<pm.pools[0].objects.Count; i++){	
						if(GUILayout.Button("Spawn: " + pm.pools[0].objects[i].name)){
								// Integer Random.Range excludes its maximum, so x is a whole
								// number from -8 to 7.
								GameObject go = pm.SpawnGameObject(0, i, 
																									 new Vector3(Random.Range(-8, 8), 0, 0) );
								// Skipped when SpawnGameObject returns null because every copy of
								// that prefab is active.
								if(go) go.GetComponent<ChangeStat>().exp+=1;

						}
				}
				GUILayout.Label("Spawn from Pool 1");
				for(int i=0; i<pm.pools[1].objects.Count; i++){						
						if(GUILayout.Button("Spawn: " + pm.pools[1].objects[i].name)){
								pm.Spawn(1, i, new Vector3(Random.Range(-8, 8), 0, 0) );
						}
				}

				
		}

}
