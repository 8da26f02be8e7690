/*
 * Holds one sheet of text rows as an asset: an array of rows, each with an id, index, item,
 * content, font and font size, plus sheet and worksheet names kept hidden from the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ZhFanLanguage:ScriptableObject{
	public ZhFanLanguageData[] dataArray;
	
	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
		private void OnEnable()
	{
        // A new or empty asset gets a zero-length array, so readers can loop over dataArray
        // without a null check.
        if (dataArray == null)
        {
            dataArray = new ZhFanLanguageData[0];
        }
    }
}

[System.Serializable]
public class ZhFanLanguageData{

    /// <summary>
    /// SerializeField lets Unity save the private fields while the properties give access to them.
    /// </summary>
    [SerializeField]
    private string id;
    public string ID
    {
      get { return id; }
      set { id = value; }
    }

    [SerializeField]
    private int index;
    public int Index
    {
      get { return index; }
      set { index = value; }
    }

    [SerializeField]
    private string item;
    public string Item
    {
      get { return item; }
      set { item = value; }
    }

    [SerializeField]
    private string content;
    public string Content
    {
      get { return content; }
      set { content = value; }
    }

    [SerializeField]
    private string font;
    public string Font
    {
      get { return font; }
      set { font = value; }
    }

    [SerializeField]
    private int fontsize;
    public int Fontsize
    {
      get { return fontsize; }
      set { fontsize = value; }
    }

}
