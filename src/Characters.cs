/*
 * Serializable holder of the character panel's root object.
 */
using System;
using UnityEngine;

[Serializable]
public class Characters
{
    public GameObject CharacterPanel;
}
