/*
 * Scrolls the renderer's main texture sideways at scrollSpeed texture widths per second.
 */
using UnityEngine;

public class uvanim : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.5f;
    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float offset = Time.time * scrollSpeed;
        // Keeps only the fractional part: time 3 with speed 0.5 gives 1.5, which is stored as 0.5.
        offset = offset - Mathf.FloorToInt(offset);
        // Renderer.material gives this renderer its own material copy, so objects sharing the
        // original material don't scroll.
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
    }

}
