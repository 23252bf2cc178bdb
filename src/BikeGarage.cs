/*
 * Ends the game when a Bike-tagged collider enters this trigger at the right point in the level.
 * All police found at start stop pursuing and the cutscene camera replaces the game camera. A
 * coroutine then messages the level manager and player, and closes the door a second later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class BikeGarage : MonoBehaviour {
	public GameObject GarageDoor;
	public Camera CutCam;
	public Camera GameCamera;
	public Camera SkyCam;
	public Camera MiniMapCam;
	public Camera RearViewCam;
	public PoliceIA[] polices;
	private GameObject Player;
	private GameObject LvlManager;
	private BoxCollider ZoneCol;
	
	
	// Use this for initialization
	void Start () {
		 polices = FindObjectsOfType (typeof(PoliceIA)) as PoliceIA[];
        CutCam.gameObject.SetActive (false);
		GameCamera = GameObject.Find ("Camera").GetComponent<Camera> ();
		RearViewCam = GameObject.Find ("BackCam").GetComponent<Camera> ();
		Player = GameObject.Find("Player");
        LvlManager = GameObject.Find("LevelManager");
		ZoneCol = GetComponent<BoxCollider>();
		// Forces the trigger zone to a fixed size, replacing whatever the collider had in the
		// editor.
		ZoneCol.size = new Vector3(3.5f,3.5f,6);
		
	}
	void OnTriggerEnter(Collider other){
		// Fires only when LevelManager.Ccp equals TotalCp-1; with TotalCp 5, only Ccp 4 lets the
		// garage respond.
		if (other.gameObject.tag == "Bike" && LevelManager.Ccp == LevelManager.TotalCp-1)
        {
            for (int i = 0; i < polices.Length; i++)
            {
                polices[i].StopPursuit();
            }
            CutCam.gameObject.SetActive(true);
			GameCamera.gameObject.SetActive(false);
			RearViewCam.enabled = false ; 
            StartCoroutine("closeGarage");
        }
	}
    IEnumerator closeGarage()
    {
            LvlManager.SendMessage("GameOver");
            Player.SendMessage("SlowDownCowBoy", true);
            Debug.Log("End Game");
            yield return new WaitForSeconds(1.0f);
            GarageDoor.SendMessage("CloseDoor");
    }
}
