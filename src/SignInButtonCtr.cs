/*
 * Drives one day's button in the sign-in window. Its state is stored in PlayerPrefs under buttonID
 * and shown by toggling the yellow button, the blue button and the checkmark. init loads and
 * redisplays the stored state; SetBtnState and SignIn change the state and save it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SignInButtonCtr : MonoBehaviour {
    /// <summary>
    /// The explicit values matter because the state is stored in PlayerPrefs as an int.
    /// </summary>
    public enum SignInBtnState
    {
        None = 0,
        NotSignIn = 1,
        SignIn = 2,
        Signed = 3,
    }
    [SerializeField]
    private string buttonID;
    [HideInInspector]
    public SignInBtnState m_SignInState;
    [SerializeField]
    private GameObject yellowBtn;
    [SerializeField]
    private GameObject hasChecked;
    [SerializeField]
    private GameObject blueBtn;




    public void init()
    {
        // GetButtonState ignores its argument and reads the key again with a default of 1, so a
        // button with no stored value starts as NotSignIn.
        m_SignInState = GetButtonState(PlayerPrefs.GetInt(buttonID));
        init(m_SignInState);
        // Writing the state back means the key exists from the first init onward.
        SaveButtonState();
    }

    void Update () {
		
	}
    /// <summary>
    /// 签到
    /// </summary>
    public void SignIn()
    {
        SetButtonAsSigned();
    }

    /// <summary>
    /// 当前状态
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private SignInBtnState GetButtonState(int id)
    {
        // A stored int outside 0–3 casts to an unnamed value that the switch in init ignores,
        // leaving the objects unchanged.
        return (SignInBtnState)PlayerPrefs.GetInt(buttonID, 1);
    }

    public void SetBtnState(SignInBtnState signInBtnState)
    {
        m_SignInState = signInBtnState;
        init(signInBtnState);
        SaveButtonState();
    }
    private void SaveButtonState()
    {
        PlayerPrefs.SetInt(buttonID, (int)m_SignInState);
    }
    private void init(SignInBtnState signInBtnState)
    {
        m_SignInState = signInBtnState;
        switch (signInBtnState)
        {
            // None leaves whatever objects are currently shown.
            case SignInBtnState.None:
                break;
            case SignInBtnState.NotSignIn:
                blueBtn.gameObject.SetActive(false);
                yellowBtn.gameObject.SetActive(true);
                hasChecked.gameObject.SetActive(false);
                break;
            // Only the claimable day shows the blue button; NotSignIn and Signed both show yellow,
            // and Signed adds the checkmark.
            case SignInBtnState.SignIn:
                blueBtn.gameObject.SetActive(true);
                yellowBtn.gameObject.SetActive(false);
                hasChecked.gameObject.SetActive(false);
                break;
            case SignInBtnState.Signed:
                blueBtn.gameObject.SetActive(false);
                yellowBtn.gameObject.SetActive(true);
                hasChecked.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 签到完成
    /// </summary>
    private void SetButtonAsSigned()
    {
        init(SignInBtnState.Signed);
        SaveButtonState();
    }
}
