/*
 * Shows a popup for one battle reward, then flies its icon to a summary slot. Each Set...Reward
 * call picks the icon by index and writes the value; the first four also write a localized
 * caption, and the critical, orb and damage setters add to running totals. Show plays a sound and
 * a scale sequence whose end launches the flying copy of the current icon, hides the popup and
 * invokes applyUpgrade. The flight's end writes the matching total into its summary text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ComboRewardCtrl : MonoBehaviour
{
	//big and small is text1 and text2
    public Text bigText, smallText;
    public Font[] en_zh_Fonts;
    public Image[] allIcons;
    /// <summary>
    /// Rows are indexed by LanguageIDRecord.LanguageID and columns by reward tip ID 0 to 3, so the
    /// language ID must be below 8.
    /// </summary>
    private readonly string[][] battleRewardTips={new string[]{"LIFE","Critical","Magic Orb","DMG"},
    new string[]{"生命值","重击","法球","伤害"},
    new string[]{"生命值","重擊","法球","傷害"},
    new string[]{"Valeur de la vie","frapper","sphère","Hurt"},
    new string[]{"Wert des Lebens","Bums","Kugel","Hurt"},
    new string[]{"Valor de la vida","ruido sordo","esfera","Hurt"},
    new string[]{"Valor da vida","baque","esfera","ferido"},
    new string[]{"hayatın Değeri","yumruk","küre","Hurt"},
    };
    /// <summary>
    /// One clone per entry of allIcons, in the same order, so curIconIndex indexes this array,
    /// allIcons and allIconFlyPos alike.
    /// </summary>
    private Image[] flyIcons;
    public Transform[] allIconFlyPos;
    public Text crtRate;
    public Text dmg;
    public Text ball;
    private float crtRateTotal;
    private int dmgTotal;
    private int ballTotal;
    
    private AudioSource source;
    public AudioClip popUp;
    public Transform flyingsParent;
    private int curIconIndex;
    public System.Action applyUpgrade;

    /// <summary>
    /// Each clone starts disabled at its source icon's world position and is then moved under
    /// flyingsParent.
    /// </summary>
    void InitFlyIcon()
    {
        flyIcons = new Image[allIcons.Length];
        for (int i = 0; i < allIcons.Length; i++)
        {
            flyIcons[i] = Instantiate(allIcons[i].gameObject).GetComponent<Image>();
            flyIcons[i].enabled = false;
            flyIcons[i].transform.position = allIcons[i].transform.position;
            flyIcons[i].transform.SetParent(flyingsParent);
        }
    }

    // Use this for initialization
    void Start()
    {
        source = GetComponent<AudioSource>();
        Hide();
        InitFlyIcon();
    }

    private void HideAllIcons()
    {
        for (int i = 0; i < allIcons.Length; i++)
        {
            allIcons[i].enabled = false;
        }
    }

    public void SetHPReward(int value)
    {
        HideAllIcons();
        curIconIndex = 0;
        allIcons[0].enabled = true;
        bigText.text = "+" + value;
        SetSmallText(0);
    }

    private void SetSmallText(int rewardTipsID){
        smallText.text = battleRewardTips[LanguageIDRecord.LanguageID][rewardTipsID];
        // The font is always the second entry, whatever the language.
        smallText.font = en_zh_Fonts[1];
    }
    public void SetCrtReward(float value)
    {
        HideAllIcons();
        curIconIndex = 1;
        allIcons[1].enabled = true;
        bigText.text = value + "%";
        SetSmallText(1);
        crtRateTotal += value;
    }

    public void SetBallReward(int value)
    {
        HideAllIcons();
        curIconIndex = 2;
        allIcons[2].enabled = true;
        bigText.text = "+" + value;
        SetSmallText(2);
        ballTotal += value;
    }

    public void SetAtkReward(int value)
    {
        HideAllIcons();
        curIconIndex = 3;
        allIcons[3].enabled = true;
        bigText.text = "+" + value;
        SetSmallText(3);
        dmgTotal += value;
    }
    /// <summary>
    /// Unlike the first four setters, this one and SetSpellReward set no caption and add to no
    /// total, so smallText keeps its previous text.
    /// </summary>
    public void SetGZReward(int value)
    {
        HideAllIcons();
        curIconIndex = 4;
        allIcons[4].enabled = true;
        bigText.text = "+" + value;
    }

    public void SetSpellReward(int value)
    {
        HideAllIcons();
        curIconIndex = 5;
        allIcons[5].enabled = true;
        bigText.text = "+" + value;
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Notify();
        source.clip = popUp;
        source.Play();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }



    void Notify()
    {
        transform.localScale = Vector3.zero;
        transform.DOScale(1f, 0.3f);
        // The sequence steps last 0.1 s, 1.7 s and 0.1 s, so the closing callback fires about 1.9
        // s after Show; the separate 0.3 s grow tween overlaps its start.
        Sequence sq = DOTween.Sequence();
        sq.Append(transform.DOScale(1f, 0.1f));
        sq.Append(transform.DOScale(1f, 1.7f));
        sq.Append(transform.DOScale(0f, 0.1f).OnComplete(()=>
        {
            TriggerFlyIcons();
            Hide();
            if(applyUpgrade!=null)
            {
                applyUpgrade();
            }
        }));
    }

    void TriggerFlyIcons()
    {
        Image curFlyIcon = flyIcons[curIconIndex];
            curFlyIcon.transform.localScale = Vector3.one;
            curFlyIcon.transform.position = allIcons[curIconIndex].transform.position;

            Vector3 targetPos = allIconFlyPos[curIconIndex].position;
            curFlyIcon.enabled = true;
            // The index is copied so the completion callback updates the total for this flight
            // even if another reward changes curIconIndex meanwhile.
            int iconIndex = curIconIndex;

        SoundManager.instance.PlayBattleUpgrade();

            // The move ends after 0.3 s and the shrink to 0.3 scale after 0.5 s; only the shrink's
            // end hides the clone and updates text.
            curFlyIcon.transform.DOMove(targetPos, 0.3f);
            curFlyIcon.transform.DOScale(0.3f, 0.5f).OnComplete(() =>
            {
                curFlyIcon.enabled = false;
                // Only the critical, orb and damage indices have summary texts; other indices just
                // hide the clone.
                switch (iconIndex)
                {
                    case 1:
                        crtRate.text = "+" + crtRateTotal + "%";
                        crtRate.color = new Color(195 / 255f, 1f, 24 / 255f);
                        break;
                    case 2:
                        ball.text = "+" + ballTotal;
                        ball.color = new Color(195 / 255f, 1f, 24 / 255f);
                        break;
                    case 3:
                        dmg.text = "+" + dmgTotal;
                        dmg.color = new Color(195 / 255f, 1f, 24 / 255f);
                        break;
                }
            }); 
    }

}
