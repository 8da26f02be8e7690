/*
 * Popup that closes itself or sends the player to the diamond store; GoToStore first hides an
 * active SelectSkillPanel and returns to the main menu, then closes itself and the current panel.
 */
using UnityEngine;

public class DiamondNotEnough : MonoBehaviour {

    public static DiamondNotEnough Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void GoToStore()
    {
        if (FindObjectOfType<SelectSkillPanel>() != null)
        {
            //便捷但是有缺陷的方法
            if (FindObjectOfType<SelectSkillPanel>().gameObject.activeInHierarchy)
            {
                FindObjectOfType<SelectSkillPanel>().gameObject.SetActive(false);

                GameUIController.Instance.BackToMainMenu();
            }
        }
        gameObject.SetActive(false);
        GameUIController.Instance.ClosePanel();
        GameUIController.Instance.GotoDiamondStore();
    }
}
