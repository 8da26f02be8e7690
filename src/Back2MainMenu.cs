/*
 * Wires the buttons of the DiamondNotEnough child panel on Awake. BUY loads build-index scene 1
 * and flags Back2Shop to open the diamond shop, and Close hides this whole object. Awake first
 * clears both Back2Shop flags, so a request left from earlier is dropped.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Back2MainMenu : MonoBehaviour
{
    Button buyDiamond;
    Button close;
    Transform DiamondNotEnoughPanel;

    void Awake()
    {
        DiamondNotEnoughPanel = this.transform.Find("DiamondNotEnough");

        Back2Shop.gotoDiamondShop = false;
        Back2Shop.gotoCoinShop = false;

        buyDiamond = DiamondNotEnoughPanel.Find("BUY").GetComponent<Button>();
        close = DiamondNotEnoughPanel.Find("Close").GetComponent<Button>();

        buyDiamond.onClick.AddListener(delegate ()
        {
            SceneManager.LoadScene(1);

            Back2Shop.gotoDiamondShop = true;
            GameContext.enterGame = false;
        });


        close.onClick.AddListener(delegate ()
        {
            this.gameObject.SetActive(false);
        });
    }


    // Use this for initialization
    void Start()
    {

    }

    private void Close()
    {

    }
}
