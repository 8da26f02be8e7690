/*
 * Fills one reward cell with an icon and count text; a count of 0 hides the number and shows the
 * Infinite marker instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentObj : MonoBehaviour
{

    public Image image;

    public Text m_text;

    public GameObject Infinite;
    public void SetImage(Sprite sprite, string text)
    {
        image.sprite = sprite;
        image.SetNativeSize();
        // The fixed 118 by 118 size overrides the native size set above.
        image.rectTransform.sizeDelta = new Vector2(118,118);
        m_text.text = text;
        if (int.Parse(text) == 0)
        {
            m_text.gameObject.SetActive(false);
            Infinite.SetActive(true);
        }
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
}
