/*
 * Area-skill mode. While the finger moves, the chosen skill previews its area at the touch point.
 * Releasing inside the play area casts the skill, spends one skillAmount and ends the turn. The
 * skill is taken from SkillMgr in enterMode, so a skill must already be selected when this mode is
 * entered.
 */
using UnityEngine;

/// <summary>
/// 技能模式，每个技能模式应自行对battleMgr中的battleState进行相应切换。
/// </summary>
public class SkillMode : CombatMode
{
    // 每个technique在initialize方法中将自身赋值给battle的skillScript动态绑定相应方法。
    private SimpleSkill skillScript;

    /// <summary>
    /// Set after a cast, and while it is true all touches are ignored. Only the IsCasting setter
    /// clears it again.
    /// </summary>
    private bool isCasting;

    public override void enterMode()
    {
        aimline.hide();
        skillScript = skillMgr.curSkillScript;
    }

    public bool IsCasting { get => isCasting; set => isCasting = value; }

    public override void onTouchContinue(Vector3 screenPos)
    {
        if (isCasting)
            return;
        
        Vector3 worldPos = AlneLinUtils.screenToWorld(screenPos);
        skillScript.OnAimingAt(worldPos);
        HeroController.instance.TryPreSkill();
        // The play area is |x| ≤ 3 and -2 ≤ y ≤ 4 in world units, and outside it the preview area
        // is hidden.
        if (Mathf.Abs(worldPos.x) > 3 || worldPos.y > 4 || worldPos.y < -2)
        {
            skillScript.skillArea.SetActive(false);
        }
        else
        {
            skillScript.skillArea.SetActive(true);
        }
    }

    public override void onTouchEnd(Vector3 screenPos)
    {
        if (isCasting)
            return;

        Vector3 worldPos = AlneLinUtils.screenToWorld(screenPos);
        // A release outside the area, such as at x = 3.5, casts nothing and spends nothing, so the
        // player can drag back in and try again.
        if (Mathf.Abs(worldPos.x) > 3 || worldPos.y > 4 || worldPos.y < -2)
        {
            // 超出范围
            return;
        }
        skillScript.Cast(worldPos);

        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("UseSpell");

        isCasting = true;
        GameContext.Instance.GetUserProfiles().skillAmount--;
        HeroController.instance.SetSpellUseLeftText(GameContext.Instance.GetUserProfiles().skillAmount);
        SkillButtonPointerDownTrigger.Instance.CheckBlack();

        // 设置操作终止
        TestGameManager.instance.IsUserInteractFinished = true;
    }

    public override void exitMode()
    {
        // Hides the preview area when leaving the mode.
        skillScript.skillArea.SetActive(false);
    }
}
