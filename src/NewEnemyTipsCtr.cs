using UnityEngine;

/// <summary>
/// The window that introduces a monster the player meets for the first time.
/// </summary>
public class NewEnemyTipsCtr : MonoBehaviour
{
    public static NewEnemyTipsCtr Instance;

    public void OpenNewEnemyWindow(int mobTipsFlag)
    {
        throw new System.NotImplementedException();
    }
}
