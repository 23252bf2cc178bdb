/*
 * Drives a rider's Animator from a BikeControl's speed, steering and ground state, checks for
 * head-on hits with a short raycast, and runs the end-of-level sequence. A crash, from forceCrash
 * or the raycast in Update, detaches the rider, turns on ragdoll physics, disables the Animator
 * and calls SlowDownCowBoy(false). SlowDownCowBoy acts once: it rates the elapsed chrono as stars,
 * drops the time scale, tweens MatrixEffect back to 1 and starts a coroutine that shows the end
 * canvas. After a crash, Update copies MatrixEffect into Time.timeScale until StopMatrixEffect
 * sets MatrixStop.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Animator))]
public class BikeAnimation : MonoBehaviour
{
	protected Animator animator;

	public bool ikActive = false;
	public Transform myBike;
	public AudioSource crashSound;
	public Transform player;
	public Transform playerRoot;
	public Transform eventPoint;
	public Transform rightHandObj = null;
	public Transform leftHandObj = null;
	public Transform rightFootObj = null;
	public Transform leftFootObj = null;
	public Texture2D RestGUI;
	public float RestTime = 5f;
	float AlphaColor;
	public BikeControl BikeScript;
	private Vector3 myPosition;
	private Quaternion myRotation;
	private float steer;
	private float speed;
	private float groundedTime;
	private float timeOK;
	private float chrono;
	private bool _isOver;
	private GameObject WellDoneObj;
	private Text WellDoneTxt;
	/// <summary>
	/// Index 0 is shown on a loss, and indexes 1 to 3 by star count on a win.
	/// </summary>
	private List<GameObject> StarsEnd;

	private bool grounded = true;
	/// <summary>
	/// Seconds allowed per checkpoint when the star thresholds are computed.
	/// </summary>
	private float AverageTime = 10;

	public float normalspeed = 1;
	public float slowspeed = 0.25f;
	public bool MatrixStop = false;
	/// <summary>
	/// Time scale applied after a crash; it starts at slowspeed and is tweened up to 1.
	/// </summary>
	public float MatrixEffect = 1;
	public bool RagDolled = false;

	// Use this for initialization
	void Start ()
	{

		DOTween.Init(true, true, LogBehaviour.Verbose).SetCapacity(200, 10);

		StarsEnd = new List<GameObject> ();
		StarsEnd.Clear ();
		StarsEnd.Add (GameObject.Find ("starEnd0"));
		StarsEnd.Add (GameObject.Find ("starEnd1"));
		StarsEnd.Add (GameObject.Find ("starEnd2"));
		StarsEnd.Add (GameObject.Find ("starEnd3"));
		// All four star objects must exist and be active in the scene, because GameObject.Find
		// skips inactive objects and a null item would throw here.
		foreach (var item in StarsEnd) {
			item.SetActive (false);
		}
		WellDoneObj = GameObject.Find ("WellDone");
		if(WellDoneObj)
		{
			WellDoneTxt = WellDoneObj.GetComponent<Text>();
		}

		Time.timeScale = 1f;
		chrono = 0;
		_isOver = false;
		MatrixEffect = slowspeed;

		animator=player.GetComponent<Animator>();
		myPosition = player.localPosition;
		myRotation = player.localRotation;
		EnableRagdoll(true);
	}

	public void forceCrash()
	{
		// The parent check makes the sound, game over and ragdoll happen only on the first crash;
		// later calls only keep the Animator off and the crash flag set.
		if(player.parent!=null)
		{
			GameObject.Find("LevelManager").SendMessage("GameOver");
			crashSound.audio.Play();
			player.parent = null;
			SlowDownCowBoy(false);
			Debug.Log("force crash + Enable Ragdoll");
			EnableRagdoll(true);
		}
		player.GetComponent<Animator>().enabled=false;
		BikeScript.crash = true;
	}

	void SetWellDone(string text)
	{
		if(WellDoneTxt)WellDoneTxt.text = text;
	}

	public void SlowDownCowBoy(bool hasWin)
	{
		Debug.Log ("IsOver");
		// Only the first call counts, so a later win or loss cannot change the result or the
		// stars.
		if (_isOver)
			return;
		Debug.Log ("Slow Down CowBoy");
		_isOver = true;
			
		if (hasWin) {
			Debug.Log("win");
			SetWellDone("WELL DONE !");
			GameManager.instance.UnlockNextLevel();
			// For example, 6 checkpoints give timeOK = 60, so under 20 seconds earns 3 stars,
			// under 30 earns 2, and otherwise 1.
			timeOK = LevelManager.TotalCp * AverageTime; 
			if(chrono<timeOK/3)
			{
				Debug.Log ("3 stars");
				StarsEnd [3].SetActive (true);
				GameManager.instance.UnlockLevelStars(3);
			}
			else if(chrono<timeOK/2)
			{
				Debug.Log ("2 stars");
				StarsEnd [2].SetActive (true);
				GameManager.instance.UnlockLevelStars(2);
			}
			else
			{
				Debug.Log ("1 stars");
				StarsEnd[1].SetActive (true);
				GameManager.instance.UnlockLevelStars(1);
			}
		}
		else {
			Debug.Log ("lose");
			StarsEnd[0].SetActive (true);
			SetWellDone("TOO BAD !");
		}

		Time.timeScale = slowspeed;
		// WaitForSeconds uses scaled time, so the 4 second wait stretches while the time scale is
		// below 1.
		StartCoroutine("RestartLevel");
	
		// Tweens MatrixEffect from its current value to 1 over 2 seconds with OutSine, then calls
		// StopMatrixEffect.
		DOTween.To (() => MatrixEffect, x=> MatrixEffect = x,1,2.0f).SetEase(Ease.OutSine).OnComplete(StopMatrixEffect);
	}

	public void SpeedUpCowBoy()
	{
	}

	void StopMatrixEffect()
	{
		// Stops Update from writing MatrixEffect into the time scale.
		MatrixStop = true;
		Time.timeScale = 1;
	}

	private void Update()
	{
		if (!_isOver) {
			chrono+= Time.deltaTime;
		}

		// Applies only after a crash. On a win the time scale stays at slowspeed until
		// StopMatrixEffect or RestartLevel sets it to 1.
		if(BikeScript.crash&&!MatrixStop)
		{
			Debug.Log("LM"+MatrixEffect);
			Time.timeScale = MatrixEffect;
		}

		// shoot ray if front collide with an object, force crash
		Vector3 checkDirection;
		// In the air the ray tilts slightly downward, so it can catch obstacles below the rider's
		// forward line.
		if (BikeScript.grounded)
			checkDirection = eventPoint.TransformDirection (Vector3.forward);
		else
			checkDirection = eventPoint.TransformDirection (0, -0.25f, 1);
		Debug.DrawRay(eventPoint.position, checkDirection,Color.red);
		RaycastHit hit;
		// The ray reaches 1 unit, hits only layer 3, and counts only when the bike's speed is over
		// 50.
		if (Physics.Raycast (eventPoint.position, checkDirection, out hit, 1, 1 << 3)&&(BikeScript.speed>50))
		{
			if(player.parent!=null)
			{
				crashSound.audio.Play();
				player.parent = null;
				SlowDownCowBoy(false);
				EnableRagdoll(true);
			}
			player.GetComponent<Animator>().enabled=false;
			BikeScript.crash = true;		
		}

		// Once the rider is a ragdoll, no animation parameters are driven.
		if(!player.GetComponent<Animator>().enabled)
		{
			return;
		}

		// Steering follows the bike only at speed while grounded; otherwise it eases to 0 at 10
		// units per second.
		if(BikeScript.speed>50&&grounded) {
			steer = BikeScript.steer;
		} else {
			steer = Mathf.MoveTowards(steer, 0, Time.deltaTime * 10);
		}

		if(BikeScript.grounded) {
			grounded = true;
			// When the bike leaves the ground, groundedTime falls from 2 at 10 per second, so
			// grounded turns false only after 0.2 seconds in the air and short hops are ignored.
			groundedTime = 2f;
		} else {
			groundedTime = Mathf.MoveTowards(groundedTime, 0, Time.deltaTime * 10);
			if(groundedTime == 0)
				grounded = false;
		}
		
		// With a gear of 0 or less, speed is negated so the Animator can play reverse.
		if(BikeScript.currentGear>0)
			speed=BikeScript.speed;
		else
			speed=-BikeScript.speed;

		animator.SetFloat("speed",speed);
		animator.SetFloat("right",steer);
		animator.SetBool("grounded", grounded);

	}
	
	void EnableRagdoll(bool active)
	{
		Debug.Log("Enabling RagDoll"+active);
		// Active makes every child rigidbody non-kinematic and enables every child collider.
		Component[] rigs = playerRoot.GetComponentsInChildren(typeof(Rigidbody));
		foreach (Rigidbody body in rigs) {
			body.isKinematic = !active;
		}
		Component[] cols = playerRoot.GetComponentsInChildren(typeof(Collider));
		foreach (Collider col in cols) {
			col.enabled = active;
		}
		// RagDolled makes sure RagdollHit is added to each rigidbody only once across calls.
		if(!RagDolled)
		{
			RagDolled = true;
			foreach (Rigidbody body in rigs) {
				body.gameObject.AddComponent<RagdollHit>();
			}
		}
	}

	IEnumerator RestartLevel()
	{
		Debug.Log("restart LEVEL (game ended)");
		yield return new WaitForSeconds(4);
		Time.timeScale = 1f;
		GameManager.instance.ShowEndCanvas();
	}

	//a callback for setting up animation IK (inverse kinematics)
	void OnAnimatorIK() {
		
		if(!player.GetComponent<Animator>().enabled)
		{
			return;
		}
		if(animator) {
			//if the IK is active, set the position and rotation of the hands and feet towards the targets.
			if(ikActive) {
				
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,1);
				
				animator.SetIKPositionWeight(AvatarIKGoal.LeftHand,1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftHand,1);
				animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot,1);
				animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot,1);
				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot,1);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot,1);
				
				if(leftHandObj != null) {
					animator.SetIKPosition(AvatarIKGoal.LeftHand, leftHandObj.position);
					animator.SetIKRotation(AvatarIKGoal.LeftHand, leftHandObj.rotation);
				}	
				
				// When reversing (speed at -1 or below), only the left hand is pinned, and the
				// left foot is pinned only above a bike speed of 30.
				if(speed > -1f) {
					
					if(rightHandObj != null) {
						animator.SetIKPosition(AvatarIKGoal.RightHand, rightHandObj.position);
						animator.SetIKRotation(AvatarIKGoal.RightHand, rightHandObj.rotation);
					}
					
					if(rightFootObj != null) {
						animator.SetIKPosition(AvatarIKGoal.RightFoot, rightFootObj.position);
						animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootObj.rotation);
					}
					
					if(leftFootObj != null && BikeScript.speed>30) {
						animator.SetIKPosition(AvatarIKGoal.LeftFoot, leftFootObj.position);
						animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootObj.rotation);
					}
					
				}
			}
			
			//if the IK is not active, reset the right hand weights
			else {          
				// Only the right hand weights are zeroed in this branch.
				animator.SetIKPositionWeight(AvatarIKGoal.RightHand,0);
				animator.SetIKRotationWeight(AvatarIKGoal.RightHand,0); 
			}
		}
	}
}
