/*
 * Runs the first in-battle guide as four steps, chosen by the step number passed to NextStep.
 * Steps 0 to 2 cut a highlight hole over part of the battle screen, and a DOTween sequence then
 * shows the guide tips, a dialogue line and a red arrow. A full-screen click, armed only after the
 * dialogue has finished printing, clears the highlight, shrinks the tips and calls ChangeNextStep.
 * Step 3 hides the highlight layers, plays the aim-line demo and turns on battle interaction,
 * leaving AimLine to hide the overlay. Init waits two seconds before the manager displays step 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.Events;

[BattleTimeAttribute]
public class TutorialClass1 : TutorialClass
{
    public string Battle;
    public TutorialClass1(TutorialManager Manager) : base(Manager)
    {
    }

    public override void NextStep(int step)
    {
        // Step values other than 0 to 3 fall to the default case and change nothing.
        switch (step)
        {
            case 0:
                // Steps 1 and 2 place their cut and arrow into windowMaskPos and ArrowTipsPos
                // without switching them on again, so they rely on this line; step 3 turns both
                // off.
                GameUITool.SetActive(true, manager.ArrowTipsPos, manager.windowMaskPos);
                Sequence _Sequence = DG.Tweening.DOTween.Sequence();

                _Sequence
                    .AppendCallback(() =>
                    {
                        GameUITool.SetActive(true, manager.FullScreenTranslucentBlack);
                        GameObject cut = manager.CreateWindowCut("windowMask_2Enemies");
                        // Needs at least two entries in GridManager.instance.enemyList; the hole
                        // is centred between the first two.
                        Vector2 pos1 = GameUITool.WorldPoint2ScreenPoint(GridManager.instance.enemyList[0].transform);
                        Vector2 pos2 = GameUITool.WorldPoint2ScreenPoint(GridManager.instance.enemyList[1].transform);
                        // Midpoint of the two screen points: enemies at (100, 600) and (300, 400)
                        // give (200, 500).
                        Vector2 pos = new Vector2((pos1.x + pos2.x) / 2, (pos1.y + pos2.y) / 2);
                        Vector2 local = Vector2.zero;
                        // Passing a null camera is how RectTransformUtility handles a Screen Space
                        // Overlay canvas. The result is in windowMaskPos's local space, so the
                        // localPosition below only lines up if the cut sits under windowMaskPos.
                        RectTransformUtility.ScreenPointToLocalPointInRectangle(manager.windowMaskPos.GetComponent<RectTransform>(), pos, null, out local);
                        cut.gameObject.transform.localPosition = local;
                    }).AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                        GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.GuideTips.PlayAnimation(true);

                        manager.AddContentsToDialogue(manager.dialogueContent[0]);
                        manager.ShowGuideDialogueContent();
                    }).AppendInterval(manager.Arrow_Tips_IntervalTime)
                    .AppendCallback(() =>
                    {
                        // PrintingFinished is assigned, not added to, so it replaces any earlier
                        // handler. The click listener is attached only after the dialogue finishes
                        // printing, so clicks while the text is still typing do nothing here.
                        UIActions.PrintingFinished = () =>
                        {
                            FullScreenButton.onClick.AddListener(() =>
                            {
                                manager.ClearRedArrowChildren();
                                manager.ClearWindowPosChild();
                                // The next step starts only when the tips report ShrinkBackEnd, so
                                // it never overlaps the closing tips.
                                manager.GuideTips.PlayAnimation(false).ShrinkBackEnd.AddListener(() =>
                                {
                                    manager.ChangeNextStep();
                                });
                                // Clearing every listener after the first click makes it one-shot,
                                // so one fast double click cannot skip two steps. It also drops
                                // any other listener on FullScreenButton.
                                FullScreenButton.onClick.RemoveAllListeners();
                            });
                        };
                        manager.CreateRedArrow("Arrow2Enemies");
                    });
                break;
            case 1:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("HighLightDenfence");
                GameObject cut1 = manager.CreateWindowCut("windowMask_DefenceBar");

                // FindGameObjectWithTag returns null when no active object carries the tag, so the
                // defence bar must be active before this step runs.
                GameObject shield = GameObject.FindGameObjectWithTag("DefenceBar");

                Vector2 pos3 = GameUITool.WorldPoint2ScreenPoint(shield.transform);
                Vector2 local1 = Vector2.zero;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(manager.windowMaskPos.GetComponent<RectTransform>(), pos3, null, out local1);
                cut1.gameObject.transform.localPosition = local1;
                // Switch sections share one scope, so this reassigns the _Sequence declared in
                // case 0 instead of declaring a new one.
                _Sequence = DG.Tweening.DOTween.Sequence();
                _Sequence
                    .AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                       GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.GuideTips.PlayAnimation(true);

                        manager.AddContentsToDialogue(manager.dialogueContent[1]);
                        manager.ShowGuideDialogueContent();
                    }).AppendInterval(manager.Arrow_Tips_IntervalTime)
                    .AppendCallback(() =>
                    {
                        UIActions.PrintingFinished = () =>
                        {
                            FullScreenButton.onClick.AddListener(() =>
                            {
                                manager.ClearRedArrowChildren();
                                manager.ClearWindowPosChild();
                                manager.GuideTips.PlayAnimation(false).ShrinkBackEnd.AddListener(() =>
                                {
                                    manager.ChangeNextStep();
                                });

                                FullScreenButton.onClick.RemoveAllListeners();
                            });
                        };
                        manager.CreateRedArrow("ArrowDefence");
                    });
                break;
            case 2:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("HighLightComboBonusPool");
                GameObject cut2 = manager.CreateWindowCut("windowMask_ComboRewardBar");

                GameObject combobar = GameObject.Find("comboBar");
                var cam = GameObject.FindGameObjectWithTag("UICam").GetComponent<Camera>();
                // The combo bar is mapped through the UICam camera with
                // ScreenSpaceCam2ScreenSpaceOverlay, not by the world-to-screen route used for the
                // enemies and the defence bar. GameObject.Find needs an active object named
                // comboBar.
                cut2.gameObject.transform.localPosition = GameUITool.ScreenSpaceCam2ScreenSpaceOverlay(combobar.transform, cam, manager.windowMaskPos.GetComponent<RectTransform>());
                _Sequence = DG.Tweening.DOTween.Sequence();
                _Sequence
                    .AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                       GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.GuideTips.PlayAnimation(true);

                        manager.AddContentsToDialogue(manager.dialogueContent[2]);
                        manager.ShowGuideDialogueContent();
                    }).AppendInterval(manager.Arrow_Tips_IntervalTime)
                    .AppendCallback(() =>
                    {
                        UIActions.PrintingFinished = () =>
                        {
                            FullScreenButton.onClick.AddListener(() =>
                            {
                                manager.ClearRedArrowChildren();
                                manager.ClearWindowPosChild();
                                manager.GuideTips.PlayAnimation(false).ShrinkBackEnd.AddListener(() =>
                                {
                                    manager.ChangeNextStep();
                                });

                                FullScreenButton.onClick.RemoveAllListeners();
                            });
                        };
                        manager.CreateRedArrow("ArrowComboBar");
                    });
                break;
            case 3:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("DragAimLineLaunch");
                _Sequence = DG.Tweening.DOTween.Sequence();
                _Sequence
                    .AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                       GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.GuideTips.PlayAnimation(true);

                        manager.AddContentsToDialogue(manager.dialogueContent[3]);
                        manager.ShowGuideDialogueContent();
                        GameUITool.SetActive(false, manager.windowMaskPos, manager.ArrowTipsPos);
                    }).AppendInterval(manager.Arrow_Tips_IntervalTime)
                    .AppendCallback(() =>
                    {
                       // 展示瞄准线动画
                        GameUITool.SetActive(true, manager.shootTrackTutorial, manager.FingerSliding);
                    }).AppendInterval(1.5f)
                    .AppendCallback(() =>
                    {
                        // With raycasts off, touches pass through the full-screen button to the
                        // battle. This step adds no click listener and never calls ChangeNextStep.
                        FullScreenButton.image.raycastTarget = false;
                        TestGameManager.instance.SetInteractable(true);
                        // 瞄准结束之前让这个界面无法响应
                        AimLine.CloseTutorial = () =>
                        {
                            // Runs when AimLine invokes CloseTutorial. It is a single assigned
                            // delegate, so a later tutorial that sets it replaces this one.
                            manager.FullScreenTranslucentBlack.SetActive(false);
                        };
                    });
                break;
            default:
                break;
        }
    }

    public override void Init()
    {
        base.Init();
        float time = 0;
        // A throwaway float tweened from 0 to 1 over 2 seconds works as a timer, so step 0 appears
        // two seconds after Init.
        DOTween.To(() => time, x => time = x, 1, 2).OnComplete(() =>
        {
            manager.DisplayNextTutorial();
        });
    }
}
