/*
 * Keeps a fixed set of pooled, inactive sound-effect objects and plays one on request. At Start,
 * InitSpawn clones the AudioEffect prefab once for each requested copy of each clip and stores the
 * clones in each pool's flat spawnedObject list. Spawn finds an inactive clone in that clip's run
 * and activates it, and a coroutine plays the clip and deactivates the clone after the clip's
 * length, which returns it to the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioPoolManager : MonoBehaviour {

		/// <summary>
		/// Set in Awake, so it points at the last manager to wake, and other scripts can use it
		/// from their Start onward.
		/// </summary>
		public static AudioPoolManager instance; 

		private Transform t; 
		private GameObject audioEffectPrefab; 

		[HideInInspector] 
		public List<AudioPool> audioPool = new List<AudioPool>();
		[HideInInspector] 
		public List<bool> audioPoolTab = new List<bool>(); 

		
		void Awake(){
				instance = this; 
				t = transform; 
				// Resources.Load returns null if no GameObject named AudioEffect sits in a
				// Resources folder; the prefab needs an AudioSource because each clone's audio
				// component is used below.
				audioEffectPrefab = Resources.Load ("AudioEffect") as GameObject;
		}
		void Start () {
				InitSpawn();
		}
	
		private void InitSpawn(){
				for(int i=0; i<audioPool.Count; i++){
						for(int j=0; j<audioPool[i].objects.Count; j++){
								// Clones are appended in clip order, so clip j's copies fill one
								// contiguous run of spawnedObject, and Spawn depends on this
								// layout. objectToSpawnNumbers and is3DEffect are read with the
								// same j as objects, so they need at least as many entries.
								for(int k=0; k<audioPool[i].objectToSpawnNumbers[j]; k++){
										GameObject go = Instantiate(audioEffectPrefab) as GameObject;
										AudioSource audio = go.audio; 
										audioPool[i].spawnedObject.Add (go);
										go.transform.parent = t; 
										if(audioPool[i].is3DEffect[j]){
												audio.rolloffMode = AudioRolloffMode.Logarithmic;
										}else{
												audio.rolloffMode = AudioRolloffMode.Linear;
										}
										audio.clip = audioPool[i].objects[j];
										// Clones start inactive, and Spawn treats an inactive
										// clone as free.
										go.SetActive(false);
								}
						}
				}
		}
	/*Public Functions*/
		public void Spawn(int pool, int index){ //access public function
				// The run for a clip starts after all earlier clips' copies: with counts 3, 2, 4
				// and index 2, startIndex is 5 and endIndex is 9.
				int startIndex = 0; 
				int endIndex = 0; 

				for(int i=0; i<index; i++){
						startIndex +=  audioPool[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ audioPool[pool].objectToSpawnNumbers[index];  

				for(int i=startIndex; i<endIndex; i++){
						// Only the first free clone plays; if every copy of this clip is active,
						// the call does nothing.
						if(!audioPool[pool].spawnedObject[i].activeSelf){
			 					// Activation comes before Play in the coroutine, since an
			 					// AudioSource on an inactive object does not play.
			 					audioPool[pool].spawnedObject[i].SetActive(true);
								DeactivateOnceDonePlaying (audioPool[pool].spawnedObject [i]); //It will deactivate our object once done playing
								return;
						}
				}
		}
		public void Spawn(int pool, int index, Vector3 position){ //access public function
				int startIndex = 0; 
				int endIndex = 0; 
				
				for(int i=0; i<index; i++){
						startIndex +=  audioPool[pool].objectToSpawnNumbers[i]; 
				}
				endIndex = startIndex+ audioPool[pool].objectToSpawnNumbers[index];  
				
				for(int i=startIndex; i<endIndex; i++){
						if(!audioPool[pool].spawnedObject[i].activeSelf){
								audioPool[pool].spawnedObject[i].SetActive(true);
								audioPool[pool].spawnedObject[i].transform.position = position; 
								DeactivateOnceDonePlaying (audioPool[pool].spawnedObject [i]); //It will deactivate our object once done playing
								return;
						}
				}
		}


		//Private Functions//
		void DeactivateOnceDonePlaying(GameObject go){
				StartCoroutine (_DeactivateOnceDonePlaying (go));
		}
		IEnumerator _DeactivateOnceDonePlaying(GameObject go){
				go.audio.Play (); 
				// The wait is the clip's length in seconds, so the clone stays busy until its clip
				// ends, and deactivating it frees it for the next Spawn.
				yield return new WaitForSeconds (go.audio.clip.length);
				go.SetActive(false);
		}

}
[System.Serializable]
public class AudioPool 
{
		/*INFO VARIABLES*/
		public List<AudioClip> objects = new List<AudioClip>();//Audio clip to be involve in spawning 
		public List<int> objectToSpawnNumbers = new List<int>();//How many max objects can be active
		public List<GameObject> spawnedObject = new List<GameObject>();//Spawned objects 
		/// <summary>
		/// Parallel to objects: true gives that clip's clones logarithmic rolloff, false gives them
		/// linear rolloff.
		/// </summary>
		public List<bool> is3DEffect = new List<bool>(); 

}
