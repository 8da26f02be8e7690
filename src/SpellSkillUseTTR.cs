/*
 * A battle-time tutorial stage for the skill object tagged SpellSkill. NextStep highlights that
 * button under a mask with dialogue entries 21 and 22, then plays an explanation animation aimed
 * at an enemy. It then waits for GraphicRaycasterCtr to invoke a handler that enters skill mode 0
 * and restores input, and finally hands over to EndTutorial. Each call clears the full-screen
 * button's listeners first, and the delayed parts run through DOTween sequences.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 1.UnlockSkillPunishTutorial同构，third_step，打开面板高亮魔咒按钮，
/// 2.second_step，手指模型TTR指示、（请双指滑动加速）文本提示
/// 魔法球::禁用：请滑动屏幕、
/// 魔咒::解禁GraphicRaycaster：请滑动屏幕
/// 3.二级GraphicRaycaster表示，魔咒屏蔽与魔咒技能的交互
/// </summary>
[BattleTimeAttribute]
class SpellSkillUseTTR : TutorialClass
{
    public SpellSkillUseTTR(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();

        manager.DisplayNextTutorial();
        OpenTutorialCanvas();
    }

    /// <summary>
    /// 步
    /// </summary>
    /// <param name="step"></param>
    public override void NextStep(int step)
    {
        FullScreenButton.onClick.RemoveAllListeners();
        switch (step)
        {
            case 0:
                //打点
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("HighLightSpellBtn");

                // The arrow anchor, mask anchor and dim overlay are shown at once, but the arrow
                // and the mask cut-out are created only after TipShowDelay plus
                // Arrow_Tips_IntervalTime.
                GameUITool.SetActive(true, manager.ArrowTipsPos, manager.windowMaskPos, manager.FullScreenTranslucentBlack);
                Sequence sq = DOTween.Sequence();
                sq.AppendInterval(manager.TipShowDelay).AppendCallback(() =>
                {
                    GameUITool.SetActive(true, manager.GuideTips.gameObject);
                    manager.GuideTips.PlayAnimation();
                    manager.AddContentsToDialogue(manager.dialogueContent[21], manager.dialogueContent[22]);   //教程开始文字
                    manager.ShowGuideDialogueContent();
                }).AppendInterval(manager.Arrow_Tips_IntervalTime).AppendCallback(() =>
                {
                    //高亮
                    manager.CreateRedArrow("ArrowSpellBtn");
                    GameObject outPut_MaskParent = manager.CreateWindowCut("windowMask_SkillSpellBtn");
                                                                                             //定位相对坐标创建白色箭头
                                                                                             //计算WorldFingerBtns的屏幕（像素）坐标
                    GameObject go = GameObject.FindGameObjectWithTag("SpellSkill");
                    Camera SSUICam = GameObject.FindGameObjectWithTag("UICam").GetComponent<Camera>();
                    Vector2 origin2WindowMaskCanvas = GameUITool.ScreenSpaceCam2ScreenSpaceOverlay(go.transform, SSUICam,
                        manager.windowMaskPos.GetComponent<RectTransform>());
                    outPut_MaskParent.gameObject.transform.localPosition = (Vector3)origin2WindowMaskCanvas;
                }).AppendInterval(manager.tipsStayTime).AppendCallback(() =>
                {
                    // Taps made before tipsStayTime has passed are ignored, because the listener
                    // is only added here.
                    FullScreenButton.onClick.AddListener(delegate
                    {
                        Change2NextStep();
                    });
                });
                break;
            case 1:
                manager.ShowGuideDialogueContent();
                sq = DOTween.Sequence();
                // Advances only after the guide tips finish shrinking, through their ShrinkBackEnd
                // event.
                sq.AppendInterval(manager.tipsStayTime).AppendCallback(() => manager.GuideTips.PlayAnimation(false).ShrinkBackEnd.AddListener(
                            delegate
                            {
                                Change2NextStep();
                            }));
                break;
            case 2:
                // Step 2 skips steps 3 to 5 by setting the shared tutorialStep to 6 and falling
                // into case 6.
                TutorialManager.tutorialStep = 6;
                goto case 6;
            case 6:
                //打点
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("SpellAnimationExplain");

                //展示魔咒攻击方式
                ShowSpellExplanation();
                // The full-screen button turns transparent but stays a raycast target while the
                // explanation plays; only the handler below turns raycastTarget off.
                FullScreenButton.image.color = Color.clear;
                sq = DOTween.Sequence();

                sq.AppendInterval(3f).AppendCallback(() =>
                {
                    // After 3 seconds the handler is handed to GraphicRaycasterCtr; when invoked
                    // it switches to skill mode 0, restores game input and lets taps pass through
                    // the full-screen button before advancing.
                    GraphicRaycasterCtr.ActiveSpellAndNextStep = () =>
                    {
                        TestGameManager.instance.switchToSkillMode(0);  //点击消除箱子
                        TestGameManager.instance.SetInteractable(true);

                        FullScreenButton.image.raycastTarget = false;
                        Change2NextStep();
                    };
                });

                break;

            case 7:

                // Closes the canvas and hands over to EndTutorial, passing 100.
                CloseTutorialCanvas();
                EnterNextTutorial(new EndTutorial(manager), 100);
                break;

            default:
                break;

        }
    }

    /// <summary>
    /// 显示魔法飞行具体的解释
    /// </summary>
    void ShowSpellExplanation()
    {
        Debug.Log("展示魔咒的使用方法");

        // Passing true includes inactive children, so the SpellAnimation is found even while
        // hidden, and it is activated next.
        var spellAnima = manager.GetComponentInChildren<SpellAnimation>(true);
        spellAnima.SetActive(true);

        // Uses GridManager.enemyList[4], so the list needs at least five entries; its world
        // position goes to screen space and then into EnemyPosParent's local space, where the null
        // camera treats that rect as being on a screen-space overlay canvas.
        Vector2 screenP = GameUITool.WorldPoint2ScreenPoint(GridManager.instance.enemyList[4].transform);
        Vector2 v = Vector2.zero;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(spellAnima.EnemyPosParent.GetComponent<RectTransform>(), screenP, null, out v);
        spellAnima.SetEnemyPos(v).PlayAnimation();
    }
}
