/*
 * Shows a level map icon as one of three looping Spine animations: locked, active or completed.
 * Start finds the panel under an object named "Canvas", caches the Spine state and applies the
 * inspector's curState. A click on an active or completed level records its ID as the current
 * level and opens the skill select panel.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using Talvetia.UI;

public class SpineLevelIcon : MonoBehaviour
{
    public int levelID;

    public GameObject skillSelectPanel;

    [Spine.Unity.SpineAnimation("", "", true, false)]
    public string lockedAnimName;

    [Spine.Unity.SpineAnimation("", "", true, false)]
    public string activedAnimName;

    [Spine.Unity.SpineAnimation("", "", true, false)]
    public string completedAnimName;

    public enum LevelState
    {
        locked,
        actived,
        completed
    }

    public LevelState curState;
    public SkeletonGraphic skeletonAnimation;
    public Spine.AnimationState spineAnimationState;
    public Skeleton skelton;

    // Start is called before the first frame update
    private void Start()
    {
        skillSelectPanel = GameObject.Find("Canvas").transform.Find("selectSkillPanel").gameObject;
        skeletonAnimation = GetComponent<SkeletonGraphic>();
        spineAnimationState = skeletonAnimation.AnimationState;
        skelton = skeletonAnimation.Skeleton;
        // setState relies on the animation state cached just above, so calling it before Start
        // runs fails.
        setState(curState);
    }

    public void setState(LevelState state)
    {
        curState = state;
        switch (curState)
        {
            case LevelState.locked:
                // Each state's animation replaces track 0 and loops.
                spineAnimationState.SetAnimation(0, lockedAnimName, true);
                break;
            case LevelState.actived:
                spineAnimationState.SetAnimation(0, activedAnimName, true);
                break;
            case LevelState.completed:
                spineAnimationState.SetAnimation(0, completedAnimName, true);
                break;
            default:
                break;
        }
    }

    public void OnClick()
    {
        // Clicks on locked levels do nothing.
        if (curState == LevelState.actived || curState == LevelState.completed)
        {
            // SelectSkillPanel.InitPanel reads this index for its star results.
            GameContext.Instance.GetUserProfiles().curGameLevelIndex = levelID;
            skillSelectPanel.SetActive(true);
        }
    }
}
