/*
 * Unity component whose Awake hook runs no code.
 */
using UnityEngine;

public class PCFeature:MonoBehaviour
{
    private void Awake()
    {
    }
}
