/*
 * One-step tutorial stage. Init asks the manager to display it, and step 0 plays the guide sound,
 * shows the skill unlocked at level 3 and hands over to MagicBallUsingTTR, passing 7.
 */
using UnityEngine;

/// <summary>
/// 飞行面板上解锁“魔法球（111）”
/// </summary>
class UnlockNewSkillTutorial_MainScene : TutorialClass
{
    public UnlockNewSkillTutorial_MainScene(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();

        manager.DisplayNextTutorial();
    }

    /// <summary>
    /// 步
    /// </summary>
    /// <param name="step"></param>
    public override void NextStep(int step)
    {
        switch (step)
        {
            case 0:
                AudioManager.Instance.Play(SEConfigs.GUIDE);
                manager.ShowUnlockNewSkillAtLevel3();
                EnterNextTutorial(new MagicBallUsingTTR(manager), 7);
                break;
            default:
                break;
        }
    }
}
