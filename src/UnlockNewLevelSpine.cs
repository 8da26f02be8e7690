/*
 * Plays the Spine unlock effect for one level only once ever, tracked by the PlayerPrefs key
 * "ShowedUnlockEffect" plus the level index read in Start. Update polls that key. If it is already
 * 1, the looping animation starts. If ShowUnlock has been called while the key is still 0, the
 * unlock animation is scheduled half a second later.
 */
using UnityEngine;
using Spine.Unity;

/// <summary>
/// 解锁新角色特效
/// </summary>
public class UnlockNewLevelSpine : MonoBehaviour
{
    [SpineAnimation(dataField: "_spineAnimation")]
    public string locked; //未解锁动画,暂未使用
    [SpineAnimation(dataField: "_spineAnimation")]
    public string unlock;//解锁动画
    [SpineAnimation(dataField: "_spineAnimation")]
    public string playing;//解锁完成后循环播放动画

    private SkeletonGraphic m_SkeletonGraphic;
    private int level;
    private bool isShowUnlock = false;
    private bool hasPlayedAnimation = false;
    /// <summary>
    /// Guards the Invoke so the delayed call is scheduled only once, even though Update keeps
    /// seeing the key at 0 during the half-second wait.
    /// </summary>
    private bool hasInvoked = false;

    void Awake()
    {
        m_SkeletonGraphic = GetComponent<SkeletonGraphic>();
    }

    // Start is called before the first frame update
    void Start()
    {
        level = GameContext.Instance.GetUserProfiles().curLevelIndex;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("ShowedUnlockEffect" + level) == 1 && !hasPlayedAnimation)
        {
            m_SkeletonGraphic.AnimationState.SetAnimation(0, playing, true);
            hasPlayedAnimation = true;
        }

        if (isShowUnlock && PlayerPrefs.GetInt("ShowedUnlockEffect" + level) == 0 && !hasInvoked)
        {
            hasInvoked = true;
            Invoke("PlayUnlockAnimation", 0.5f);
        }

    }

    void PlayUnlockAnimation()
    {
        m_SkeletonGraphic.AnimationState.SetAnimation(0, unlock, false);
        // The looping animation is queued behind the one-shot unlock, and the key is set to 1 so
        // the effect is not replayed.
        m_SkeletonGraphic.AnimationState.AddAnimation(0, playing, true, 0);
        PlayerPrefs.SetInt("ShowedUnlockEffect" + level, 1);
        hasPlayedAnimation = true;
    }

    internal void ShowUnlock()
    {
        isShowUnlock = true;
    }
}
