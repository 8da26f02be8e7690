/*
 * Each frame, writes the shared 24-hour countdown into the attached Text as zero-padded hh:mm:ss
 * while the profile flag equals 1, and clears the text otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayInifiniteRemainTime : MonoBehaviour {

    private Text time;

    // Use this for initialization
    void Awake ()
    {
        // A Text must sit on the same GameObject, or Update fails when it sets the text.
        time = GetComponent<Text>();
    }
    void Start()
    {

    }
    // Update is called once per frame
    void Update ()
    {
        if ( GameContext.Instance.GetUserProfiles().isIn24hourCountDown == 1 )
        {
             // Values under 10 get a leading zero, so 5 hours, 7 minutes and 3 seconds shows as
             // 05:07:03.
             string h = ( GameUIController.Instance.m_24hourCountDown.Hours < 10 ? "0" + GameUIController.Instance.m_24hourCountDown.Hours.ToString():GameUIController.Instance.m_24hourCountDown.Hours.ToString() ) ;
            string m = ( GameUIController.Instance.m_24hourCountDown.Minutes < 10 ? "0" + GameUIController.Instance.m_24hourCountDown.Minutes.ToString():GameUIController.Instance.m_24hourCountDown.Minutes.ToString() ) ;
            string s = ( GameUIController.Instance.m_24hourCountDown.Seconds < 10 ? "0" + GameUIController.Instance.m_24hourCountDown.Seconds.ToString():GameUIController.Instance.m_24hourCountDown.Seconds.ToString() ) ;
            time.text = string.Format("{0}:{1}:{2}",h,m,s);    
        }
        else
        {
            time.text = null;
        }
	}
}
