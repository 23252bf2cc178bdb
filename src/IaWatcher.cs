/*
 * Every quarter second, activates police cars within MinDist of the player, up to MaxPursuitCARS
 * at once, and deactivates those farther away, tracking the count in CurrentCarInChase.
 * DelayedStart must run before any check, since it gathers the cars, finds the player and starts
 * the repeating check.
 */
using UnityEngine;

public class IaWatcher : MonoBehaviour {

	public GameObject[] IAs ; 
	private Transform Player ;
    public int MinDist;
    public int MaxPursuitCARS;
    public int CurrentCarInChase ; 
	int realMinDistance =30;
    public bool checkIA;

	void DelayedStart () {
		IAs = GameObject.FindGameObjectsWithTag("PoliceCAR");
		Player = GameObject.Find("PlayerBIKE").transform;
		foreach (GameObject ai in IAs){
			// Cars start inactive so that only checkIa brings them into play.
			ai.gameObject.SetActive(false);
			ai.GetComponent<PoliceIA>().enabled = true ;
			ai.GetComponent<Rigidbody>().isKinematic = false;
		}
		Debug.Log("Start ia car");
        InvokeRepeating("checkIa",0,0.25f);
	}

	void Update () {

	}

    void checkIa()
    {
        foreach (GameObject ai in IAs)
        {
            float dist = Vector3.Distance(Player.transform.position, ai.transform.position);
            PoliceIA pia = ai.GetComponent<PoliceIA>();
            if(dist < MinDist)
            {
				if (CurrentCarInChase < MaxPursuitCARS && !ai.gameObject.activeSelf)
                {
					CurrentCarInChase++;
                    ai.gameObject.SetActive(true);
                    pia.SetCenterOfMass();
                    pia.PursuitOK();
                }
            }
            else {
                if (ai.gameObject.activeSelf)
                {
					CurrentCarInChase--;
					// Clamped so the count never goes below zero.
					if (CurrentCarInChase < 0){
						CurrentCarInChase = 0;
					}
				}
				
				ai.gameObject.SetActive(false);
            }
        }
		
    }
}
