using UnityEngine;

/// <summary>
/// 带有此组件的图片不受GameTimeAllUICtr控制
/// </summary>
public class IgnoreThisImage : MonoBehaviour
{
}
