/*
 * Serializable holder of one reference: the achievement panel's root object.
 */
using System;
using UnityEngine;

[Serializable]
public class Achievement
{
    public GameObject AchievementPanel;
}
