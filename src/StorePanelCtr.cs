/*
 * Chooses which of two store headers to show from an Android ad flag: head1 when showADTips
 * returns true, head2 otherwise. The choice runs on Start and again from HasSpending. On every
 * platform other than Android the flag is false, so head2 shows.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePanelCtr : MCSingleton.Singleton<StorePanelCtr>
{
    
    [SerializeField]
    private GameObject head1;
    [SerializeField]
    private GameObject head2;

    // Use this for initialization
    void Start()
    {
        initADIcon();
    }
    private void initADIcon()
    {
        if (showADTips() == false)
        {
            head2.SetActive(true);
            head1.SetActive(false);
        }
        else
        {
            head2.SetActive(false);
            head1.SetActive(true);
        }
    }

    public void HasSpending()
    {
        initADIcon();
    }
    private bool showADTips()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return AndroidCall.CallStatic_ADMob<bool>("showADTips");
        }
        else
        {
            return false;
        }
    }
}
