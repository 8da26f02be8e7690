/*
 * A level entry on the map: clicking it highlights the entry, stores levelID as the profile's
 * curGameLevelIndex and opens the skill selection panel found at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class LevelIcon : MonoBehaviour
{
    public int levelID;
    public GameObject skillSelectPanel;
    public Text levelNumber;
    public Image bossNumber, levelSeal, paper,paperOutline;
    public Sprite normal, normalFinished, boss, bossFinished;
    public Sprite bossDeco1, bossDeco2;
    public Sprite paperFold,paperUnFold,paperHighlight;
    // Use this for initialization
    void Start()
    {
        // Relies on an object named Canvas with a child named selectSkillPanel; if either is
        // absent this throws.
        skillSelectPanel = GameObject.Find("Canvas").transform.Find("selectSkillPanel").gameObject;
        SetState(GameContext.Instance.GetUserProfiles().curLevelIndex);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetState(int curLevel)
    {
        if (curLevel < levelID)
        {
        }
        else if (curLevel > levelID)
        {
        }
    }

    public void OnClick()
    {
        Highlight();
        GameContext.Instance.GetUserProfiles().curGameLevelIndex = levelID;
        skillSelectPanel.SetActive(true);
    }

    private void Fold()
    {

    }

}
