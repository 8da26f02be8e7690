/*
 * Static UI helpers for tweening, activation, coordinate conversion, hierarchy search, number
 * rolling and opening the lose panel, plus an instance coroutine that sends copies of an object
 * toward a target one after another. The static methods share no state; each works only on its
 * arguments and on scene objects found at call time. The flying-object helper is protected and
 * instance-based because it needs StartCoroutine on a live component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public delegate void ActionOfGame();
public enum JumpWay
{
    /// <summary>
    /// 使用协程
    /// </summary>
    Coroutine,
    /// <summary>
    /// 使用动画事件
    /// </summary>
    Animation,
    /// <summary>
    /// 使用延时调用
    /// </summary>
    Invoke
}
public class GameUITool : MonoBehaviour
{

    private readonly float AspectFactor = 3.2f;
    //UI上的物体飞

    public static void FlyToTarget(Transform image, Transform target, Action action)
    {
        Sequence seq = DOTween.Sequence();
        // Moving and shrinking to half scale run together for 0.5 seconds, with OutCubic set on
        // the whole sequence; action runs once both finish.
        seq.Append(image.transform.DOMove(target.position, 0.5f)).Join(image.transform.DOScale(0.5f, 0.5f)).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            action();
        });
    }

    public static void SetActive(bool active, params GameObject[] gameObjects)
    {
        for (int i = 0; i < gameObjects.Length; i++)
        {
            // Null entries, which in Unity also covers destroyed objects, are skipped so callers
            // can pass optional references.
            if (gameObjects[i] == null)
                continue;
            else
                gameObjects[i].SetActive(active);
        }
    }

    public static Vector2 WorldPoint2ScreenPoint(Transform transform)
    {
        // Projects through Camera.main, so it needs a camera tagged MainCamera.
        return RectTransformUtility.WorldToScreenPoint(Camera.main, transform.position);
    }



    public static void Log(string str)
    {
        Debug.Log("<color=Cyan>" + str + "</color>");
    }

    /// <summary>
    /// 空间摄像机到空间uGUI摄像机坐标转换
    /// </summary>
    /// <param name="ui">uGUI组件Transform</param>
    /// <param name="cam">场景摄像机</param>
    /// <param name="yoursRectInOverlayCanvas">所在画布的RectTransfrom</param>
    /// <returns>空间uGUI摄像机坐标点</returns>
    public static Vector2 ScreenSpaceCam2ScreenSpaceOverlay(Transform ui, Camera cam, RectTransform yoursRectInOverlayCanvas)
    {
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(cam, ui.position);
        Vector2 localPos = Vector2.zero;
        // A null camera is the form used for a Screen Space Overlay canvas, giving a point in the
        // overlay rect's local space.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(yoursRectInOverlayCanvas, screenPos, null, out localPos);
        return localPos;
    }

    internal static void SetRectPosAndSize(GameObject rect, Vector2 pos, Vector2 size)
    {
        rect.transform.localPosition = pos;
        // A zero size means keep the current size and only move.
        if (size == Vector2.zero)
            return;

        rect.GetComponent<RectTransform>().sizeDelta = size;
    }



    /// <summary>
    /// 当使用通用UI框架的时候，在GameScene里放一个Uiname脚本，将面板里这个变量和GameScene这个物体设置为相同就可以根据名字找到GameScene里对应的部件了。
    /// 不用任何层次引用 好处是层次结构变化的框架代码丝毫不用改变
    /// 
    /// 找到的一定是激活的物体，如果没有激活可能获取组件会报错。
    /// </summary>
    public static Transform Find(GameObjectIdentifier.IDName Name)
    {
        //声明一个数组，把场景下面的所有Uiname脚本存储到数组
        GameObjectIdentifier[] uinames = CanvasRoot.Instance.GetComponentsInChildren<GameObjectIdentifier>(true);
        //找这部分代码
        Transform tran = null;
        // The search includes inactive objects and returns the first match in hierarchy order, or
        // null when none has that IDName.
        foreach (GameObjectIdentifier uiname in uinames)
        {
            if (uiname.m_name == Name)
            {
                tran = uiname.transform;
                break;
            }
        }
        return tran;
    }

    public static void OpenLose()
    {
        BeforeFightingUI over = GameObject.FindObjectOfType<BeforeFightingUI>();
        over.ShowGameEnd(() =>
        {
            WinLosePaneCallBack panel = null;
            // FindObjectsOfTypeAll also reaches inactive objects; because the loop keeps
            // overwriting, the last panel with PanelID 0 wins, and if none has that ID, panel
            // stays null.
            WinLosePaneCallBack[] callbacks = Resources.FindObjectsOfTypeAll<WinLosePaneCallBack>();
            foreach (var item in callbacks)
            {
                if (item.PanelID == 0)
                    panel = item;
            }
            panel.OpenLose().PopOutObjects();
        });

    }

    /// <summary>
    /// 获取场景内的所有目标，即使它们未激活
    /// </summary>
    public static T[] FindObjectsInScene<T>() where T : MonoBehaviour
    {
        List<T> results = new List<T>();

        foreach (var res in Resources.FindObjectsOfTypeAll<T>())
        {
            // Objects whose scene has no root objects, such as prefab assets, are left out so only
            // scene instances are returned.
            if (res.gameObject.scene.rootCount == 0)
            {
                continue;
            }

            results.Add(res);
        }

        return results.ToArray();
    }


    /// <summary>
    /// 获取场景内的第一个目标，即使它未激活
    /// </summary>
    public static T FindObjectInScene<T>() where T : MonoBehaviour
    {
        List<T> results = new List<T>();

        foreach (var res in Resources.FindObjectsOfTypeAll<T>())
        {
            if (res.gameObject.scene.rootCount == 0)
            {
                continue;
            }

            results.Add(res);
        }

        // Needs at least one scene instance; with none, indexing the empty list throws.
        return results[0];
    }

    /// <summary>
    /// 数字滚动到目标值
    /// </summary>
    public static void RollingNumber(Text text, int endValue)
    {
        // Text holding a fraction such as 3/10 cannot be parsed, so the roll starts from 0
        // instead; any other non-numeric text still makes int.Parse throw.
        if (string.IsNullOrEmpty(text.text) || text.text.Contains("/"))
        {
            text.text = "0";
        }

        int textV = int.Parse(text.text);
        // Example: from 120 with endValue 1500000, the text rolls up to 999999 over 0.5 seconds;
        // negative targets roll to 0.
        int clampedEnd = Mathf.Clamp(endValue, 0, 999999);

        DOTween.To(() => textV, x => textV = x, clampedEnd, 0.5f).OnUpdate(() =>
        {
            text.text = textV.ToString();
        });
    }

    /// <summary>
    /// 让金币一枚一枚飞到指定位置
    /// </summary>
    protected void MoreFlyingGameobject(GameObject obj, Vector3 startPos, int num, Vector3 target, float time, int assetType = 21, bool isSingleImage = false)
    {

        Queue<GameObject> flying = new Queue<GameObject>();
        if (!isSingleImage)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject go = Instantiate(obj, GameObject.Find("Canvas").transform);
                go.transform.SetAsLastSibling();

                // Unless isSingleImage is set, the prefab needs a child that has its own child,
                // and that grandchild is hidden on every copy.
                go.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                go.transform.position = startPos;
                go.gameObject.SetActive(true);

                flying.Enqueue(go);
            }
        }
        else
        {
            for (int i = 0; i < num; i++)
            {
                GameObject go = Instantiate(obj, GameObject.Find("Canvas").transform);
                go.transform.SetAsLastSibling();
                go.transform.position = startPos;
                go.gameObject.SetActive(true);

                flying.Enqueue(go);
            }
        }
        // assetType is the sound AudioManager plays as each copy arrives.
        StartCoroutine(FlyOneByOne(flying, 0.3f, target, time, assetType));
    }

    private IEnumerator FlyOneByOne(Queue<GameObject> flying, float intervalTime, Vector3 target, float time, int assetType)
    {
        while (flying.Count > 0)
        {
            GameObject flyObject = flying.Dequeue();

            Sequence move_scale = DOTween.Sequence();
            move_scale.Append(flyObject.transform.DOMove(target, time))
                .OnComplete(() =>
                {
                    AudioManager.Instance.Play(assetType);
                    Destroy(flyObject);
                });
            // Launches are spaced by intervalTime divided by 5; with 0.3 that is 0.06 seconds, so
            // five copies start within 0.24 seconds.
            yield return new WaitForSeconds(intervalTime / 5);
        }

    }


}
