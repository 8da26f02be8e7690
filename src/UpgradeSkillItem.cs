/*
 * Drives one skill icon in the upgrade panel: its level text and one of three looks (maxed,
 * current, inactive), with the icon greyed by swapping its material. Start keeps the image's
 * assigned material as the grey one, and the state methods then switch between null (full colour)
 * and that material. A click moves a shared selection panel over this icon and hands it this item,
 * so that panel's buttons act on the icon clicked last.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UpgradeSkillItem : MonoBehaviour
{
    //技能信息
    public Sprite skillIcon;
    public Sprite skillMaxBG;
    public Sprite skillOnBG;
    public Sprite skillOffBG;
    public Image skillIconImage;
    public Image skillIconBgImage;
    public Image currentSkillMark;
    public Text levelDigital;
    public int maxLevel;
    public int currentLevel;

    //是否可升级
    private bool isUpgradeable;

    //技能信息
    private string skillName;
    private string currentUpgradeInfo;
    private string currentUpgradeDamageInfo;
    private string currentUpgradeAmmoInfo;
    private int currentUpgradeGoldCost;
    private int currentUpgradePointCost;

    private Material greyMat;
    GameObject selectedItemPanel;

    // Start is called before the first frame update
    void Start()
    {
        // The image's starting material becomes greyMat, so the material assigned to
        // skillIconImage must be the grey one; setting the material to null later restores the
        // default colour look.
        greyMat = skillIconImage.material;
        InitSkillItem();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /* 
    * 
    * 设置图标和图标边框状态
    * b:true 为可用，可升级
    */
    public void SetEnable(bool b)
    {
        isUpgradeable = b;
        // True shows the icon in full colour and false greys it again with the cached material.
        if (b)
        {
            skillIconImage.material = null;
        }
        else
        {
            skillIconImage.material = greyMat;
        }
    }

    /* 
	* 
	* 设置技能等级
	* 
	*/
    public void SetLevel(int level)
    {
        // Three text forms: level 0 with max 5 shows "0 / 5" uncoloured; level 3 colours only " /
        // 5" green; level 5 or higher colours the whole "5 / 5" green.
        if (level == 0)
        {
            levelDigital.text = "" + level + " / " + maxLevel;
        }
        else if (level < maxLevel)
        {
            levelDigital.text = "" + level + "<color=#24ff00ff> / " + maxLevel + "</color>";
        }
        else {
            levelDigital.text = "<color=#24ff00ff>" + level + " / " + maxLevel + "</color>";
        }
    }

    /* 
	* 
	* 设置当前技能标记是否可见
	* 
	*/
    public void SetTargetMark(bool val)
    {
        currentSkillMark.enabled = val;
    }


    /* 
	* 
	* 点击技能图标
	* 
	*/
    public void OnClick()
    {
        if (selectedItemPanel == null)
        {
            // The panel is found once by a fixed hierarchy path and then cached; GameObject.Find
            // only returns an active Canvas, while transform.Find also reaches the inactive panel
            // beneath it.
            selectedItemPanel = GameObject.Find("Canvas").transform.Find("characterPanel/mainPanelContainer/upgradeSkillPanel/selectedItemPanel").gameObject;
        }
        selectedItemPanel.SetActive(true);
        // Putting the panel at this icon's world position makes it appear over the clicked item.
        selectedItemPanel.transform.position = transform.position;

        selectedItemPanel.GetComponent<UpgradeSkillSelectedPanel>().upgradeSkillItem = this;
    }

    /* 
	* 
	* 初始化技能信息
	* 
	*/
    public void InitSkillItem()
    {

    }

    /* 
	* 
	* 最大等级状态
	* 
	*/
    public void MaxLevelState()
    {
        // Each state method sets the mark, material, level text and background together; this one
        // shows maxLevel instead of currentLevel.
        currentSkillMark.enabled = false;
        skillIconImage.material = null;
        SetLevel(maxLevel);
        skillIconBgImage.sprite = skillMaxBG;
    }

    /* 
	* 
	* 当前选中激活状态
	* 
	*/
    public void OnState()
    {
        currentSkillMark.enabled = true;
        skillIconImage.material = null;
        SetLevel(currentLevel);
        skillIconBgImage.sprite = skillOnBG;
    }

    /* 
	* 
	* 初始等级灰色未激活
	* 
	*/
    public void OffLevelState()
    {
        currentSkillMark.enabled = false;
        skillIconImage.material = greyMat;
        SetLevel(currentLevel);
        skillIconBgImage.sprite = skillOffBG;
    }

    /* 
	* 
	* 技能升级
	* 
	*/
    public void Upgrade()
    {

    }

}
