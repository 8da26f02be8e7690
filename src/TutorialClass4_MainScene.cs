/*
 * Shows two rounds of praise dialogue on the main scene, each moved on by a full-screen click. It
 * then opens the newbie award and hands over to TutorialClass5_UpgradeMagicBall. Unlike
 * TutorialClass1 to 3, NextStep calls the base NextStep first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

class TutorialClass4_MainScene : TutorialClass
{
    public TutorialClass4_MainScene(TutorialManager tutorialManager) : base(tutorialManager)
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
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("GoodJob");
                manager.FullScreenTranslucentBlack.SetActive(true);
                GameUITool.SetActive(true, manager.GuideTips.gameObject);
                manager.GuideTips.PlayAnimation(true);

                manager.AddContentsToDialogue(manager.dialogueContent[8], manager.dialogueContent[9]);
                manager.ShowGuideDialogueContent();
                FullScreenButton.onClick.AddListener(() =>
                {
                    manager.ChangeNextStep();
                });
                break;
            case 1:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ANewBieGift");
                manager.ShowGuideDialogueContent();
                Sequence _Sequence = DOTween.Sequence();
                // The click that leads to step 2 is armed only after a one-second wait.
                _Sequence.AppendInterval(1).AppendCallback(() =>
                {
                    FullScreenButton.onClick.AddListener(() =>
                    {
                        manager.ChangeNextStep();

                    });
                });
                break;
            case 2:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("NewBieGiftShow");
                // Deactivating the full-screen button stops clicks on it from reaching the
                // listeners added in steps 0 and 1 while the award shows.
                FullScreenButton.gameObject.SetActive(false);

                manager.ShowNewBieAward();

                EnterNextTutorial(new TutorialClass5_UpgradeMagicBall(manager), 4);
                break;
        }
    }
}
