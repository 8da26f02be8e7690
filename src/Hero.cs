/*
 * Walks the hero horizontally toward the target's x in 30 equal per-frame steps, then idles. The
 * target's y and z are ignored. For example, from x=0 to x=3 the hero moves 0.1 per frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hero : MonoBehaviour
{
    public HeroSpineController animationController;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }

    public void MoveToPosition(Vector3 pos)
    {
        StartCoroutine(moveToPosition(pos));
    }

    IEnumerator moveToPosition(Vector3 pos)
    {

        int frame = 30;
        animationController.playWalk();
        float deltax = (pos.x - this.transform.position.x) / frame;
        for (int i = 0; i < frame; i++)
        {
            this.transform.position += Vector3.right * deltax;
            yield return null;
        }


        animationController.playIdle();
    }
}
