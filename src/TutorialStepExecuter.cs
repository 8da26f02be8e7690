/*
 * At scene start, links TutorialManager to the scene's objects, then either starts the current
 * tutorial or hides every tutorial object. The tutorial starts only while the saved "Tutorial"
 * value is below 3, and in the main-menu scene only if the current tutorial class lacks the
 * BattleTimeAttribute marker; marked classes start only in the battle scene.
 */
using UnityEngine;

public class TutorialStepExecuter : MonoBehaviour
{
    public GameScene m_GameScene;
    public enum GameScene
    {
        MainMenu = 0,
        Battle = 1
    }
    void Start()
    {

        TutorialManager.Instance.GetReferenceInGame();
        // PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install runs the tutorial.
        if (PlayerPrefs.GetInt("Tutorial") < 3) //教程开关是否打开
        {
            {
                //是否中途打开
                bool isBattleTime = true;
                //类元数据
                System.Type type = TutorialManager.Instance.TutorialClass.GetType();
                //反射数据：检测类实例的特性
                foreach (object attrib in type.GetCustomAttributes(false))
                {
                    //返回System.Type对象在编译时所表示的类型。
                    if (attrib.GetType() == typeof(BattleTimeAttributeAttribute) && m_GameScene == GameScene.MainMenu)
                    {
                        isBattleTime = false;
                        break;
                    }
                }
                if (isBattleTime)
                    TutorialManager.Instance.InitBeforeStartTutorial();
                else
                    TutorialManager.Instance.InactiveAllTutorialObjectsAtStart();
            }
        }
        else
            TutorialManager.Instance.InactiveAllTutorialObjectsAtStart();
    }
}
