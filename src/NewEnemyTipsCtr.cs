using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The window that introduces a monster the player meets for the first time: its name, description
/// and attack and hp levels, from the row of the current language's enemy table at the monster's
/// index. The battle is paused while the window is open, as under the pause panel.
/// </summary>
public class NewEnemyTipsCtr : MonoBehaviour
{
    public static NewEnemyTipsCtr Instance;

    public NewEnemeyEnLanPackage enPackage;
    public NewEnemyZhLanPackage zhPackage;
    public NewEnemyZhFanLanPackage zhFanPackage;
    public NewEnemyFaLanPackage faPackage;
    public NewEnemyDeLanPackage dePackage;
    public NewEnemyXiBanYaLanPackage xiBanYaPackage;
    public NewEnemyPuTaoYaLanPackage puTaoYaPackage;
    public NewEnemyTuerQiLanPackage tuerQiPackage;

    public GameObject window;
    public Text enemyName, enemyDesc, attLevel, hpLevel;
    public Button closeButton;

    // Whether the player's input was on when the window opened (the tutorial may hold it off).
    private bool wasInteractable;

    void Awake()
    {
        Instance = this;
        closeButton.onClick.AddListener(CloseNewEnemyWindow);
    }

    public void OpenNewEnemyWindow(int mobTipsFlag)
    {
        UnityEngine.Object package = GetEnemyPackage();
        object row = ((Array)package.GetType().GetField("dataArray").GetValue(package)).GetValue(mobTipsFlag);
        enemyName.text = GetColumn(row, "Item");
        enemyDesc.text = GetColumn(row, "Desc");
        attLevel.text = GetColumn(row, "Attlevel");
        hpLevel.text = GetColumn(row, "Hplevel");

        window.SetActive(true);
        Time.timeScale = 0;
        wasInteractable = TestGameManager.instance.IsInteractable;
        TestGameManager.instance.SetInteractable(false);
    }

    public void CloseNewEnemyWindow()
    {
        window.SetActive(false);
        Time.timeScale = 1;
        TestGameManager.instance.SetInteractable(wasInteractable);
    }

    private static string GetColumn(object row, string name)
    {
        return (string)row.GetType().GetProperty(name).GetValue(row, null);
    }

    /// <summary>
    /// The enemy table of the current language (0 English, 1 Simplified Chinese, 2 Traditional
    /// Chinese, 3 French, 4 German, 5 Spanish, 6 Portuguese, 7 Turkish).
    /// </summary>
    private UnityEngine.Object GetEnemyPackage()
    {
        switch (LanguageIDRecord.LanguageID)
        {
            case 0:
                return enPackage;
            case 1:
                return zhPackage;
            case 2:
                return zhFanPackage;
            case 3:
                return faPackage;
            case 4:
                return dePackage;
            case 5:
                return xiBanYaPackage;
            case 6:
                return puTaoYaPackage;
            case 7:
                return tuerQiPackage;
        }
        return null;
    }
}
