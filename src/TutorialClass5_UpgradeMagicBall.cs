/*
 * Leads the player from the main scene into the character stage and onto an upgrade card, in four
 * steps. Step 0 points the thumb at the GoUpgrade button, whose click opens the character stage
 * and moves on. Step 1 cuts a highlight over the upgrade bar and arms a full-screen click after
 * tipsStayTime. Step 2 moves on by itself after half a second, lifting the card tagged
 * HpUpgradeCardButton. Step 3 stores a callback in manager.lastStepTutorial; when the manager runs
 * it, it waits a second, moves on, puts the card back and starts TutorialClass6_BattleLevel2.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

class TutorialClass5_UpgradeMagicBall : TutorialClass
{
    public TutorialClass5_UpgradeMagicBall(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }

    public override void Init()
    {
        base.Init();
        manager.DisplayNextTutorial();
    }
    public override void NextStep(int step)
    {
        base.NextStep(step);
        switch (step)
        {
            case 0:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("GO2Upgrade");
                GameUITool.SetActive(true, manager.FullScreenTranslucentBlack, manager.GuideTips.gameObject, manager.GoUpgrade.gameObject, manager.animaThumbSpine.transform.GetChild(0).gameObject);
                manager.animaThumbSpine.gameObject.transform.position = manager.GoUpgrade.transform.position;
                // Overlay clicks are cleared because this step moves on only through GoUpgrade.
                manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick.RemoveAllListeners();

                manager.GuideTips.PlayAnimation(true);

                manager.AddContentsToDialogue(manager.dialogueContent[10]);
                manager.ShowGuideDialogueContent();
                manager.GoUpgrade.onClick.AddListener(() =>
                {
                    AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
                    GameUIController.Instance.GotoCharacterStage();
                    GameUITool.SetActive(false, manager.GoUpgrade.gameObject, manager.animaThumbSpine.transform.GetChild(0).gameObject);
                    GameUITool.SetActive(false, manager.GuideTips.gameObject);
                    manager.ChangeNextStep();
                });
                break;
            case 1:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("HighLightUpgradeItem");
                GameUITool.SetActive(true, manager.windowMaskPos, manager.FullScreenTranslucentBlack, manager.ArrowTipsPos);
                GameObject cut = manager.CreateWindowCut("windowMask_SkillUpgradeBar");
                // The cut keeps its own x and z but takes the world y of the object named
                // windowCutDefence, which must be active for GameObject.Find to return it.
                GameObject mask = GameObject.Find("windowCutDefence");
                cut.transform.position = new Vector3(cut.transform.position.x, mask.transform.position.y, cut.transform.position.z);
                Sequence _Sequence = DOTween.Sequence();
                _Sequence.AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                        GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.GuideTips.PlayAnimation(true);

                        manager.AddContentsToDialogue(manager.dialogueContent[11], manager.dialogueContent[12]);
                        manager.ShowGuideDialogueContent();
                    }).AppendInterval(manager.tipsStayTime)
                    .AppendCallback(() =>
                    {
                        // Armed only after tipsStayTime, so the tips stay on screen for that long
                        // before a click can move on.
                        FullScreenButton.onClick.AddListener(() =>
                        {
                            manager.ChangeNextStep();
                        });
                    });
                break;
            case 2:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("UpgradeBallATK");
                manager.ShowGuideDialogueContent();
                int t = 0;
                DOTween.To(() => t, x => t = x, 1, 0.5f).OnComplete(() =>
                {
                    Debug.Log("手指出现在升级按钮上");
                    GameObject GO = GameObject.FindGameObjectWithTag("HpUpgradeCardButton");
                    // No click is needed here: once the card is lifted, the guide goes straight to
                    // step 3.
                    manager.SetGameobjectOnTop(GO.transform);
                    manager.ChangeNextStep();
                });
                break;
            case 3:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("TryUpgradedATK");
                GameUITool.SetActive(true, manager.animaThumbSpine.transform.GetChild(0).gameObject);
                GameUITool.SetRectPosAndSize(manager.animaThumbSpine, TutorialUIData.animaThumbSpinePos, Vector2.zero);
                manager.ClearRedArrowChildren();
                // This is assigned, not run, and waits in the manager until it is called. The
                // RevertToOriginalPos inside it undoes the SetGameobjectOnTop from step 2.
                manager.lastStepTutorial = () =>
                {
                    ShowUpgradeSkillEffect();
                    // Switch sections share one scope, so this reuses the _Sequence declared in
                    // case 1, and the lambda captures that variable.
                    _Sequence = DOTween.Sequence();
                    int interval = 1;
                    _Sequence.AppendInterval(interval)
                        .AppendCallback(() =>
                        {
                            manager.ChangeNextStep();
                            manager.RevertToOriginalPos();
                            EnterNextTutorial(new TutorialClass6_BattleLevel2(manager),5);
                        });
                };
                break;
        }

    }

    private void ShowUpgradeSkillEffect()
    {
    }
}
