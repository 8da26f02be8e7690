/*
 * Marks each level entrance on the map from the saved current level index: earlier entrances
 * completed, the current one active, later ones locked. getSelectedLevel maps a clicked icon back
 * to its array index.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class levelController : MonoBehaviour
{
    public SpineLevelIcon[] levelEntrances;
    public int currentLevelIndex;
    // Use this for initialization
    void Start()
    {
        currentLevelIndex = GameContext.Instance.GetUserProfiles().curLevelIndex;
        setUpLevelState(currentLevelIndex);
    }

    private void setUpLevelState(int curLevelIndex)
    {
        // Compares against the currentLevelIndex field; with index 2 and five entrances, 0 and 1
        // are completed, 2 active, 3 and 4 locked.
        for (int i = 0; i < levelEntrances.Length; i++)
        {
            if (i < currentLevelIndex)
            {
                levelEntrances[i].setState(SpineLevelIcon.LevelState.completed);
            }
            else if (currentLevelIndex == i)
            {
                levelEntrances[i].setState(SpineLevelIcon.LevelState.actived);
            }
            else
            {
                levelEntrances[i].setState(SpineLevelIcon.LevelState.locked);
            }
        }
    }
    public int getSelectedLevel(SpineLevelIcon icon)
    {
        for (int i = 0; i < levelEntrances.Length; i++)
        {
            if (icon == levelEntrances[i])
            {
                return i;
            }
        }
        // Icons not in levelEntrances yield -1 after logging an error.
        Debug.LogError("undefined spineLevel Icon");
        return -1;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
