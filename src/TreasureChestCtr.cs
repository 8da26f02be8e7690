using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The battle panel that opens a treasure chest and shows the gold and diamonds in it.
/// </summary>
public class TreasureChestCtr : MonoBehaviour
{
    public int coinAdd;
    public int diamondAdd;

    public TreasureChestCtr Open()
    {
        throw new System.NotImplementedException();
    }

    public TreasureChestCtr SetCoinNum(int gold)
    {
        throw new System.NotImplementedException();
    }

    public TreasureChestCtr SetDiamondNum(int diamond)
    {
        throw new System.NotImplementedException();
    }

    public void AfterClosedBox(UnityAction onClosed)
    {
        throw new System.NotImplementedException();
    }
}
