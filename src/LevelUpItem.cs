/*
 * Fills one row of the upgrade popup from an upgrade effect: an icon chosen by the effect's type,
 * a localized label, and the value before and after the upgrade.
 */
using DataConfig;
using UnityEngine;
using UnityEngine.UI;

public class LevelUpItem : MonoBehaviour
{
    [Header("----------------------------------------")]
    [Space(25)]
    public Image imaTitle;
    public Sprite spriteStar;
    public Sprite spriteHp;
    public Sprite spriteAtt;
    public Sprite spriteAmount;
    public Sprite spriteReleaseTimes;
    public Sprite spriteSpecialChance;
    public Sprite spriteSoulShots;
    public Sprite spriteMagic;
    public Sprite spriteAttRange;

    public Text textImaDiscription;
    public Text textLvBefore;
    public Text textLvAfter;

    UpgradeType _thisUpgradeType;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void Init(UpgradeEffectItem item)
    {
        _thisUpgradeType = item.type;

        SetTextsLan(_thisUpgradeType);

        // Each type maps to one sprite: bullet count uses the amount icon, limit of use the
        // release-times icon and event rate the special-chance icon. Types not listed keep
        // whatever sprite the image already has.
        switch (item.type)
        {
            case UpgradeType.LEVEL:
                imaTitle.sprite = spriteStar;
                break;
            case UpgradeType.HP:
                imaTitle.sprite = spriteHp;
                break;
            case UpgradeType.BULLET:
                imaTitle.sprite = spriteAmount;
                break;
            case UpgradeType.DAMAGE:
                imaTitle.sprite = spriteAtt;
                break;
            case UpgradeType.ENERGY_COST:
                imaTitle.sprite = spriteSoulShots;
                break;
            case UpgradeType.MP_COST:
                imaTitle.sprite = spriteMagic;
                break;
            case UpgradeType.RANGE:
                imaTitle.sprite = spriteAttRange;
                break;
            case UpgradeType.LIMIT_OF_USE:
                imaTitle.sprite = spriteReleaseTimes;
                break;
            case UpgradeType.EVENT_RATE:
                imaTitle.sprite = spriteSpecialChance;
                break;
            default:
                break;
        }

        // Sized after the sprite is set, so each icon keeps its own proportions.
        imaTitle.SetNativeSize();
        // The current value is converted to text, while the next value is already a string and is
        // shown as given.
        textLvBefore.text = item.current.ToString();
        textLvAfter.text = item.next;
    }

    private void SetTextsLanToZh(UpgradeType type)
    {
        // Sets the label from fixed Chinese strings instead of the language package, and energy
        // cost and MP cost share the same label.
        switch (type)
        {
            case UpgradeType.LEVEL:
                textImaDiscription.text = "等级";
                break;
            case UpgradeType.HP:
                textImaDiscription.text = "血量";
                break;
            case UpgradeType.BULLET:
                textImaDiscription.text = "数量";
                break;
            case UpgradeType.DAMAGE:
                textImaDiscription.text = "伤害";
                break;
            case UpgradeType.ENERGY_COST:
                textImaDiscription.text = "消耗";
                break;
            case UpgradeType.MP_COST:
                textImaDiscription.text = "消耗";
                break;
            case UpgradeType.RANGE:
                textImaDiscription.text = "范围";
                break;
            case UpgradeType.LIMIT_OF_USE:
                textImaDiscription.text = "使用次数";
                break;
            case UpgradeType.EVENT_RATE:
                textImaDiscription.text = "灵能几率";
                break;
            default:
                break;
        }
    }

    private void SetTextsLan(UpgradeType type)
    {

        // Language entries are keyed by the enum name, so the HP type looks up "HP". The entry
        // supplies the text, a font key passed to GetFont, and a font size.
        LanguageItemData entry = StaticTextLanguagePackageManager.Instance.GetLanguageItemData(type.ToString());
        textImaDiscription.text = entry.Content;
        textImaDiscription.font = StaticTextLanguagePackageManager.Instance.GetFont(entry.Font);
        textImaDiscription.fontSize = entry.Fontsize;
    }

    public void Func1()
    {
    }

    internal void Func2()
    {
    }

    internal void Func3()
    {
    }
}
