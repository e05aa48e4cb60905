/*
 * A ScriptableObject asset, created from the Assets menu, that holds the list of epic building
 * records.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "EpicBuildingData", menuName = "ScriptableObjects/EpicBuildingData")]
public class EpicBuildingList : ScriptableObject
{
    [SerializeField] List<EpicBuildingCopy> _epicBuildings;

    public List<EpicBuildingCopy> EpicBuildings
    {
        get { return _epicBuildings; }
    }
}
