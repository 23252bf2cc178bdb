using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour {

	public static int TotalCp;
	public static int Ccp;
	// The first is the start, the last the garage's entrance.
	public Transform[] checkpoints;
	public float radius = 10;
	public AdPointToLine routeLine;
	private Transform bike;
	private bool gameOver;

	void Start () {
		TotalCp = checkpoints.Length;
		Ccp = 0;
		bike = GameObject.Find("PlayerBIKE").transform;
		StartCoroutine("StartWatcher");
	}

	// Waits a frame, so that every object has started before the police cars are put to sleep.
	IEnumerator StartWatcher () {
		yield return null;
		gameObject.SendMessage("DelayedStart");
	}

	void Update () {
		if (gameOver || Ccp >= TotalCp - 1)
			return;
		if (Vector3.Distance(bike.position, checkpoints[Ccp + 1].position) < radius) {
			Ccp++;
			routeLine.AddPoint(checkpoints[Ccp]);
		}
	}

	void GameOver () {
		gameOver = true;
	}
}
