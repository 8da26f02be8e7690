/*
 * One-step tutorial stage. Init asks the manager to display it, and step 0 plays the guide sound,
 * shows the skill unlocked at level 10 and hands over to SpellSkillUseTTR, passing 9.
 */
using UnityEngine;

/// <summary>
/// "解锁魔咒消除技能（113）"
/// </summary>
class UnlockSpellSkill_MainScene : TutorialClass
{
    public UnlockSpellSkill_MainScene(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();
        //教程负责的显示部分在此完成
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
                manager.ShowUnlockNewSkillAtLevel10();
                EnterNextTutorial(new SpellSkillUseTTR(manager), 9);
                break;
            default:
                break;

        }
    }
}
