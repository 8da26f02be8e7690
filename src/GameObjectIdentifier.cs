using UnityEngine;

/// <summary>
/// bugfix：如果出现角色的底座不对应的情况，可以在角色右侧的组件里手动设置
/// </summary>
public class GameObjectIdentifier :MonoBehaviour 
{
    public IDName m_name;

    public enum IDName
    {
        /// <summary>
        /// 角色出场地点的底座
        /// </summary>
        characterBottom,

        /// <summary>
        /// 成就的图片底座
        /// </summary>
        achievment
    }
}
