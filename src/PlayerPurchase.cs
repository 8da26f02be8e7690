/*
 * Process-wide flag, kept only in memory, for adding a property after the first purchase.
 */
using UnityEngine;

/// <summary>
/// 用于玩家第一次购买成功时向服务器添加属性
/// </summary>
public static class PlayerPurchase
{
    //用于玩家第一次购买成功时向服务器添加属性
    private static bool addProperty;
    public static bool AddProperty
    {
        get { return addProperty; }
        set { addProperty = value; }
    }

}
