/*
 * Drives one active-skill button, Overload or Spell as set by m_SkillType, against the player's
 * current level. On Start it sets the locked or unlocked frame and icon sprites. It shows a red
 * dot for a newly unlocked skill and records in PlayerPrefs that the dot has been shown. Clicking
 * an unlocked skill opens the description window and pushes its close onto EscapeKeyCtr. Clicking
 * a locked one plays the child DOTweenAnimation, a lock sound and the matching locked tip.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class PlayerPositiveSkillCtr : MonoBehaviour
{
    public enum SkillType
    {
        Overload = 0
        ,Spell = 1
    }
    /// <summary>
    /// Selects the level threshold, PlayerPrefs key and tip used by IsLock, UnlockThisNewSkill and
    /// the click handler.
    /// </summary>
    public SkillType m_SkillType;
    public Image frame;
    public Image item;
    public Button skillButton;
    /// <summary>
    /// In both arrays, index 0 is the locked sprite and index 1 the unlocked one, so each needs at
    /// least two entries.
    /// </summary>
    public Sprite[] frames;
    public Sprite[] items;
    public GameObject upGradeSkillWindow;
    public GameObject lockImage;    
    public GameObject redPoint;
    public Text desc;
    [Header("关闭窗口动画曲线")] public AnimationCurve animationCloseCurve;
    [Header("关闭窗口动画时长")] public float closeDuration = 0.3f;
    void Start()
    {
        InitFrameAndItem();
        skillButton.onClick.AddListener(() =>
        {
            AudioManager.Instance.Play((int)GameEnums.SoundTable.ButtonsClickVoice);
            if (!IsLock)
            {
                SetActiveSkillDescWindow(true);
                // The pushed escape action hides the window; CloseSkillDescWindow pops the same
                // stack when the window is closed by its button.
                MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(
                    new UnityAction(() => { SetActiveSkillDescWindow(false); }));
            }
            else
            {
                GetComponentInChildren<DOTweenAnimation>().DOPlay();

                AudioManager.Instance.Play((int)GameEnums.SoundTable.LockVoice);

                switch (m_SkillType)
                {
                    case SkillType.Overload:
                        GamePopOutTips.Instance.CreateTip((int)GamePopOutTips.PopOutTipType.OverloadSkillLocked);
                        break;
                    case SkillType.Spell:
                        GamePopOutTips.Instance.CreateTip((int)GamePopOutTips.PopOutTipType.SpellsSkillLocked);
                        break;
                    default:
                        break;
                }
            }
        });

    }

    private void Update()
    {

    }

    #region Getter/Setter
    /// <summary>
    /// A skill stays locked until curLevelIndex is strictly greater than its unlock level; if
    /// UnlockSpellLevel is 10, level 10 is locked and level 11 is unlocked.
    /// </summary>
    public bool IsLock
    {
        get
        {
            switch (m_SkillType)
            {
                case SkillType.Overload:
                    return GameContext.Instance.GetUserProfiles().curLevelIndex > GameContext.Instance.UnlockMagicSkillLevel ? false : true;
                case SkillType.Spell:
                    return GameContext.Instance.GetUserProfiles().curLevelIndex > GameContext.Instance.UnlockSpellLevel ? false : true;
                default:
                    return false;
            }
        }
    }
    /// <summary>
    /// True only when the level passes a fixed threshold (above 3 for Overload, above 10 for Spell)
    /// and the matching PlayerPrefs flag is still 0. An unset key reads as 0, and these thresholds
    /// are separate from the ones IsLock uses.
    /// </summary>
    public bool UnlockThisNewSkill
    {
        get
        {
            switch (m_SkillType)
            {
                case SkillType.Overload:
                    if (GameContext.Instance.GetUserProfiles().curLevelIndex > 3 && PlayerPrefs.GetInt("RedPointOverloadHasShowed") == 0)
                    { return true; }
                    else { return false; }
                case SkillType.Spell:
                    if (GameContext.Instance.GetUserProfiles().curLevelIndex > 10 && PlayerPrefs.GetInt("RedPointSpellHasShowed") == 0)
                    { return true; }
                    else { return false; }
                default:
                    return false;
            }
        }
    } 
    #endregion

    void InitFrameAndItem()
    {
        SetButtonState(IsLock);
        SetFrameAndItemAppearance(UnlockThisNewSkill);
    }
    public void RefreshCanUpgradeRedDot()
    {
        SetFrameAndItemAppearance(UnlockThisNewSkill);
    }
    void SetButtonState(bool isLock)
    {
        frame.sprite = isLock ? frames[0] : frames[1];
        item.sprite = isLock ? items[0] : items[1];

        lockImage.SetActive(isLock);
        //Desc Appearance
        desc.gameObject.SetActive(isLock);
    }
    /// <summary>
    /// Showing the dot also sets the flag to 1, so the dot appears on one call only; the next
    /// RefreshCanUpgradeRedDot hides it again.
    /// </summary>
    void SetFrameAndItemAppearance(bool unlocknewskill)
    {
        redPoint.SetActive(unlocknewskill);
        if (unlocknewskill)
        {
            switch (m_SkillType)
            {
                case SkillType.Overload:
                    PlayerPrefs.SetInt("RedPointOverloadHasShowed", 1);
                    break;
                case SkillType.Spell:
                    PlayerPrefs.SetInt("RedPointSpellHasShowed", 1);
                    break;
                default:
                    break;
            }
        }

    }
    /// <summary>
    /// Resets the inner panel's scale to 1 first, because CloseSkillDescWindow shrinks it to 0,
    /// which would leave it invisible on reopen.
    /// </summary>
    public void SetActiveSkillDescWindow(bool active)
    {
        upGradeSkillWindow.transform.GetChild(0).localScale = Vector3.one;
        upGradeSkillWindow.SetActive(active);
    }
    /// <summary>
    /// Shrinks child 0 to zero over closeDuration using the Inspector curve and deactivates the
    /// window when the tween completes. It pops the escape stack right away rather than after the
    /// animation.
    /// </summary>
    public void CloseSkillDescWindow()
    {
        AudioManager.Instance.Play((int)GameEnums.SoundTable.ButtonsClickVoice);

        Transform window = upGradeSkillWindow.transform.GetChild(0).transform;
        window.DOScale(0, closeDuration)
            .SetEase(animationCloseCurve)
            .OnComplete(() => { upGradeSkillWindow.SetActive(false); });
        MCSingleton.Singleton<EscapeKeyCtr>.Instance.PopOut();
    }
}
