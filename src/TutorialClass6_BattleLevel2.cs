/*
 * A main-menu tutorial stage that walks the player from the menu into a battle. Step 0 shows
 * dialogue entry 13 under tto's black mask and points tto's thumb at the bottom panel's
 * level-choice button. After manager.BattleBtn() is clicked, the thumb moves to the chapter map
 * button, and clicking that calls manager.ChangeNextStep. Step 1 guides the player to the level
 * button and then the fight button, then closes the canvas and hands over to
 * UnlockNewSkillTutorial_MainScene. Each pointed-at button is lifted with SetGameobjectOnTop and
 * paired with a RevertToOriginalPos call before the next one is lifted.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 第二章的介绍与玩家能力的教学
/// 1.突出主界面:玩家选择关卡：进入战斗
/// 2.突出战斗界面:对话引导玩家成功通关
/// </summary>
class TutorialClass6_BattleLevel2 : TutorialClass
{
    public TutorialClass6_BattleLevel2(TutorialManager tutorialManager) : base(tutorialManager)
    {
    }
    //初始化
    public override void Init()
    {
        base.Init();

        manager.DisplayNextTutorial();
    }
    public override void NextStep(int step)
    {
        // Only steps 0 and 1 act; any other step does nothing.
        switch (step)
        {
            case 0:
                //打点，界面进入关卡1
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent(
                    "HighLightBattlePage");

                // This stage points with tto's thumb, and the manager's window mask is turned off.
                GameUITool.SetActive(true, tto.FullScreenBlackMask,
                    tto.GameTipsParent, tto.ThumbParent);
                manager.windowMaskPos.SetActive(false);

                manager.AddContentsToDialogue(manager.dialogueContent[13]);
                manager.ShowGuideDialogueContent();

                Sequence callBack = DOTween.Sequence();
                // The button hooks are attached only after tipsStayTime, so clicks made before
                // then do not advance the tutorial.
                callBack.AppendInterval(manager.tipsStayTime).AppendCallback(() =>
                {
                    Button battleBtn = GameUIController.Instance.bottomPanel.chooseLevel.button;
                    tto.ThumbParent.transform.position = battleBtn.transform.position;
                    tto.Thumb.SetActive(true);
                    manager.SetGameobjectOnTop(battleBtn.transform);
                    // Unlike the handlers below, this listener does not remove itself.
                    battleBtn.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        tto.GameTipsParent.SetActive(false);
                    });

                    UnityAction onBattle = null; // each of this tutorial's clicks counts once: its listener takes itself off
                    onBattle = () =>
                    {
                        manager.BattleBtn().GetComponent<Button>().onClick.RemoveListener(onBattle);
                        FenreVik.AreAnalyticsUnityClient.AresDesignEvent(
                                "HighLightChapter1");

                        manager.RevertToOriginalPos();
                        //高亮1-1按钮
                        Button chapterEnterMapBtn = GameUIController.Instance.chapter.ChapterEnterMapBtn;
                        manager.SetGameobjectOnTop(chapterEnterMapBtn.transform);
                        tto.ThumbParent.transform.position = chapterEnterMapBtn.transform.position;
                        //点击1-2后状态归零
                        UnityAction onMap = null;
                        onMap = delegate
                        {
                            chapterEnterMapBtn.GetComponent<Button>().onClick.RemoveListener(onMap);
                            manager.RevertToOriginalPos();
                            //开启为下一个教程准备
                            tto.Thumb.SetActive(false);
                            manager.ChangeNextStep();
                        };
                        // The map button's handler is attached only when the battle button is
                        // clicked, so step 0 advances only after both clicks, in that order.
                        chapterEnterMapBtn.GetComponent<Button>().onClick.AddListener(onMap);
                    };
                    manager.BattleBtn().GetComponent<Button>().onClick.AddListener(onBattle);
                });

                break;
            case 1:
                //打点，界面进入关卡1
                FenreVik.AreAnalyticsUnityClient.AresDesignEvent(
                    "HighLightLevel1Btn");

                callBack = DOTween.Sequence();
                callBack.AppendInterval(0.3f).AppendCallback(() =>
                {
                    //播放动画，要延迟
                    manager.SetGameobjectOnTop(manager.Chapter1Level2Button().transform);
                    tto.Thumb.SetActive(true);
                    tto.ThumbParent.transform.position = manager.Chapter1Level2Button().transform.position;
                    // Enables the level button's Button component before hooking it, so it can be
                    // clicked even if it was disabled.
                    manager.Chapter1Level2Button().GetComponent<Button>().enabled = true;
                    UnityAction onLevel = null;
                    onLevel = delegate
                    {
                        manager.Chapter1Level2Button().GetComponent<Button>().onClick.RemoveListener(onLevel);
                        tto.Thumb.SetActive(false);
                        //高亮飞行面板战斗按钮
                        manager.RevertToOriginalPos();
                        //手指暂时消失、在改变位置之前应用一个间隔时间
                        int interval = 0;
                        // Tweens a throwaway int from 0 to 1 over 0.3 s only as a timer;
                        // OnComplete then shows the thumb on the fight button.
                        DOTween.To(() => interval, x => interval = x, 1, 0.3f).OnComplete(() =>
                        {
                            tto.Thumb.SetActive(true);
                            manager.SetGameobjectOnTop(manager.fightBtn.transform);
                            tto.ThumbParent.transform.position = manager.fightBtn.transform.position;
                            UnityAction onFight = null;
                            onFight = delegate
                            {
                                manager.fightBtn.GetComponent<Button>().onClick.RemoveListener(onFight);
                                manager.RevertToOriginalPos();
                                GameUITool.SetActive(false, tto.Thumb);
                                CloseTutorialCanvas();
                                // Hands over to UnlockNewSkillTutorial_MainScene, passing 6.
                                EnterNextTutorial(new UnlockNewSkillTutorial_MainScene(manager), 6);
                            };
                            manager.fightBtn.GetComponent<Button>().onClick.AddListener(onFight);
                        });
                    };
                    manager.Chapter1Level2Button().GetComponent<Button>().onClick.AddListener(onLevel);
                });

                break;
            default:
                break;

        }
    }
}
