/*
 * Serializable groups of scene references for pop-up panels: a hit-points purchase panel, a
 * settings panel with two volume sliders, and a background object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public struct PopOutPanel
{
    [Serializable]
    public class BuyHpPanel
    {
        public GameObject BuyHpPanelObj;
    }
    [Serializable]
    public struct SettingPanel
    {
        public Slider MusicVolume;
        public Slider EffectVolume;
        public GameObject SetPanel;
    }

    public BuyHpPanel buyHpPanel;

    public SettingPanel settingPanel;
    public GameObject BgPanel;
}
