using UnityEngine;

/// <summary>
/// 新手引导对话框的打字效果
/// </summary>
public class TextTyperCtr : MonoBehaviour
{
    public void AddDialogueContent(string[] contents)
    {
        throw new System.NotImplementedException();
    }

    public void ShowNextContent()
    {
        throw new System.NotImplementedException();
    }

    public void CleanDialogueCache()
    {
        throw new System.NotImplementedException();
    }
}
