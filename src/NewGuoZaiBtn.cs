/*
 * Controls a skill button that is unlocked by level progress, banks up to three uses from energy
 * and toggles the game between normal and super mode. Start locks the button before the unlock
 * level, or otherwise syncs the stored energy and use count and shows the usable or grey state.
 * SetProgress converts energy into uses, keeps the remainder in the profile and pushes it to
 * HeroController; AddGZAmount caps the count at 3. OnPointerDown, when unlocked, shrinks the child
 * button animations and switches mode if a use is left and no shot is in flight.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;


public class NewGuoZaiBtn : MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler
{
    public static NewGuoZaiBtn Instance;
    public Font zhFont;
    public ParticleEffectPlayer fullEffect;
	public GameObject panel;
	public Text energyText;
	public Image energyBar;
	public SkeletonGraphic effect;
	public Image icon, iconFrame, fillMask;
	private Material greyMat;
    public AudioClip increase, full;
    private AudioSource source;
	private UserProfiles profiles;
	public Image lockIcon;
	public Sprite iconEnable,iconDisable,frameEnable,frameDisable;
	private bool isLock;
	public GameObject useLeft;
	void Awake()
	{
		Instance=this;

		// Includes inactive children, so every SkillBtnAnimation under the button shrinks on
		// press.
		btnAnimations=transform.GetComponentsInChildren<SkillBtnAnimation>(true);
	}
    SkillBtnAnimation[] btnAnimations;


	// Use this for initialization
	void Start () {

        profiles=GameContext.Instance.GetUserProfiles();
		// The icon's starting material is kept as the grey look; UseState sets the material to
		// null to show the default.
		greyMat=icon.material;
        source = GetComponent<AudioSource>();
        // Example: with UnlockMagicSkillLevel 3 the button stays locked until curLevelIndex
        // reaches 4; when locked, Start returns without syncing energy.
        if (profiles.curLevelIndex < GameContext.Instance.UnlockMagicSkillLevel+1)
		{
			Lock();
			return;
        }
		else{
			Unlock();
			ResetGZ(profiles.guoZaiAmount, profiles.gzEnergyleft, HeroController.instance.maxEnergy);
			if (CanUse())
			{
				UseState();
			}
			else
			{
				CannotUseState();
			}
		}		
       
    }

    public void CheckBlack()
    {
        if(CanUse())
        {
            UseState();
        }
        else
        {
            CannotUseState();
        }
    }
	
    void Lock()
	{
		useLeft.SetActive(false);
		isLock=true;
		lockIcon.enabled = true;
		icon.sprite=iconDisable;
		iconFrame.sprite=frameDisable;
		CannotUseState();
	}


	void Unlock()
	{
		useLeft.SetActive(true);
		isLock=false;
		lockIcon.enabled = false;
		icon.sprite=iconEnable;
		iconFrame.sprite=frameEnable;
	}
    // Update is called once per frame
    void Update () {

    }

    private void CannotUseState()
    {
        fillMask.fillAmount = 1f;
        icon.material = greyMat;
        effect.enabled = false;
    }
    public void UseState()
    {
        fillMask.fillAmount = 0f;
        icon.material = null;
        effect.enabled = true;
        Spine.TrackEntry track = effect.AnimationState.SetAnimation(0, "ready_birth", false);
        // The looping ready animation is queued to begin when ready_birth ends.
        effect.AnimationState.AddAnimation(0, "ready", true, track.animation.duration);
    }

    void GetOneMoreEffect()
    {
        fillMask.fillAmount = 0f;
        icon.material = null;
        effect.enabled = true;
        Spine.TrackEntry track = effect.AnimationState.SetAnimation(0, "ready_birth", false);
        effect.AnimationState.AddAnimation(0, "ready", true, track.animation.duration);
        fullEffect.PlayOnce();

    }
    public void SetProgress(int cur, int max)
    {
        // Fetched here too because this can run before Start has cached the profile.
        if(profiles==null)
        {
            profiles=GameContext.Instance.GetUserProfiles();
        }
        float amount = cur * 1.0f / max;
        energyBar.fillAmount = amount;
        // Whole multiples of max become uses and the remainder stays as energy: cur 250, max 100
        // adds 2 uses and leaves 50; the bar is set from 2.5 first, then ResetGZ redraws it.
        int toAdd = cur / max;
        int left = cur % max;
        if (toAdd > 0)
        {
            AddGZAmount(toAdd);
            GetOneMoreEffect();
            // prefull stops the full sound repeating on later fills until an increase sound has
            // played again.
            if (source != null && !prefull)
            {
                source.clip = full;
                source.Play();
                prefull = true;
            }

        }
        else
        {
            if (source != null && !source.isPlaying)
            {
                source.clip = increase;
                source.Play();
                prefull = false;
            }
        }
        profiles.gzEnergyleft = left;
        ResetGZ(profiles.guoZaiAmount, profiles.gzEnergyleft, max);
        if (!CanUse())
        {
            CannotUseState();
        }

    }
    private void ResetGZ(int useLeft, int cur, int max)
    {
        HeroController.instance.energy = cur;
        // At the 3-use cap the text shows a fixed label and a full bar instead of the energy
        // ratio.
        if (GameContext.Instance.GetUserProfiles().guoZaiAmount == 3)
        {
            energyText.text = "已满";
            energyBar.fillAmount = 1f;
        }
        else
        {
            energyText.text = cur + " / " + max;
            energyBar.fillAmount = cur * 1.0f / max;
        }
    }
    bool prefull;//prefull 变量存储上一个能量值是否满

    public void SetFullEnergy()
    {
        energyText.text = "已满";
        energyBar.fillAmount = 1f;
    }
    private bool CanUse()
    {
        return GameContext.Instance.GetUserProfiles().guoZaiAmount > 0;
    }

    private void AddGZAmount(int amount)
    {
        profiles.guoZaiAmount += amount;
        if (profiles.guoZaiAmount > 3)
        {
            profiles.guoZaiAmount = 3;
        }

        //低耦
        HeroController.instance.SetGZUseLeftText(profiles.guoZaiAmount);
    }

    public void ReadyState()
    {
        icon.material = null;
        effect.enabled = true;
        effect.AnimationState.SetAnimation(0, "ready_birth", false);
    }
    void ActiveState()
    {
        effect.enabled = true;
        icon.material = null;
        effect.AnimationState.SetAnimation(0, "ready", true);
    }

    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if(isLock)return;
        foreach (var item in btnAnimations)
        {
            item.Shrink();
        }
        // Out of uses or mid-shot, the press only plays the not-ready sound and changes no mode.
        if (GameContext.Instance.GetUserProfiles().guoZaiAmount <= 0)
        {
            Debug.Log("过载的使用次数已经耗尽");
			SoundManager.instance.PlayClickNotReady();
            return;
        }

        if (BulletsManager.instance.IsShooting)
        {
			SoundManager.instance.PlayClickNotReady();
            return;
        }

        // Pressing during super mode returns to normal mode with a one-shot ready_birth; otherwise
        // it enters super mode with the looping ready animation.
        if (TestGameManager.instance.CurMode is SuperMode)
        {
			ReadyState();
			SoundManager.instance.PlayClickReady();
			TestGameManager.instance.switchToNormalMode();
        }
        else
        {
            ActiveState();
			SoundManager.instance.PlayClickReady();
			TestGameManager.instance.switchToSuperMode();
        }
    }
}
