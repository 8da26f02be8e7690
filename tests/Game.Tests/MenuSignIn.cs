// The menu's daily sign-in window (its entry, seven day buttons and the claim button) and the settings
// panel with its gift-code window.
// The settings panel's music and sound toggles wait on an inactive holder and no language button is
// stood, so their scripts are not reached.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class MainMenu
{
    public SignInWindowCtr SignIn;
    public Button SignInEntry;
    public SignInButtonCtr[] SignInDays;
    public SettigPanel Settings;
    public GameObject CodeWindow;

    /// <summary>The sign-in window, closed, with its entry (which opens it) and days 1 to 7.</summary>
    public MainMenu StandSignIn()
    {
        SignInEntry = Stage.Make<Button>("SignInEntry", Canvas.transform);
        SignInDays = new SignInButtonCtr[7];
        Transform[] starts = new Transform[7];
        SignIn = Stage.Stand<SignInWindowCtr>("SignInWindow", w =>
        {
            GameObject window = Field<GameObject>(w, "windowObjs");
            window.SetActive(false);
            Field<GameObject>(w, "BlackMask").SetActive(false);
            for (int i = 0; i < 7; i++)
            {
                SignInDays[i] = Stage.Stand<SignInButtonCtr>("Day" + (i + 1), d => Put(d, "buttonID", "SignIn" + d.name), window.transform);
                starts[i] = SignInDays[i].transform;
            }
            Put(w, "signInEntry", SignInEntry.gameObject);
            Put(w, "signInButtonCtrs", SignInDays);
            Put(w, "m_startPos", starts);
        }, Canvas.transform);
        SignInEntry.onClick.AddListener(SignIn.Open);
        return this;
    }

    /// <summary>
    /// The settings panel on the menu's SetPanel (its Start sets it up, then hides it), its gift-code
    /// window closed, and the camera with the music it sets.
    /// </summary>
    public MainMenu StandSettings()
    {
        if (Camera.main == null)
        {
            new GameObject("Main Camera", typeof(Camera), typeof(AudioSource)).tag = "MainCamera";
        }
        GameObject panel = Ui.popOutPanel.settingPanel.SetPanel;
        panel.SetActive(false);
        Settings = panel.AddComponent<SettigPanel>();
        Transform toggles = new GameObject("Toggles").transform;
        toggles.gameObject.SetActive(false);
        toggles.SetParent(panel.transform, false);
        Settings.musicBtn = Stage.Make<MusicVolumeCtr>("Music", toggles);
        Settings.soundBtn = Stage.Make<MusicVolumeCtr>("Sound", toggles);
        Settings.musicBtn.button = Stage.Make<Button>("Button", Settings.musicBtn.transform);
        Settings.soundBtn.button = Stage.Make<Button>("Button", Settings.soundBtn.transform);
        Stage.Fill(Settings);
        object buttons = Settings.otherObjs;
        Stage.Fill(buttons);
        Settings.otherObjs = (SettigPanel.ControlReference)buttons;
        FieldInfo cdk = typeof(SettigPanel).GetField("cDKinterface", BindingFlags.Instance | BindingFlags.NonPublic);
        object window = Stage.Fill(cdk.GetValue(Settings));
        cdk.SetValue(Settings, window);
        ((GameObject)window.GetType().GetField("blackMask").GetValue(window)).SetActive(false);
        CodeWindow = (GameObject)window.GetType().GetField("objects").GetValue(window);
        CodeWindow.SetActive(false);
        panel.SetActive(true);
        return this;
    }

    static void Put(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
