/*
 * Gives a button feedback for clicks that cannot proceed: a shake, plus a sound or a popup tip.
 * With a LevelBtnCtr beside it, the shake listener is attached only while that level is not
 * passed. Without one, every click shakes and shows the tip chosen by upLevelBtnType. Init swaps
 * the listener and runs from Start and from each later OnEnable, so the behaviour follows the
 * level's current state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

[RequireComponent(typeof(Button))]
public class ClickShake : MonoBehaviour {

    public Vector3 shakePosition = new Vector3(5f,5f,0f);
    public float duration = 0.3f;
    Button button;

    DOTweenAnimation m_animation;

    LevelBtnCtr levelBtn;

    public enum LevelUpButtonType
    {
        three,
        four
    }

    public LevelUpButtonType upLevelBtnType;

    bool hasAddListener = false;

    private void Awake()
    {
        GetReference();
    }
    void GetReference()
    {
        m_animation = GetComponent<DOTweenAnimation>();
         button = GetComponent<Button>();
        levelBtn =  GetComponent<LevelBtnCtr>();
    }

    void Start()
    {
        Init();
        // Set only after the first Init, so the first OnEnable, which Unity runs before Start,
        // leaves setup to Start; later enables re-run it.
        hasAddListener = true;
    }
    UnityAction shake; // the listener added last; Init replaces it, so one click shakes once
    void Init()
    {
        // Removing the previous delegate first keeps at most one shake listener; once the level is
        // passed, none is added again and clicks stop shaking.
        button.onClick.RemoveListener(shake);
        if (levelBtn != null)
        {
            if (!levelBtn.IsPass)
            {
                button.onClick.AddListener(shake =
                    delegate
                    {
                        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK_INVALID);
                        // Shakes for duration seconds with strength 10, vibrato 50, randomness 0
                        // and no snapping; rewinding on completion returns the button to its start
                        // position.
                        transform.DOShakePosition(this.duration, 10, 50, 0, false)
                        .OnComplete(() => 
                        {
                            transform.DORewind(true);
                        });
                    });
            }
        }
        else
        {
            button.onClick.AddListener(shake =
                    delegate
                    {
                        transform.DOShakePosition(this.duration, 10, 50, 0, false)
                        .OnComplete(() => { transform.DORewind(true); });
                        // Both language branches pop the same tips: 3 for three, 2 for four.
                        if (LanguageIDRecord.LanguageID == 0)
                        {
                            switch (upLevelBtnType)
                            {
                                case LevelUpButtonType.three:
                                    GamePopOutTips.Instance.CreateTip(3);
                                    break;
                                case LevelUpButtonType.four:
                                    GamePopOutTips.Instance.CreateTip(2);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            switch (upLevelBtnType)
                            {
                                case LevelUpButtonType.three:
                                    GamePopOutTips.Instance.CreateTip(3);
                                    break;
                                case LevelUpButtonType.four:
                                    GamePopOutTips.Instance.CreateTip(2);
                                    break;
                                default:
                                    break;
                            }
                        }
                        
                    });
        }
    }

    void OnEnable()
    {
        if (hasAddListener)
        {
            // References are fetched again before re-initialising.
            GetReference();
            Init();
        }
    }

    public void Rewind()
    {
        m_animation.DORewind();
    }
}
