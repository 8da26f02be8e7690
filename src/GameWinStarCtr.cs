/*
 * Shows the star child that matches the current level's result: InitStar counts the true entries
 * and activates only the child whose index equals that count.
 */
using UnityEngine;

public class GameWinStarCtr : MonoBehaviour
{
    void Start ()
    {
        InitStar(GameContext.Instance.GetLevelResult()[GameContext.Instance.GetUserProfiles().curGameLevelIndex]);	
	}

    private void Update()
    {

    }


    /// <summary>
    /// 初始化星星的数目。
    /// </summary>
    private void InitStar(bool[] boolScore)
    {
        int starCount = 0;
        if (boolScore == null)
            starCount = 0;
        else
        {
            for (int i = 0; i < boolScore.Length; i++)
            {
                if (boolScore[i])
                    starCount++;
            }
        }

        // Child 0 stands for no stars; e.g. {true, false, true} gives 2, so only child 2 is shown.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (i == starCount)
                transform.GetChild(i).gameObject.SetActive(true);
            else
                transform.GetChild(i).gameObject.SetActive(false);
        }
    }


}
