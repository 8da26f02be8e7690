using UnityEngine;

/// <summary>
/// 带有此组件的AudioSource不受音效音量设置控制
/// </summary>
public class IgnoreSoundCtr : MonoBehaviour
{
}
