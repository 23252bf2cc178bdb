/*
 * Every RepeatRate seconds, after a one-second delay, turns each registered AI car on when it is
 * within visibilityDistance of the object named Car, and off otherwise. Cars join the list through
 * AddCarToList.
 */
using UnityEngine;
using System.Collections.Generic;

public class DesactivateFAR : MonoBehaviour
{


    private Transform player;


    public float visibilityDistance = 50;

    public float distance;
    public float MinDistance;
    public int RepeatRate;
    public List<GameObject> AiCars = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        player = GameObject.Find("Car").transform;
        InvokeRepeating("Check",1,RepeatRate);
    }
    public void AddCarToList(GameObject c)
    {
        AiCars.Add(c);
    }
    void Check()
    {
        //Distance between both the game objects

        foreach (GameObject c in AiCars)
        {
            distance = Vector3.Distance(c.transform.position,player.transform.position);

            // The test is strictly less than, so a car exactly at visibilityDistance is turned
            // off.
            if (distance < visibilityDistance)
            {
                c.SetActive(true);
            }
            else
            {
                c.SetActive(false);
            }
        }

    }
}
