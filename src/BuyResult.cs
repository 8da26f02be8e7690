/*
 * Serializable holder for the strings describing one completed purchase.
 */
using System;

/// <summary>
/// 购买结果
/// </summary>
[Serializable]
public class BuyResult
{
    public string productId;
    public string receipt;
    public string signature;
    public string orderId;
}
