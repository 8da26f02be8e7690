/*
 * Guides the player on the main scene from the chapter map button to the first level and into its
 * fight, in two steps. Step 0 lifts the map button above the dark overlay but keeps it unclickable
 * until the overlay has been clicked and a ThumbDelay timer has run out; only then is the thumb
 * placed on it. Step 1 does the same for the first level button and then the fight button, one
 * after the other. Each highlighted button gets a listener that removes itself on its first click,
 * puts the lifted object back with RevertToOriginalPos and moves the guide on. The fight click
 * starts TutorialClass3.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
/// <summary>
///第二个新手引导
/// </summary>
public class TutorialClass2_MainScene : TutorialClass
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="Manager"></param>
    public TutorialClass2_MainScene(TutorialManager Manager) : base(Manager)
    {
    }

    /// <summary>
    /// 下一步
    /// </summary>
    /// <param name="step"></param>
    public override void NextStep(int step)
    {
        switch (step)
        {
            case 0:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("WillMountainAttacked");
                GameUITool.SetActive(true, manager.FullScreenTranslucentBlack, manager.ArrowTipsPos);
                // The button is raised above the overlay and centred. Both the component and its
                // image raycast are then switched off, so it cannot be clicked while the first
                // dialogue shows.
                manager.SetGameobjectOnTop(GameUIController.Instance.chapter.ChapterEnterMapBtn.transform);
                GameUIController.Instance.chapter.ChapterEnterMapBtn.transform.localPosition = Vector3.zero;
                GameUIController.Instance.chapter.ChapterEnterMapBtn.enabled = false;
                GameUIController.Instance.chapter.ChapterEnterMapBtn.image.raycastTarget = false;
                // Clears earlier overlay listeners so that only the one added below reacts.
                manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick.RemoveAllListeners();
                DG.Tweening.DOTween.Sequence()
                    .AppendInterval(manager.TipShowDelay)
                    .AppendCallback(() =>
                    {
                        GameUITool.SetActive(true, manager.GuideTips.gameObject);
                        manager.GuideTips.PlayAnimation(true);
                        manager.AddContentsToDialogue(manager.dialogueContent[4], manager.dialogueContent[5]);

                        manager.ShowGuideDialogueContent();

                        manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // FullScreenClickResponse is a static gate on TutorialManager, and
                            // clicks while it is false do nothing. Clearing it here, together with
                            // removing the listeners, stops a second click from running this block
                            // again.
                            if (TutorialManager.FullScreenClickResponse)
                            {
                                TutorialManager.FullScreenClickResponse = false;
                                manager.FullScreenTranslucentBlack.GetComponent<Button>().onClick
                                    .RemoveAllListeners();
                                manager.ClearRedArrowChildren();
                                manager.PrintNextDialogueContent();
                                int time = 0;
                                // An int tween from 0 to 1 serves only as a ThumbDelay-long timer
                                // before the map button becomes clickable.
                                DOTween.To(() => time, x => time = x, 1, manager.ThumbDelay).OnComplete(() =>
                                {
                                    manager.animaThumbSpine.transform.GetChild(0).gameObject.SetActive(true);
                                    manager.animaThumbSpine.transform.position =
                                        GameUIController.Instance.chapter.ChapterEnterMapBtn.transform.position;
                                    // The map button becomes usable only here, after both the
                                    // overlay click and the delay.
                                    GameUIController.Instance.chapter.ChapterEnterMapBtn.enabled = true;
                                    GameUIController.Instance.chapter.ChapterEnterMapBtn
                                        .image.raycastTarget = true;
                                    UnityAction onMap = null; // this step's click only: the listener takes itself off
                                    onMap = () =>
                                        {
                                            GameUIController.Instance.chapter.ChapterEnterMapBtn.onClick.RemoveListener(onMap);
                                            // Undoes the SetGameobjectOnTop from the start of this
                                            // step before the guide moves on.
                                            manager.RevertToOriginalPos();
                                            manager.ChangeNextStep();
                                            GameUITool.SetActive(false,
                                                manager.animaThumbSpine.transform.GetChild(0).gameObject, manager.GuideTips.gameObject);
                                        };
                                    GameUIController.Instance.chapter.ChapterEnterMapBtn.onClick
                                        .AddListener(onMap);
                                });
                            }
                        });
                    }).AppendCallback(() =>
                    {
                        // This callback follows the previous one with no interval, so the arrow
                        // appears together with the tips.
                        manager.CreateRedArrow("ArrowChapter");
                    });
               break;
            case 1:
                FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("AssitClearEnemy");
                Sequence _Sequence = DG.Tweening.DOTween.Sequence();
                _Sequence
                    .AppendInterval(0.3f)
                    .AppendCallback(() =>
                    {
                        manager.SetGameobjectOnTop(manager.Chapter1Level1Button().transform);
                        manager.animaThumbSpine.transform.GetChild(0).gameObject.SetActive(true);
                        manager.animaThumbSpine.transform.position = manager.Chapter1Level1Button().transform.position;

                        // The level button's Button component is switched on here so the
                        // thumb-guided click can reach it.
                        manager.Chapter1Level1Button().GetComponent<Button>().enabled = true;
                        UnityAction onLevel = null; // the first click only, as the fight click below
                        onLevel = () =>
                        {
                            manager.Chapter1Level1Button().GetComponent<Button>().onClick.RemoveListener(onLevel);
                            manager.animaThumbSpine.transform.GetChild(0).gameObject.SetActive(false);
                            // The level button is put back before the fight button is lifted, so
                            // only one object is raised at a time.
                            manager.RevertToOriginalPos();
                            manager.GuideTips.gameObject.SetActive(false);
                            int interval = 0;
                            // Another 0.3 second int-tween timer, between the level click and the
                            // thumb moving to the fight button.
                            DOTween.To(() => interval, x => interval = x, 1, 0.3f).OnComplete(() =>
                            {
                                manager.animaThumbSpine.transform.GetChild(0).gameObject.SetActive(true);
                                manager.SetGameobjectOnTop(manager.fightBtn.transform);
                                manager.animaThumbSpine.transform.position = manager.fightBtn.transform.position;
                                UnityAction onFight = null;
                                onFight = () =>
                                {
                                    manager.fightBtn.GetComponent<Button>().onClick.RemoveListener(onFight);
                                    manager.RevertToOriginalPos();
                                    GameUITool.SetActive(false,
                                        manager.animaThumbSpine.transform.GetChild(0).gameObject,
                                        manager.FullScreenTranslucentBlack.gameObject);
                                    // The thumb and the overlay are hidden first, so
                                    // TutorialClass3 starts without them on screen.
                                    EnterNextTutorial(new TutorialClass3(manager),2);
                                };
                                manager.fightBtn.GetComponent<Button>().onClick.AddListener(onFight);
                            });
                        };
                        manager.Chapter1Level1Button().GetComponent<Button>().onClick.AddListener(onLevel);
                    });
                break;
        }
    }

    public override void Init()
    {
        base.Init();
        // Unlike TutorialClass1, step 0 is displayed at once, with no delay.
        manager.DisplayNextTutorial();
    }
}
