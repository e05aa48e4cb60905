/*
 * ScriptableObject asset holding the ordered list of level guides, which the guide screen indexes
 * by position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "GuideData", menuName = "ScriptableObjects/GuideData")]
public class GuideData : ScriptableObject
{
    [SerializeField] private List<LevelGuide> _guides;

    public List<LevelGuide> Guides => _guides;
}
