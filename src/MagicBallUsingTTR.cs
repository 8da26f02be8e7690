/*
 * A battle-time tutorial stage for the skill object tagged MagicBallSkill. It highlights that
 * button under a cut-out mask and shows dialogue, then waits for the player to press it, which
 * switches the game to super mode. After that it plays a two-finger slide demo and lets the player
 * shoot until AimLine invokes CloseTutorial, then hands over to UnlockSpellSkill_MainScene.
 * NextStep drives each step, chaining its delayed parts with DOTween sequences, and
 * Change2NextStep is reached from a full-screen tap, a timer, or callbacks given to
 * GraphicRaycasterCtr and AimLine. Each call first clears the full-screen button's listeners, so a
 * tap fires only the step armed last.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 1.同UnlockSkillMagicBallTutorial的fun，实现魔法扫除的具体介绍
/// 2.手指模型TTR指示、（请双指滑动加速）文本提示
/// 3.TTR演示与SPINE演示
/// </summary>
[BattleTimeAttribute]
class MagicBallUsingTTR : TutorialClass
{
    public MagicBallUsingTTR(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();

        OpenTutorialCanvas();
        manager.DisplayNextTutorial();  //教程负责的显示部分在此完成
    }

    public override void NextStep(int step)
    {
        FullScreenButton.onClick.RemoveAllListeners();
        // Steps 3 and 4 have no case here: step 2 sets the shared TutorialManager.tutorialStep to
        // 5 and jumps into case 5, so the stored step matches the case actually run.
        switch (step)
        {
            case 0:
                //打点
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("HighLightMagicBallBtn");

                // Step 0 is staggered: after 0.5 s the mask appears over the skill button, after
                // TipShowDelay the dialogue with entries 14 and 15, after Arrow_Tips_IntervalTime
                // the red arrow, and only after tipsStayTime is a full-screen tap accepted, so
                // earlier taps do nothing.
                Sequence sq = DOTween.Sequence();
                sq.AppendInterval(0.5f).AppendCallback(() =>
                {
                    //遮罩的显示
                    GameUITool.SetActive(true, manager.FullScreenTranslucentBlack);
                    manager.windowMaskPos.SetActive(true);

                    //遮罩的生成
                    GameObject outPut_MaskParent = manager.CreateWindowCut("windowMask_SkillMagicBall");
                    //定位相对坐标创建白色箭头
                    //计算WorldFingerBtns的屏幕（像素）坐标
                    GameObject go = GameObject.FindGameObjectWithTag("MagicBallSkill");
                    Camera SSUICam = GameObject.FindGameObjectWithTag("UICam").GetComponent<Camera>();
                    // Converts the skill button's position, rendered by the UI camera, into the
                    // mask canvas's local space so the cut-out lands on the button.
                    Vector2 origin2WindowMaskCanvas = GameUITool.ScreenSpaceCam2ScreenSpaceOverlay(go.transform, SSUICam,
                        manager.windowMaskPos.GetComponent<RectTransform>());
                    outPut_MaskParent.gameObject.transform.localPosition = (Vector3)origin2WindowMaskCanvas;

                }).AppendInterval(manager.TipShowDelay).AppendCallback(() =>
                {
                    manager.GuideTips.gameObject.SetActive(true);
                    manager.GuideTips.PlayAnimation();
                    manager.AddContentsToDialogue(manager.dialogueContent[14], manager.dialogueContent[15]);   //教程开始文字
                    manager.ShowGuideDialogueContent();
                }).AppendInterval(manager.Arrow_Tips_IntervalTime).AppendCallback(() =>
                {
                    manager.ArrowTipsPos.SetActive(true);
                    manager.CreateRedArrow("ArrowSkillBall");
                }).AppendInterval(manager.tipsStayTime).AppendCallback(() =>
                {
                    FullScreenButton.onClick.AddListener(delegate
                    {
                        Change2NextStep();
                    });
                });
                break;
            case 1:
                // Shows the guide dialogue again and advances by itself after tipsStayTime, with
                // no tap needed.
                manager.ShowGuideDialogueContent();
                sq = DOTween.Sequence();
                sq.AppendInterval(manager.tipsStayTime).AppendCallback(() => Change2NextStep());
                break;

            case 2:
                TutorialManager.tutorialStep = 5;
                goto case 5;
            // Repeats step 0's mask placement at once rather than after a delay.
            case 5:
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ThumbOnMagicBallBtn");
                //遮罩的显示
                GameUITool.SetActive(true, manager.FullScreenTranslucentBlack);
                manager.windowMaskPos.SetActive(true);
                //遮罩的生成
                GameObject outPut_MaskParent0 = manager.CreateWindowCut("windowMask_SkillMagicBall");
                //定位相对坐标创建白色箭头
                //计算WorldFingerBtns的屏幕（像素）坐标
                GameObject go1 = GameObject.FindGameObjectWithTag("MagicBallSkill");
                Camera SSUICam1 = GameObject.FindGameObjectWithTag("UICam").GetComponent<Camera>();
                Vector2 origin2WindowMaskCanvas0 = GameUITool.ScreenSpaceCam2ScreenSpaceOverlay(go1.transform, SSUICam1,
                    manager.windowMaskPos.GetComponent<RectTransform>());
                outPut_MaskParent0.gameObject.transform.localPosition = (Vector3)origin2WindowMaskCanvas0;

                sq = DOTween.Sequence();
                sq.AppendInterval(manager.Arrow_Tips_IntervalTime).AppendCallback(() =>
                {
                    //SPINE显示和定位
                    GameUITool.SetActive(true, manager.animaThumbSpine.transform.GetChild(0).gameObject);
                    GameUITool.SetRectPosAndSize(manager.animaThumbSpine, TutorialUIData.thumbPosOnMagicBall, Vector2.zero);

                    // The handler is stored on GraphicRaycasterCtr rather than on a button, so the
                    // step advances only when that component invokes it; it enters super mode,
                    // hides the thumb and mask, and calls Change2NextStep once the guide tips
                    // finish shrinking.
                    GraphicRaycasterCtr.ActiveMagicBallAndNextStep = () =>
                     {
                         TestGameManager.instance.switchToSuperMode();
                         GameUITool.SetActive(false, manager.animaThumbSpine.transform.GetChild(0).gameObject, manager.windowMaskPos);

                         manager.GuideTips.PlayAnimation(false).ShrinkBackEnd.AddListener(delegate
                         {
                             Change2NextStep();
                         });
                     };
                });
                break;

            case 6:
                //打点，双指滑动的演示来源于教学关卡
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent("FingerSliding");

                sq = DOTween.Sequence();
                // Shows the finger-slide demo at once, then after 2 seconds stops the full-screen
                // button from catching raycasts and re-enables game input, so the player's own
                // slide reaches the game.
                sq.AppendCallback(() => GameUITool.SetActive(true, manager.FingerSliding, manager.shootTrackTutorial)).AppendInterval(2f).AppendCallback(() =>
                {
                    FullScreenButton.image.raycastTarget = false;
                    TestGameManager.instance.SetInteractable(true);         //开启全屏游戏交互

                    // Nothing else in this stage leaves step 6, so the tutorial waits here until
                    // AimLine invokes this callback.
                    AimLine.CloseTutorial = () =>
                    {
                        Change2NextStep();
                    };
                });
                break;

            case 7:
                // Closes the canvas and hands over to UnlockSpellSkill_MainScene, passing 8.
                CloseTutorialCanvas();
                EnterNextTutorial(new UnlockSpellSkill_MainScene(manager), 8);
                break;
            default:
                break;

        }
    }
}
