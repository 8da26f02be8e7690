/*
 * Types queued tutorial dialogue lines at 20 characters per second. ShowNextContent moves to the
 * next queued line. A release of the mouse button while a line is typing shows the whole line at
 * once. Once the line is complete, the component calls UIActions.PrintingFinished a single time
 * and clears it. It keeps doing so every frame while the line stays complete, so a callback that
 * is registered after typing has ended still fires on the next frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导对话框的打字效果
/// 排队的句子一句一句打出来，打字时点一下整句显示，一句打完后通知 UIActions.PrintingFinished（用一次后置空）
/// </summary>
public class TextTyperCtr : MonoBehaviour
{
    //每秒打出的字数
    private const float charsPerSecond = 20f;

    private readonly Queue<string> contents = new Queue<string>();
    private Text text;
    private string line;
    private float typed;
    /// <summary>
    /// True once every character of line is shown.
    /// </summary>
    private bool printed;
    //开始这一句的那一帧（开始它的点击不算）
    private int startFrame;

    void Awake()
    {
        text = GetComponent<Text>();
    }

    public void AddDialogueContent(string[] contents)
    {
        for (int i = 0; i < contents.Length; i++)
        {
            this.contents.Enqueue(contents[i]);
        }
    }

    /// <summary>
    /// 开始打下一句
    /// </summary>
    public void ShowNextContent()
    {
        // With an empty queue, the current line stays on screen and its state is unchanged.
        if (contents.Count == 0)
        {
            return;
        }
        // A null entry becomes an empty line, which counts as printed on the next Update because 0
        // characters equals its length.
        line = contents.Dequeue() ?? "";
        typed = 0;
        printed = false;
        startFrame = Time.frameCount;
        text.text = "";
    }

    public void CleanDialogueCache()
    {
        // Only the queued lines are dropped; the line on screen keeps typing or stays shown.
        contents.Clear();
    }

    void Update()
    {
        // The field line is null until the first ShowNextContent call, so nothing happens before
        // that.
        if (line == null)
        {
            return;
        }
        if (!printed)
        {
            //打字时点一下（松开时，与按钮的点击同一刻），整句显示；开始这一句的那一下不算
            typed = Input.GetMouseButtonUp(0) && Time.frameCount != startFrame ? line.Length : typed + charsPerSecond * Time.unscaledDeltaTime;
            // typed can pass the length, so it is clamped; the int cast drops the fractional part.
            int count = Mathf.Min(line.Length, (int)typed);
            text.text = line.Substring(0, count);
            printed = count == line.Length;
        }
        //打完了：通知等着这一句的人（可能在打完后才登记）
        if (printed && UIActions.PrintingFinished != null)
        {
            // Cleared before being called, so a handler that registers a new callback, for
            // instance by starting the next line, keeps it.
            System.Action finished = UIActions.PrintingFinished;
            UIActions.PrintingFinished = null;
            finished();
        }
    }
}
