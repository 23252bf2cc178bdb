using UnityEngine;

public class ManagerB : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void StartGame()
    {

        // Loads the scene named "ChooseLevel", which must be in the build settings.
        Application.LoadLevel("ChooseLevel");
    }
}
