/*
 * Serializable group holding the side panel's Setting button, so it can be set in the Inspector.
 */
using System;
using UnityEngine.UI;

[Serializable]
public class SidePanel
{
    public Button Setting;
}
