using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The battle panel that opens a treasure chest and shows the gold and diamonds in it. Closing it
/// hands the reward to the side asset bar, which pays coinAdd and diamondAdd and then calls back.
/// </summary>
public class TreasureChestCtr : MonoBehaviour
{
    public int coinAdd;
    public int diamondAdd;

    [SerializeField]
    private SkeletonGraphic box;
    [SpineAnimation(dataField: "box")]
    public string openAnimation;
    [SerializeField]
    private Text coinText;
    [SerializeField]
    private Text diamondText;
    [SerializeField]
    private Button closeBtn;

    private UnityAction onClosed;

    private void Awake()
    {
        closeBtn.onClick.AddListener(Close);
    }

    public TreasureChestCtr Open()
    {
        coinAdd = 0;
        diamondAdd = 0;
        onClosed = null;
        gameObject.SetActive(true);
        box.AnimationState.SetAnimation(0, openAnimation, false);
        return this;
    }

    public TreasureChestCtr SetCoinNum(int gold)
    {
        coinAdd = gold;
        coinText.text = gold.ToString();
        return this;
    }

    public TreasureChestCtr SetDiamondNum(int diamond)
    {
        diamondAdd = diamond;
        diamondText.text = diamond.ToString();
        return this;
    }

    public void AfterClosedBox(UnityAction onClosed)
    {
        this.onClosed = onClosed;
    }

    private void Close()
    {
        gameObject.SetActive(false);
        SideAssetCtr sideAsset = BattleSceneUI.Instance.sideAsset;
        sideAsset.RecoverGame = onClosed;
        sideAsset.SlideIn();
    }
}
