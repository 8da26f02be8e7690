/*
 * Each Awake replaces the static Instance and grabs the scene object named selectSkillPanel;
 * LevelResult is shared static storage.
 */
using UnityEngine;

/// <summary>
/// 用于存储一些关卡临时数据的缓存（在切换场景的时候必须手动删除）。
/// </summary>
public class GameDataCache : MonoBehaviour
{
    public static GameDataCache Instance;

    [HideInInspector]
    public GameObject skillPanel;

    public static bool[][] LevelResult;

    private void Awake()
    {
        Instance = this;

        skillPanel = GameObject.Find("selectSkillPanel").gameObject;
    }

}
