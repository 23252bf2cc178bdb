/*
 * Fades the attached UI image in or out over duration seconds, then destroys its game object once
 * the same duration has passed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class DestroyAfter : MonoBehaviour
{
    private Image me;
    public float duration ; 
    public bool fadeIn = true;
    // Use this for initialization
    void Start()
    {
        me = GetComponent<Image>();
        // The starting alpha is the opposite of the fade target.
        me.canvasRenderer.SetAlpha((fadeIn) ? 0 : 1);
        me.CrossFadeAlpha((fadeIn) ? 1 : 0, duration, false);
        StartCoroutine("DestroyMe");
    }

    IEnumerator DestroyMe()
    {
        yield return new WaitForSeconds(duration);
        Destroy(this.gameObject);
    }

}
