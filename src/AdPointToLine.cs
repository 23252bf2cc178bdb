/*
 * Writes each given transform's position into the next vertex slot of the line renderer.
 */
using UnityEngine;

public class AdPointToLine : MonoBehaviour {
	public LineRenderer line;
	public int cp ;
	void Start () {
		line =  GetComponent<LineRenderer>();
	}
    public void AddPoint(Transform t)
    {
        line.SetPosition(cp,t.transform.position);
        cp++;
    }

}
