/*
 * Runs the in-battle skill button. Start locks it until the profile's level passes the spell
 * unlock level. Otherwise Start shows a ready or greyed look based on the stored skill amount. A
 * press toggles the game manager between skill mode and normal mode, and is refused while bullets
 * are shooting or no skill uses remain. The greyed look reuses the icon material captured in
 * Awake; the other states set the material to null.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SkillButtonPointerDownTrigger : MonoBehaviour, IPointerDownHandler
{
    /// <summary>
    /// Assigned in Awake, so the last button to wake is the one other code reaches.
    /// </summary>
    public static SkillButtonPointerDownTrigger Instance;
    public GameObject panel;
    public ParticleEffectPlayer fullEffect;
    public int curMp;
    public SkeletonGraphic effect;
    private bool isLock;
    public int skillIndex = 1;
    public Image icon;
    public Image iconFrame;
    public Image fillMask;
    private Material greyMat;
    private AudioSource source;

    public AudioClip gainMp, full, activeBtn;
    private UserProfiles profiles;
    public Image lockIcon;
    public Sprite iconEnable, iconDisable, frameEnable, frameDisable;
    public GameObject useLeft;
    SkillBtnAnimation[] btnAnimations;

    public void PlayGainMPSound()
    {
        source.clip = gainMp;
        source.Play();
    }

    public void PlayFullSound()
    {
        source.clip = full;
        source.Play();
    }

    public void PlayActiveSound()
    {
        source.clip = activeBtn;
        source.Play();
    }

    private void Awake()
    {
        Instance = this;
        // The icon's starting material is kept as the grey look; setting the material to null
        // later restores the default UI material.
        greyMat = icon.material;
        source = GetComponent<AudioSource>();
        btnAnimations = transform.GetComponentsInChildren<SkillBtnAnimation>(true);
    }

    private void Start()
    {
        profiles = GameContext.Instance.GetUserProfiles();
        // Locked while curLevelIndex < UnlockSpellLevel + 1. For example, with an unlock level of
        // 3, levels 0 to 3 are locked and level 4 unlocks.
        if (profiles.curLevelIndex < GameContext.Instance.UnlockSpellLevel + 1)
        {
            Lock();
        }
        else
        {
            Unlock();
            if (CanUse())
            {
                ReadyState();
            }
            else
            {
                CanNotUseState();
            }
        }
    }

    private void Update()
    {
    }

    private void Lock()
    {
        isLock = true;
        lockIcon.enabled = true;
        useLeft.SetActive(false);
        icon.sprite = iconDisable;
        iconFrame.sprite = frameDisable;
        // A locked button is also shown greyed, with its mask full and its effect off.
        CanNotUseState();
    }

    private void Unlock()
    {
        isLock = false;
        lockIcon.enabled = false;
        useLeft.SetActive(true);

        icon.sprite = iconEnable;
        iconFrame.sprite = frameEnable;
    }

    private void NormalState()
    {
        effect.enabled = false;
        icon.material = greyMat;
        // A fillAmount of 1 covers the icon fully, and 0 leaves it uncovered.
        fillMask.fillAmount = 1;
    }

    public void ReadyState()
    {
        icon.material = null;
        effect.enabled = true;
        // "ready_birth" plays once, then "ready" is queued to loop, with a delay equal to the
        // birth clip's duration so it starts when the birth clip ends.
        TrackEntry t = effect.AnimationState.SetAnimation(0, "ready_birth", false);
        effect.AnimationState.AddAnimation(0, "ready", true, t.animation.duration);
        fillMask.fillAmount = 0;
    }

    public void GetOneMore()
    {
        icon.material = null;
        effect.enabled = true;
        TrackEntry t = effect.AnimationState.SetAnimation(0, "ready_birth", false);
        effect.AnimationState.AddAnimation(0, "ready", true, t.animation.duration);
        fillMask.fillAmount = 0;
        // Same as ReadyState, plus a single play of the full-energy particle effect.
        fullEffect.PlayOnce();
    }

    private bool CanUse()
    {
        return GameContext.Instance.GetUserProfiles().skillAmount > 0;
    }

    public void CanUseState()
    {
        fillMask.fillAmount = 0;

        icon.material = null;

        effect.enabled = true;
        TrackEntry t = effect.AnimationState.SetAnimation(0, "ready_birth", false);
        effect.AnimationState.AddAnimation(0, "ready", true, t.animation.duration);
    }

    public void CanNotUseState()
    {
        fillMask.fillAmount = 1;
        icon.material = greyMat;
        effect.enabled = false;
    }

    private void ActiveState()
    {
        effect.enabled = false;
        icon.material = null;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        OnClick();
    }

    public void OnClick()
    {
        // Locked buttons ignore input entirely. Past this point every child button animation
        // shrinks, even when the press is then refused.
        if (isLock)
        {
            return;
        }
        foreach (var btn in btnAnimations)
        {
            btn.Shrink();
        }
        if (BulletsManager.instance.IsShooting)
        {
            SoundManager.instance.PlayClickNotReady();
            return;
        }
        if (GameContext.Instance.GetUserProfiles().skillAmount <= 0)
        {
            SoundManager.instance.PlayClickNotReady();
            return;
        }

        // Toggle: in skill mode, the press restores the ready look and returns to normal mode;
        // otherwise it shows the active look and enters skill mode with skillIndex.
        if (TestGameManager.instance.CurMode is SkillMode)
        {
            ReadyState();
            SoundManager.instance.PlayClickReady();
            TestGameManager.instance.switchToNormalMode();
        }
        else
        {
            ActiveState();
            SoundManager.instance.PlayClickReady();
            TestGameManager.instance.switchToSkillMode(skillIndex);
        }
    }

    internal void UpdateState()
    {
        // The look changes only when no uses remain; a positive amount leaves the current look as
        // it is.
        if (GameContext.Instance.GetUserProfiles().skillAmount > 0)
        {
        }
        else
        {
            NormalState();
        }
    }

    public void CheckBlack()
    {
        // Re-applies the usable or greyed look from the current skill amount.
        if (CanUse())
        {
            CanUseState();
        }
        else
        {
            CanNotUseState();
        }
    }
}
