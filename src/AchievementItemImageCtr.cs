using UnityEngine;
using UnityEngine.UI;

public class AchievementItemImageCtr : MonoBehaviour
{
	public Sprite[] sprites;
	Image image;
	public Transform parent;
	void Awake()
	{
		image = GetComponent<Image>();
	}
	// Use this for initialization
	void Start()
	{
		image.sprite = sprites[parent.GetSiblingIndex()-1];
		image.SetNativeSize();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
