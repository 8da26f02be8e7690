/*
 * Serializable group of the main screen's top bar. It holds the stamina, gold and diamond
 * counters, each with its button and number text. It also holds the ready panel's stamina text,
 * which is kept separately. All of these are set in the Inspector.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 主界面上部：体力，钻石，金币
/// </summary>
[Serializable]
public class TopPanel
{
    public GameObject TopPanelGameobject;
    public HpBar hp;
    public CoinBar coin;
    public DiamondBar diamond;
    /// <summary>
    /// 准备面板上的体力数
    /// </summary>
    public Text readyPanleStamina;

    [Serializable]
    public class HpBar
    {
        public Button button;
        public Text HpNum;
    }

    [Serializable]
    public class CoinBar
    {
        public Button button;
        public Text CoinNum;
    }

    [Serializable]
    public class DiamondBar
    {
        public Button button;
        public Text DiamondNum;
    }
}
