/*
 * Serializable groups for the main menu's bottom bar: the bar's root object and four BottomTab
 * entries, each pairing a tab's button with its selected and unselected objects.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面底部的四个标签：选关，人物，成就，商店
/// </summary>
[Serializable]
public class BottomPanel
{
    public GameObject BottomPanelGameobject;
    public BottomTab chooseLevel;
    public BottomTab character;
    public BottomTab achievement;
    public BottomTab store;

    [Serializable]
    public class BottomTab
    {
        public Button button;
        /// <summary>
        /// 选中时显示
        /// </summary>
        public GameObject active;
        /// <summary>
        /// 未选中时显示
        /// </summary>
        public GameObject disable;
    }
}
