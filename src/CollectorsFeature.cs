/*
 * A MonoBehaviour whose empty Awake runs no code when loaded.
 */
using UnityEngine;

public class CollectorsFeature : MonoBehaviour 
{
	void Awake () 
    {
    }
}
