/*
 * Asset listing chest mobs by level, with diamond and gold rewards.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "创建宝箱怪配置")]
public class ChestMobConfig : ScriptableObject {

    [Tooltip("宝箱怪配置，配关卡及奖励")]
    public ChestMob[] baoXiangGuaiPeiZhi; 
}

//宝箱怪属性
[System.Serializable]
public class ChestMob
{
    /// <summary>
    /// A property, so Unity does not serialize it; redemption is set at runtime.
    /// </summary>
    public bool IsRedeemed { get; set; }

    // 关卡数
    public int level;

    //钻石奖励
    public int diamond;

    //金币奖励
    public int gold;
}
