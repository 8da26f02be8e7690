/*
 * Runs a popup over a clicked skill icon that shows either the upgrade and info buttons or a tip
 * message, and acts on the item handed over by that icon's click. It hides itself when a new press
 * leaves the selected UI object as something other than the panel or its two buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UpgradeSkillSelectedPanel : MonoBehaviour
{
    [HideInInspector]
    public UpgradeSkillItem upgradeSkillItem;

    //面板元素
    public GameObject tips;
    public Text tipsText;
    public GameObject btnGroup;
    public Button upgradeBtn;
    public Button infoBtn;

    public SkillDetailPanel detailPanel;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // A mouse press or the start of the first touch both count as a tap.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            var eventOb = EventSystem.current.currentSelectedGameObject;
            // A null selection, as after a tap on empty space, differs from all three objects, so
            // that also hides the panel.
            if (eventOb != gameObject && eventOb != upgradeBtn.gameObject && eventOb != infoBtn.gameObject)
            {
                gameObject.SetActive(false);
            }
        }
    }

    public void ShowUpgradeTips()
    {
        // The tip and the button group are shown one at a time.
        btnGroup.SetActive(false);
        tips.SetActive(true);
    }

    public void ShowOptions()
    {
        btnGroup.SetActive(true);
        tips.SetActive(false);
    }

    public void ShowSkillInfo()
    {

    }

    public void OnUpgradeBtnClick()
    {
        // upgradeSkillItem is only filled in when an item is clicked, so it stays null before the
        // first click.
        if (upgradeSkillItem != null)
        {
            upgradeSkillItem.Upgrade();
        }
    }

    public void OnInfoBtnClick()
    {
        detailPanel.gameObject.SetActive(true);
        detailPanel.Init(upgradeSkillItem);
    }
}
