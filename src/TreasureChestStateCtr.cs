using UnityEngine;

/// <summary>
/// Shows the chest of a level button: 0 = the level has no chest, 1 = a chest not yet opened,
/// 2 = a chest already opened (see ChestMobMgr.GetLevelChestState).
/// </summary>
public class TreasureChestStateCtr : MonoBehaviour
{
    public GameObject closedChest;
    public GameObject openedChest;

    public void SetChestState(int state)
    {
        gameObject.SetActive(state != 0);
        closedChest.SetActive(state == 1);
        openedChest.SetActive(state == 2);
    }
}
