/*
 * Animates a sight line by revealing child objects in order. Awake caches and hides all children.
 * Each time the object is enabled, a coroutine shows one more child every 0.05 s, holds the full
 * line, hides everything, and starts over.
 */
using System.Collections;
using UnityEngine;

public class SightLine : MonoBehaviour
{
    private GameObject[] tracks;
    private Coroutine playSightLine;

    private void Awake()
    {
        tracks = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            tracks[i] = transform.GetChild(i).gameObject;
            // All segments start hidden so the reveal always begins from an empty line.
            tracks[i].SetActive(false);
        }
    }
    private void OnEnable()
    {
        playSightLine = StartCoroutine(PlaySightLine(0.05f));
    }
    private void Update()
    {

    }

    private IEnumerator PlaySightLine(float interval)
    {
        int curIndex = 0;
        while (true)
        {
            // With 10 children the full line appears over about 0.5 s.
            yield return new WaitForSeconds(interval);
            // 已经播放完毕(要播放的播放完毕，总播放器播放完毕)
            if (curIndex >= tracks.Length)
            {
                // The complete line stays visible for 0.5 s, then the line is blank for another
                // 0.5 s.
                yield return new WaitForSeconds(0.5f);
                for (int i = 0; i < tracks.Length; i++)
                {
                    tracks[i].SetActive(false);
                }
                // After the reset, child 0 is shown at once, without another 0.05 s wait.
                curIndex = 0;
                yield return new WaitForSeconds(0.5f);
            }
            tracks[curIndex].gameObject.SetActive(true);
            curIndex++;
        }
    }
}
