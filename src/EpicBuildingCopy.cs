/*
 * A serializable record, edited in the Unity inspector, that pairs an object type with its stage
 * textures, localized strings and extra prefabs, exposed through read-only properties.
 */
using System;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

[Serializable]
public class EpicBuildingCopy
{
    [SerializeField] private ObjectType _objectType;
    [SerializeField] private List<Texture> _sprites;
    [SerializeField] private List<string> _localizedText;
    [SerializeField] private List<GameObject> _additionalObjects;

    public ObjectType ObjectType
    {
        get { return _objectType; }
    }

    /// <summary>
    /// The getters return the stored lists themselves, so callers can change their contents.
    /// </summary>
    public List<Texture> Sprites
    {
        get { return _sprites; }
    }

    public List<string> LocalizedText
    {
        get { return _localizedText; }
    }

    public List<GameObject> AdditionalObjects
    {
        get { return _additionalObjects; }
    }
}
