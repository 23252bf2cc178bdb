/*
 * Keeps the most recently awakened GameManager in instance and saves level progress to
 * PlayerPrefs; both unlock calls only ever raise the saved value, and ShowEndCanvas just activates
 * the given canvas.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

	public static GameManager instance;
	// The level chooser sets the level being played.
	public int currentLevel = 1;
	public GameObject EndCanvas;

	void Awake () {
		instance = this;
	}

	public void UnlockNextLevel () {
		PlayerPrefs.SetInt("OpenLevel", Mathf.Max(PlayerPrefs.GetInt("OpenLevel", 1), currentLevel + 1));
	}

	public void UnlockLevelStars (int stars) {
		string key = "Stars" + currentLevel;
		PlayerPrefs.SetInt(key, Mathf.Max(PlayerPrefs.GetInt(key), stars));
	}

	public void ShowEndCanvas () {
		EndCanvas.SetActive(true);
	}
}
