using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using DG.Tweening;
public class UIGameobjectsOnCanvas : MonoBehaviour
{
    public GameObject[] BattleSceneObjects;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("Tutorial") == 0)
        {
            GameUITool.SetActive(false, BattleSceneObjects);
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    private void OnEnable()
    {
    }
    private void OnDisable()
    {
    }
}
