/*
 * Shows a tip text and destroys its object duration seconds after Start.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏中弹出的提示，显示一会儿后自己消失
/// </summary>
public class TipInGame : MonoBehaviour
{
    public Text content;
    [Header("显示时长")]
    public float duration = 1.5f;

    void Start()
    {
        // The duration is counted from Start, so SetText may be called before or after.
        Destroy(gameObject, duration);
    }

    public void SetText(string content)
    {
        this.content.text = content;
    }
}
