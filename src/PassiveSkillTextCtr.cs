/*
 * Shows exactly one of the first three children, the one whose index equals the current role ID at
 * Start.
 */
using UnityEngine;

public class PassiveSkillTextCtr : MonoBehaviour
{



    void Start()
    {
        ShowText(RolesManager.CurrentRoleID);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowText(int id)
    {
        // An ID outside 0 to 2 hides all three.
        for (int i = 0; i < 3; i++)
        {
            if (i == id)
            {
                transform.GetChild(i).gameObject.SetActive(true);

            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
