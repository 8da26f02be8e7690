/*
 * Fades the match UI in after a delay. Start snapshots the original colors of child images, texts
 * and outlines, clears them, hides the skill buttons and raises a full-screen blocker. After 3.5
 * seconds ShowUI tweens every color back and ShowSkillButtons reactivates the buttons. When the
 * fade ends, the blocker is removed and the game state switches to Gaming. On the level right
 * after either unlock level, while the tutorial is unfinished, elements marked DontClearColor and
 * the skill buttons stay visible throughout.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用于管理对局开始时UI逐渐显示的效果
/// </summary>
public class GameTimeAllUICtr : MonoBehaviour
{
    private Image[] images;
    private Color[] imagesColor;
    private Text[] texts;
    private Color[] textsColor;
    private Outline[] outlines;
    private Color[] outLinesColor;
    public GameObject GZButton;
    public GameObject SpellButton;
    public GameObject FullScreenBlockUI;

    private float intervalT = 0.3f;

    /// <summary>
    /// True when the current level index is one past UnlockMagicSkillLevel or UnlockSpellLevel,
    /// e.g. an unlock level of 3 makes level 4 match.
    /// </summary>
    private bool Is4or11level
    {
        get
        {
            //判断当前关卡是不是解锁的关卡
            bool _is = false;
            if (GameContext.Instance.GetUserProfiles().curGameLevelIndex == GameContext.Instance.UnlockMagicSkillLevel + 1 ||
                GameContext.Instance.GetUserProfiles().curGameLevelIndex == GameContext.Instance.UnlockSpellLevel + 1)
            {
                _is = true;
            }
            return _is;
        }

    }


    private bool TutorialEnd
    {
        get
        {
            // The tutorial counts as finished only when the stored Tutorial stage is exactly 100.
            return PlayerPrefs.GetInt("Tutorial") == 100 ? true : false;
        }
    }

    void Start()
    {
        images = GetImagesFromChildrenExceptSpecified();//排除Handler，防止实例化的时候隐藏预制物

        texts = GetComponentsInChildren<Text>();

        outlines = GetComponentsInChildren<Outline>();

        // The color arrays are sized to match their component arrays because HideUI and ShowUI
        // index them in parallel.
        imagesColor = new Color[images.Length];
        textsColor = new Color[texts.Length];
        outLinesColor = new Color[outlines.Length];

        FullScreenBlockUI.SetActive(true);

        HideUI();
        HideSkillButtons();

        // Invoke finds these methods by name, so renaming ShowUI or ShowSkillButtons stops the
        // reveal.
        Invoke("ShowUI", 3.5f);
        Invoke("ShowSkillButtons", 3.5f);


        AndroidCall.CallStatic_ADMob("showBannerAD", new string[] { "main" });
    }

    private Image[] GetImagesFromChildrenExceptSpecified()
    {
        Image[] images = GetComponentsInChildren<Image>();
        List<Image> imagesToFade = new List<Image>();
        //这些一定是要显示的
        for (int i = 0; i < images.Length; i++)
        {
            if (images[i].GetComponent<IgnoreThisImage>())
                continue;
            else
                imagesToFade.Add(images[i]);
        }
        return imagesToFade.ToArray();
    }



    private void HideUI()
    {
        for (int i = 0; i < images.Length; i++)
        {
            // The color is saved even for skipped elements, so ShowUI restores each one to its own
            // value.
            imagesColor[i] = images[i].color;

            if (images[i].GetComponent<DontClearColor>() != null && Is4or11level && !TutorialEnd)
                continue;

            images[i].color = Color.clear;
        }

        for (int i = 0; i < texts.Length; i++)
        {
            textsColor[i] = texts[i].color;
            //这些一定是要显示的，在下一关引导到来前
            if (texts[i].GetComponent<DontClearColor>() != null && Is4or11level && !TutorialEnd)
                continue;

            texts[i].color = Color.clear;
        }

        // Outlines are always cleared, with no DontClearColor exception.
        for (int i = 0; i < outlines.Length; i++)
        {
            outLinesColor[i] = outlines[i].effectColor;
            outlines[i].effectColor = Color.clear;
        }
    }


    private void ShowUI()
    {
        for (int i = 0; i < images.Length; i++)
        {
            images[i].DOColor(imagesColor[i], intervalT);
        }

        for (int i = 0; i < texts.Length; i++)
        {
            texts[i].DOColor(textsColor[i], intervalT);
        }

        for (int i = 0; i < outlines.Length; i++)
        {
            outlines[i].DOColor(outLinesColor[i], intervalT);
        }


        // Tweening a throwaway int from 0 to 1 over intervalT acts as a timer that ends together
        // with the color fades.
        int t = 0;
        DOTween.To(() => t, x => t = x, 1, intervalT)
            .OnComplete(() =>
            {
                FullScreenBlockUI.SetActive(false);
                MCSingleton.Singleton<GameStateViewer>.Instance.gameState = GameState.Gaming;
            });
    }

    private void HideSkillButtons()
    {
        if (Is4or11level && !TutorialEnd)
            return;
        else
            GameUITool.SetActive(false, GZButton, SpellButton);
    }

    private void ShowSkillButtons()
    {
        GameUITool.SetActive(true, GZButton, SpellButton);
    }
}
