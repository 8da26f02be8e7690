/*
 * Serializable tutorial text; Unity saves its private content field, exposed as Content.
 */
using UnityEngine;

[System.Serializable]
public class TutorialPuTaoYaData
{
    [SerializeField]
    private string content;
    public string Content
    {
      get { return content; }
      set { content = value; }
    }
}
