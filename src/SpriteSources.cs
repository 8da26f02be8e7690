using System;
using UnityEngine;

/// <summary>
/// The pictures of the achievement list, one prefab per kind of achievement.
/// </summary>
[Serializable]
public class SpriteSources
{
    public GameObject[] contentSpritesPrefabs;
}
