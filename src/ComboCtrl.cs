/*
 * Drives the combo HUD from a running hit count. ComboChange turns the count into a level and a
 * bar fill using GameContext thresholds, pops in the level text with a sound when a new level is
 * reached, colours the hit number by level and picks a hit animation by count. Hide clears the bar
 * and texts and hides the hit display; Show only re-activates the display.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Spine.Unity;
public class ComboCtrl : MonoBehaviour
{
    public Image comboBarFill;
    public Text comboLevelText;
    public GameObject hitsDisplayGameObject;
    public SkeletonGraphic hitEffect;
    public Text hitNum;
    private AudioSource source;
    public AudioClip[] ComboLevelAudio;
    /// <summary>
    /// Only the first entry is read; Start copies it into lan as the format for the level text.
    /// </summary>
    private readonly string[] LevelLan = {"LEVEL {0}","","","","","","",""};
    private string lan;
    private int curLevel;
    public Color[] textColors;
    // Use this for initialization
    void Start()
    {
        Hide();
        lan = LevelLan[0];
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Hide()
    {
        comboBarFill.fillAmount = 0;
        comboLevelText.text = string.Empty;
        hitNum.text = string.Empty;
        hitsDisplayGameObject.SetActive(false);
    }

    public void Show()
    {
        hitsDisplayGameObject.SetActive(true);
    }

    public void ComboChange(int combo)
    {
        
        int curLevel = 0;
        int curBarNum = 0;
        float curBarAmount = 0;
        int bonusStartCombo = GameContext.Instance.bonusStartCombo;
        int bonusLevelUpCombo = GameContext.Instance.bonusLevelUpCombo;
        // Below the start threshold the bar counts toward level 1; from there on, each
        // bonusLevelUpCombo hits add a level. Example: start 10, step 5, combo 17 gives level 1 +
        // 7/5 = 2, bar count 7 % 5 = 2, fill 0.4.
        if (combo < bonusStartCombo)
        {
            curLevel = 0;
            curBarNum = combo;
            curBarAmount = curBarNum * 1.0f / bonusStartCombo;
        }
        else
        {
            curLevel = 1 + ((combo-bonusStartCombo) / bonusLevelUpCombo);
            curBarNum = (combo-bonusStartCombo) % bonusLevelUpCombo;
            curBarAmount = curBarNum * 1.0f / bonusLevelUpCombo;
        }
        comboBarFill.fillAmount = curBarAmount;
        comboLevelText.text = string.Format(lan, curLevel);
        this.curLevel = curLevel;
        // A zero bar count at level 1 or more means this hit just reached a level boundary, so the
        // pop and sound happen once per level.
        if (curLevel >= 1 && curBarNum == 0)
        {
            comboLevelText.enabled = true;
            comboLevelText.transform.localScale = Vector3.zero;
            comboLevelText.transform.DOScale(Vector3.one, 0.1f);
            // Levels beyond the clip count reuse the last clip.
            int curComboIndex = (curLevel - 1 < ComboLevelAudio.Length) ? curLevel - 1 : ComboLevelAudio.Length - 1;
            SoundManager.instance.PlayAt(Vector3.zero, ComboLevelAudio[curComboIndex], false);
        }
        else if (curLevel < 1)
        {
            comboLevelText.enabled = false;
        }

        hitNum.text = string.Empty + combo;

        int textColorIndex = curLevel % textColors.Length;
        hitNum.color = textColors[textColorIndex];


        if (combo >= 60)
        {
            hitEffect.AnimationState.SetAnimation(0, "level3", false);
        }
        else if (combo >= 40)
        {
            hitEffect.AnimationState.SetAnimation(0, "level2", false);
        }
        else
        {
            hitEffect.AnimationState.SetAnimation(0, "level1", false);
        }

    }
}
