/*
 * Runs the guide for the first battle level in two steps. Step 0 shows a highlight hole, the tips
 * with one dialogue line and a red arrow. It moves on after a gated overlay click, once the tips
 * have shrunk. Step 1 makes the overlay transparent and shows the bounce track for a second, then
 * hides the overlay and turns on battle input. When AimLine later calls CloseTutorial, the track
 * is hidden, completion is stored in PlayerPrefs and the overlay's colour is restored.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 第三个新手引导
/// 第一次战斗关
/// </summary>

[BattleTimeAttribute]
class TutorialClass3 : TutorialClass
{
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="tutorialManager"></param>
    public TutorialClass3(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void Init()
    {
        base.Init();
        manager.DisplayNextTutorial();
        manager.GuideTips.ColorClear(1);
    }

    /// <summary>
    /// 开始执行下一步
    /// </summary>
    /// <param name="step"></param>
    public override void NextStep(int step)
    {
        switch (step)
        {
            case 0:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("AGroupOfEnemy");
                Sequence _Sequence = DG.Tweening.DOTween.Sequence();
                GameUITool.SetActive(true, manager.FullScreenTranslucentBlack, manager.windowMaskPos.gameObject);
                // The overlay's colour is saved and set clear so it does not show dark before the
                // sequence starts; the first callback puts it back.
                Color colorTemp = manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color;
                manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color = Color.clear;
                _Sequence
                    .AppendCallback(() =>
                    {
                        manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color = colorTemp;
                        manager.CreateWindowCut("windowMask_BounceUseEnemies");
                    }).AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                        GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color = colorTemp;
                        manager.GuideTips.PlayAnimation(true);

                        manager.AddContentsToDialogue(manager.dialogueContent[7]);
                        manager.ShowGuideDialogueContent();
                        // This listener stays registered after the click; step 1 removes it with
                        // RemoveAllListeners before the overlay button is used again.
                        manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            if (TutorialManager.FullScreenClickResponse)
                            {
                                TutorialManager.FullScreenClickResponse = false;
                                manager.ClearRedArrowChildren();
                                manager.ClearWindowPosChild();
                                manager.GuideTips.PlayAnimation(false).ShrinkBackEnd.AddListener(() =>
                                {
                                    manager.ChangeNextStep();
                                });
                            }
                        });
                    }).AppendInterval(manager.Arrow_Tips_IntervalTime)
                    .AppendCallback(() =>
                    {
                        manager.CreateRedArrow("ArrowBounceEnemiesShort");
                    });
                break;
            case 1:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("AimLineAnimation");
                manager.FullScreenTranslucentBlack.SetActive(true);
                manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick.RemoveAllListeners();
                // The overlay stays active but is made clear. Its original colour goes to
                // ShowBouncePath, which restores it when the tutorial closes.
                Color colorTemp1 = manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color;
                manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color = Color.clear;
                ShowBouncePath(colorTemp1);
                GameUITool.SetActive(false, manager.GuideTips.gameObject);
                break;
        }
    }

    private void ShowBouncePath(Color color)
    {
        Debug.Log("展示路线");
        manager.BounceTrack.SetActive(true);
        int time = 0;
        // A one-second int-tween timer shows the track on its own before input is handed to the
        // battle.
        DOTween.To(() => time, x => time = x, 1, 1).OnComplete(() =>
        {
            manager.FullScreenTranslucentBlack.SetActive(false);
            TestGameManager.instance.SetInteractable(true);

            AimLine.CloseTutorial = () =>
            {
                CloseBounceTrack();
                // Marks this guide as done under a key equal to the runtime class name, here
                // TutorialClass3, so renaming the class changes the key.
                PlayerPrefs.SetInt(this.GetType().Name, 1);
                manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick.RemoveAllListeners();
                // Restores the colour saved in step 1, where it had been set to clear.
                manager.FullScreenTranslucentBlack.GetComponent<Button>().image.color = color;
            };
        });
    }

    private void CloseBounceTrack()
    {
        manager.BounceTrack.SetActive(false);
    }
}
