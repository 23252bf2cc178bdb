/*
 * Pre-instantiates copies of each configured prefab, keeps them inactive under this object, and
 * hands them out on request. Awake fills each Pool's flat spawnedObject list prefab by prefab.
 * Every Spawn and SpawnGameObject overload finds its prefab's run of copies in that list,
 * activates the first inactive one, and can also place and rotate it. A copy goes back to the pool
 * only when something else deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolManager : MonoBehaviour {

		/// <summary>
		/// Assigned in Awake, so it refers to the last PoolManager to wake.
		/// </summary>
		public static PoolManager instance; 
		
		private Transform t; 


		[HideInInspector] 
		public List<Pool> pools = new List<Pool>();
		[HideInInspector] 
		public List<bool> poolTab = new List<bool>(); 
		
		
		void Awake(){
				instance = this; 
				t = transform; 
				// Pool objects are created in Awake, so they already exist when other scripts call
				// a Spawn method from their Start.
				InitSpawn ();
		}
		
		public void InitSpawn(){
				for(int i=0; i<pools.Count; i++){
						for(int j=0; j<pools[i].objects.Count; j++){
								// objectToSpawnNumbers[j] copies of objects[j] are appended in
								// order, so each prefab's copies form one contiguous run in
								// spawnedObject; a count of zero leaves that prefab with an empty
								// run that never spawns.
								for(int k=0; k<pools[i].objectToSpawnNumbers[j]; k++){
										GameObject go = Instantiate(pools[i].objects[j]) as GameObject;
										pools[i].spawnedObject.Add (go);
										go.transform.parent = t; 
										// Every spawn method treats an inactive copy as free.
										go.SetActive(false);
								}
						}
				}
		}
		public void Spawn(int pool, int index){ //access public function
				int startIndex = 0; 
				int endIndex = 0; 
				
				// Summing the earlier counts gives the run's start: counts 2, 5, 1 with index 1
				// give startIndex 2 and endIndex 7.
				for(int i=0; i<index; i++){
						startIndex +=  pools[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ pools[pool].objectToSpawnNumbers[index];  
				
				for(int i=startIndex; i<endIndex; i++){
						// Returns after the first inactive copy; if the whole run is active,
						// nothing is spawned and the caller is not told.
						if(!pools[pool].spawnedObject[i].activeSelf){
								pools[pool].spawnedObject[i].SetActive(true);
								return;
						}
				}
		}

		public GameObject SpawnGameObject(int pool, int index){ //access public function
				int startIndex = 0; 
				int endIndex = 0; 
				
				for(int i=0; i<index; i++){
						startIndex +=  pools[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ pools[pool].objectToSpawnNumbers[index];  
				
				for(int i=startIndex; i<endIndex; i++){
						if(!pools[pool].spawnedObject[i].activeSelf){
								GameObject go = pools[pool].spawnedObject[i]; 
								go.SetActive(true);
								return go;
						}
				}
				// Null means every copy of this prefab is in use, so callers must check the result
				// before using it.
				return null; 
		}


		public void Spawn(int pool, int index, Vector3 position){ //access public function
				int startIndex = 0; 
				int endIndex = 0; 
				
				for(int i=0; i<index; i++){
						startIndex +=  pools[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ pools[pool].objectToSpawnNumbers[index];  
				
				for(int i=startIndex; i<endIndex; i++){
						if(!pools[pool].spawnedObject[i].activeSelf){
								pools[pool].spawnedObject[i].SetActive(true);
								// Position is set after SetActive, so the object's OnEnable runs
								// while it still has its previous position.
								pools[pool].spawnedObject[i].transform.position = position; 
								return;
						}
				}
		}
		public GameObject SpawnGameObject(int pool, int index, Vector3 position){ //access public function
				int startIndex = 0; 
				int endIndex = 0; 
				
				for(int i=0; i<index; i++){
						startIndex +=  pools[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ pools[pool].objectToSpawnNumbers[index];  
				
				for(int i=startIndex; i<endIndex; i++){
						if(!pools[pool].spawnedObject[i].activeSelf){
								GameObject go = pools[pool].spawnedObject[i]; 
								go.SetActive(true);
								go.transform.position = position; 
								return go;
						}
				}
				return null; 
		}

		public void Spawn(int pool, int index, Vector3 position, Quaternion rot){ //access public function
		int startIndex = 0; 
		int endIndex = 0; 

		for(int i=0; i<index; i++){
				startIndex +=  pools[pool].objectToSpawnNumbers[i]; 
		}
		endIndex = startIndex+ pools[pool].objectToSpawnNumbers[index];  

		for(int i=startIndex; i<endIndex; i++){
				if(!pools[pool].spawnedObject[i].activeSelf){
						pools[pool].spawnedObject[i].SetActive(true);
						pools[pool].spawnedObject[i].transform.position = position; 
						// Rotation is applied after activation too, so OnEnable also sees the old
						// rotation.
						pools[pool].spawnedObject[i].transform.rotation = rot; 
						return;
				}
		}
}
		public GameObject SpawnGameObject(int pool, int index , Vector3 position, Quaternion rot){ //access public function
				int startIndex = 0; 
				int endIndex = 0; 
				
				for(int i=0; i<index; i++){
						startIndex +=  pools[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ pools[pool].objectToSpawnNumbers[index];  
				
				for(int i=startIndex; i<endIndex; i++){
						if(!pools[pool].spawnedObject[i].activeSelf){
								GameObject go = pools[pool].spawnedObject[i]; 
								go.SetActive(true);
								go.transform.position = position; 
								go.transform.rotation = rot; 
								return go;
						}
				}
				return null; 
		}
}
[System.Serializable]
public class Pool {
		public List<GameObject> objects = new List<GameObject>();//Objects to be involve in spawning 
		/// <summary>
		/// Entry j is both the number of clones made for prefab j and the size of its run, so it is
		/// the most copies of that prefab that can be active at once.
		/// </summary>
		public List<int> objectToSpawnNumbers = new List<int>();//How many max objects can be active
		/// <summary>
		/// Filled at runtime by InitSpawn, with runs in the same order as objects.
		/// </summary>
		public List<GameObject> spawnedObject = new List<GameObject>();//Spawned objects 
		
}
