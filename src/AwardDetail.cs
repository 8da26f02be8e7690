/*
 * Serializable, so a containing component holds the six reward-count Text fields as one nested
 * group.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// 结算面板上各项奖励的数量
/// </summary>
[Serializable]
public class AwardDetail
{
    public Text diamond;
    public Text coin;
    public Text book;
    public Text greenStone;
    public Text yellowStone;
    public Text purpleStone;
}
