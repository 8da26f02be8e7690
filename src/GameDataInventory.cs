/*
 * Editor-created asset holding sprites and a per-level record of pass state and a score from -1 to
 * 3, defaulting to -1.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class GameDataInventory : ScriptableObject
{
    public LevelButton[] levelButtons;
    public Sprite[] sprites;

    [System.Serializable]
    public class LevelButton
    {
        public bool isPass;
        [Range(-1, 3)]
        public int score = -1;
    }
}
