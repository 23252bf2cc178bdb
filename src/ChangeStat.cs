/*
 * Unity component that stores one public float, exp, on a GameObject.
 */
using UnityEngine;

public class ChangeStat : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serializes it and the Inspector can set it; defaults to zero.
    /// </summary>
    public float exp = 0f;
}
