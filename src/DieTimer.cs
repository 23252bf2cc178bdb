using UnityEngine;


public class DieTimer : MonoBehaviour
{
    private float timer;
    private GameObject go;

    // Use this for initialization
    private void Awake()
    {
        go = gameObject;
    }

    // Update is called once per frame
    private void Update()
    {
        timer += Time.deltaTime;
        if (timer > 2)
        {
            // Reset so a reactivated object waits a full two seconds again.
            timer= 0;
            go.SetActive(false);
        }
    }
}
