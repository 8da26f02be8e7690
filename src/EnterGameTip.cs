/*
 * Drives one star-condition tip that is shown before a level starts. Each tip is either lit or
 * dark: a lit tip shows its light star, light text and light sprites, and a dark tip shows the
 * dark ones. The three SetBg_Spot_Star overloads decide which, from a star-level array, a single
 * star level or an array of met flags. Each overload reads the tip's number from its orderid
 * argument, not from the orderID field. As an ITextFormatter, GetParameterAtStart uses orderID to
 * pick the value to put into the tip's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterGameTip : ITextFormatter
{
    /// <summary>
    /// Expected to be 1, 2 or 3; GetParameterAtStart returns null for any other value.
    /// </summary>
    public int orderID;

    [Header("外部资源")]
    public Sprite sprite_LightSpot;
    public Sprite sprite_DarkSpot;
    public Sprite sprite_LightBg;
    public Sprite sprite_DarkBg;
    public Sprite sprite_LightStar;
    public Sprite sprite_DarkStar;

    [Header("引用")]
    public Image tick;
    public GameObject lightStar;
    public GameObject darkStar;
    public GameObject lightText;
    public GameObject darkText;
    /// <summary>
    /// 亮度改变
    /// </summary>
    public Image Spot;
    /// <summary>
    /// 背景的颜色改变
    /// </summary>
    public Image Bg;

    public string lan;


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void InitItemInfo()
    {
    }

    /// <summary>
    /// 显示暗亮
    /// </summary>
    /// <param name="orderid"></param>
    /// <param name="starLevel"></param>
    public void SetBg_Spot_Star(int orderid, int[] starLevel)
    {
        // Tip n lights when the stored star count is at least n. For example, 2 stars with orderid
        // 3 falls into the dark case. Any star value outside -1 to 3, or any other orderid, leaves
        // the visuals unchanged.
        switch (orderid)
        {
            case 1:

                // The array is indexed by the player's current level index, so it must have an
                // entry for that level.
                switch (starLevel[GameContext.Instance.GetUserProfiles().curGameLevelIndex])
                {
                    case -1:
                    case 0:
                        LightSprite(false); break;
                    case 1:
                    case 2:
                    case 3:
                        LightSprite(true); break;
                    default: break;
                }
                break;
            case 2:
                switch (starLevel[GameContext.Instance.GetUserProfiles().curGameLevelIndex])
                {
                    case -1:
                    case 0:
                    case 1:
                        LightSprite(false); break;
                    case 2:
                    case 3:
                        LightSprite(true); break;
                    default: break;
                }
                break;
            case 3:
                switch (starLevel[GameContext.Instance.GetUserProfiles().curGameLevelIndex])
                {
                    case -1:
                    case 0:
                    case 1:
                    case 2:
                        LightSprite(false); break;
                    case 3:
                        LightSprite(true); break;
                    default: break;
                }
                break;
            default: break;
        }

    }

    /// <summary>
    /// Same thresholds as the array overload, with the star count passed in directly.
    /// </summary>
    public void SetBg_Spot_Star(int orderid, int starLevel)
    {
        switch (orderid)
        {
            case 1:

                switch (starLevel)
                {
                    case -1:
                    case 0:
                        LightSprite(false); break;
                    case 1:
                    case 2:
                    case 3:
                        LightSprite(true); break;
                    default: break;
                }
                break;
            case 2:
                switch (starLevel)
                {
                    case -1:
                    case 0:
                    case 1:
                        LightSprite(false); break;
                    case 2:
                    case 3:
                        LightSprite(true); break;
                    default: break;
                }
                break;
            case 3:
                switch (starLevel)
                {
                    case -1:
                    case 0:
                    case 1:
                    case 2:
                        LightSprite(false); break;
                    case 3:
                        LightSprite(true); break;
                    default: break;
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// Tip n reads score[n - 1]: true lights it and false darkens it. The array needs at least n
    /// entries. Returns this so calls can be chained.
    /// </summary>
    public EnterGameTip SetBg_Spot_Star(int orderid, bool[] score)
    {
        bool tag = true;

        switch (orderid)
        {
            case 1:
                bool flag1 = score[0];
                if (!flag1)
                {
                    LightSprite(false);
                }
                else if (flag1 == tag)
                {
                    LightSprite(true);
                }
                break;
            case 2:
                bool flag2 = score[1];
                if (!flag2)
                {
                    LightSprite(false);
                }
                else if (flag2 == tag)
                {
                    LightSprite(true);
                }
                break;
            case 3:
                bool flag3 = score[2];
                if (!flag3)
                {
                    LightSprite(false);
                }
                else if (flag3 == tag)
                {
                    LightSprite(true);
                }
                break;
            default: break;
        }

        return this;
    }


    public void ChangeLanguage(string language)
    {
        lan = language;
    }

    /// <summary>
    /// Each visual pair is switched as a whole, so exactly one of light and dark is shown for the
    /// star and for the text.
    /// </summary>
    private void LightSprite(bool light)
    {

        if (light)
        {
            lightStar.SetActive(true);
            darkStar.SetActive(false);
            lightText.SetActive(true);
            darkText.SetActive(false);
            Bg.sprite = sprite_LightBg;
            Spot.sprite = sprite_LightSpot;
        }
        else
        {
            lightStar.SetActive(false);
            darkStar.SetActive(true);
            lightText.SetActive(false);
            darkText.SetActive(true);
            Bg.sprite = sprite_DarkBg;
            Spot.sprite = sprite_DarkSpot;
        }
    }

    //获取字符串开始时的参数
    public override object GetParameterAtStart()
    {
        // 1 gives no parameter, 2 gives the selected level's needKill, and 3 gives the current
        // level's HP requirement.
        switch (orderID)
        {
            case 1:                                  //消除目标
                return null;
            case 2:                                 //消除数目
                return GameContext.Instance.GetSelectedLevelData().needKill;
            case 3:                                 //倒计时
                return GameContext.Instance.GetCurrentLevelHpRequirement();
        }
        return null;
    }
}
