/*
 * At Start, sets StageState.stageName for the level right after the magic-skill or spell unlock
 * level. The spell check runs second, so it wins if both match.
 */
using UnityEngine;

public class BattleTime : MonoBehaviour
{


    // Use this for initialization
    void Start()
    {
        if (GameContext.Instance.GetUserProfiles().curGameLevelIndex == GameContext.Instance.UnlockMagicSkillLevel + 1)
        {
            StageState.stageName = StageState.StageName.BattleTimeLevel4;
        }

        if (GameContext.Instance.GetUserProfiles().curGameLevelIndex == GameContext.Instance.UnlockSpellLevel + 1)
        {
            StageState.stageName = StageState.StageName.BattleTimeLevel11;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
