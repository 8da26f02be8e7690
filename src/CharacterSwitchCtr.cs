/*
 * Toggles between the character display and a coming-soon panel as the player pages through
 * characters. Right and left paging each count consecutive clicks in their own direction and reset
 * the other count. An ID above 2 shows coming soon when paging right and brings the characters
 * back when paging left.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacterSwitchCtr : MonoBehaviour
{
    [System.Serializable]
    public struct CharacterInGame
    {
        public GameObject[] role;
        public GameObject button;
        public GameObject skills;
    }
    public CharacterInGame objs;
    public GameObject comingSoon;
    int rightClickTimes = 0;
    int leftClickTimes = 0;

    public void SwitchToComingSoon()
    {
        comingSoon.gameObject.SetActive(true);
        // Expects role to hold at least three entries; only the first three are toggled.
        GameUITool.SetActive(false,objs.role[0], objs.role[1], objs.role[2],objs.button,objs.skills);
    }
    public void SwitchToNormalCharacter()
    {
        comingSoon.gameObject.SetActive(false);
        GameUITool.SetActive(true, objs.role[0], objs.role[1], objs.role[2], objs.button, objs.skills);
    }


    public void CountClickRightTimes(int curID)
    {
        rightClickTimes++;
        leftClickTimes = 0;

        Debug.Log(RolesManager.CurrentRoleID);

        if (curID > 2)
        {
            SwitchToComingSoon();
        }
    }
    public void CountClickLeftTimes(int curID)
    {
        leftClickTimes++;
        rightClickTimes = 0;

        Debug.Log(RolesManager.CurrentRoleID);
        if (curID > 2)
        {
            SwitchToNormalCharacter();
        }
    }


    // Use this for initialization
    void Start ()
    {
		// Starts hidden so the characters show first.
		comingSoon.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
