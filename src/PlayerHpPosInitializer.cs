/*
 * Places this UI element over the world object tagged PlayerHpInWorld. Update looks for that
 * object each frame until it appears, then converts its position to a screen point through
 * GameUITool and maps that point into the parent RectTransform's local space with the UICam
 * camera. The position is set once and never updated afterwards.
 */
using UnityEngine;

public class PlayerHpPosInitializer : MonoBehaviour {

    GameObject HpPosInWorld;
    Camera UICam;
    Camera m_MainCamera;
    bool hasInited = false;
    // Use this for initialization
    void Start () {

     

    }

    // Update is called once per frame
    void Update () {
        if (HpPosInWorld != null) return;
        HpPosInWorld = GameObject.FindWithTag("PlayerHpInWorld");

        if (HpPosInWorld != null && !hasInited)
        {
            hasInited = true;
            Debug.Log(HpPosInWorld.name);
            var p = GameUITool.WorldPoint2ScreenPoint(HpPosInWorld.transform);
            Vector2 localPos = Vector2.zero;
            UICam = GameObject.FindWithTag("UICam").GetComponent<Camera>();
            m_MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(transform.parent.GetComponent<RectTransform>(), p, UICam, out localPos);

            transform.localPosition = localPos;
        }
    }
}
