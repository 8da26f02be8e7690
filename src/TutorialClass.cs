/*
 * Base tutorial stage that runs one chapter of the guided tutorial through the shared
 * TutorialManager. Init copies the manager's guide objects into tto, hides them and turns on click
 * blocking for the full-screen mask. The manager then passes step numbers to NextStep, and
 * Change2NextStep clears leftover visuals and asks the manager to advance. EnterNextTutorial
 * stores the new stage number before handing the next stage object to the manager.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TutorialClass
{
    protected TutorialManager manager;
    protected Button FullScreenButton;

    public TutorialObject tto;

    public TutorialClass(TutorialManager tutorialManager)
    {
        manager = tutorialManager;
        // The button sits on the manager's translucent full-screen mask, so every stage shares
        // this one click target.
        FullScreenButton = manager.FullScreenTranslucentBlack.GetComponent<Button>();
    }


    public virtual void NextStep(int step)
    {

        // Removing every listener means a step starts with no click handler left over from an
        // earlier step.
        FullScreenButton.onClick.RemoveAllListeners();

    }

    public virtual void Init()
    {
        tto.BounceTrack = manager.BounceTrack;
        tto.FullScreenBlackMask = manager.FullScreenTranslucentBlack;
        tto.GameTipsParent = manager.GuideTips.gameObject;
        tto.ShootTrack = manager.shootTrackTutorial;
        tto.SlidingFinger = manager.FingerSliding;
        tto.Thumb = manager.animaThumbSpine.transform.GetChild(0).gameObject;
        tto.ThumbParent = manager.animaThumbSpine.gameObject;
        tto.SpellAnimation = manager.GetComponentInChildren<SpellAnimation>(true).gameObject;

        InActiveAllTutorialObjects();

        // The mask image will catch clicks once it is shown again, even though
        // InActiveAllTutorialObjects has just deactivated it.
        FullScreenButton.image.raycastTarget = true;
        if (TestGameManager.instance != null)
            TestGameManager.instance.SetInteractable(false);
    }



    protected void InActiveAllTutorialObjects()
    {
        GameUITool.SetActive(false,
                manager.BounceTrack,
                manager.shootTrackTutorial,
                manager.FingerSliding,
                manager.windowMaskPos,
                manager.GuideTips.gameObject,
                manager.GoUpgrade.gameObject,
                manager.FullScreenTranslucentBlack,
                manager.DefeatOthers,
                manager.animaThumbSpine.transform.GetChild(0).gameObject);

        manager.GetComponentInChildren<SpellAnimation>(true).SetActive(false);
    }


   protected void Change2NextStep()
    {
        // Old arrows and window cut-outs are destroyed before the manager increments its shared
        // step counter and calls NextStep on the current stage.
        manager.ClearRedArrowChildren();
        manager.ClearWindowPosChild();
        manager.ChangeNextStep();
    }

    /// <summary>
    /// 改变教程类以进入到下一教程
    /// </summary>
    /// <param name="tutorialClass">新的子类</param>
    /// <param name="classStep">PlayerPrefs 开始值</param>
    public void EnterNextTutorial(TutorialClass tutorialClass,int classStep)
    {
        // This is written before SetTutorialClass because the manager builds the tips prefab path
        // from the stored value. For example, classStep 4 loads the Class5 prefabs.
        PlayerPrefs.SetInt("Tutorial", classStep);
        manager.SetTutorialClass(tutorialClass);

    }

    /// <summary>
    /// 展示一些游戏物体
    /// </summary>
    /// <param name="objs">希望展示的游戏物体</param>
    public void Show(params GameObject[] objs)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].SetActive(true);
        }
    }

    public void  CloseTutorialCanvas()
    {
        GameUITool.SetActive(false, manager.ChildrenObjects[0], manager.ChildrenObjects[1]);
    }

    public void OpenTutorialCanvas()
    {
        GameUITool.SetActive(true, manager.ChildrenObjects[0], manager.ChildrenObjects[1]);
    }






    public struct TutorialObject
    {
        public GameObject BounceTrack;
        public GameObject ShootTrack;
        public GameObject SlidingFinger;
        public GameObject Thumb;
        public GameObject ThumbParent;
        public GameObject FullScreenBlackMask;
        public GameObject GameTipsParent;
        public GameObject SpellAnimation;
    }
}
