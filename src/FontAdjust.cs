/*
 * On start, sets this text's outline spacing by language. Language ID 0 uses the English distance
 * and turns off the extra outline. Any other ID uses the Chinese distance plus a second Outline,
 * offset (1, -1) and drawn in zhOutLineColor. Awake expects an Outline and a Text on the same
 * object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontAdjust : MonoBehaviour
{
    Outline outline;
    Text m_Text;
    Outline zhOutLinePlus;
    public Color zhOutLineColor;
    public Vector2 effectDistanceEn;
    public Vector2 effectDistanceZh;

    private void Awake()
    {
        outline = GetComponent<Outline>();
        m_Text = GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        if (LanguageIDRecord.LanguageID == 0)   //也就是当前语言的文件序号为0
        {
            outline.effectDistance = effectDistanceEn;
            if (zhOutLinePlus != null)
            {
                zhOutLinePlus.enabled = false;
            }
        }
        else
        {
            outline.effectDistance = effectDistanceZh;
            if (zhOutLinePlus != null)
            {
                zhOutLinePlus.enabled = true;
            }
            else
            {
                // zhOutLinePlus is set only here, so on the first Start a new Outline component is
                // added.
                zhOutLinePlus = gameObject.AddComponent<Outline>();
                // With useGraphicAlpha off, the outline's alpha is not multiplied by the text's
                // alpha.
                zhOutLinePlus.useGraphicAlpha = false;
            }
            zhOutLinePlus.effectDistance = new Vector2(1, -1);
            outline.effectDistance = effectDistanceZh;
            zhOutLinePlus.effectColor = zhOutLineColor;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
