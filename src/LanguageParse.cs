/*
 * Defines interface-text tables as Unity assets. Each ScriptableObject holds an array of rows
 * carrying an id, an index, an item string, display content, a font name and an integer font size.
 * The three table classes share one layout and the same OnEnable guard that swaps a null array for
 * an empty one. LanguageItemData repeats the row fields without the id and without serialization
 * attributes, so it works as a plain in-memory record that Unity does not save.
 */
using UnityEngine;

[System.Serializable]
public class DeYu : ScriptableObject
{
	public DeYuData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	/// <summary>
	/// Uses the same null-to-empty guard as the tips tables; a loaded asset whose array is already
	/// present keeps its rows.
	/// </summary>
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new DeYuData[0];
		}
	}
}

[System.Serializable]
public class DeYuData
{
	/// <summary>
	/// Unity stores each field below under its own name because of [SerializeField]; renaming one
	/// loses that column's values in assets already saved.
	/// </summary>
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string content;
	[SerializeField]
	private string font;
	/// <summary>
	/// Size is a plain int here, whereas the enemy tables pack font and size into one
	/// comma-separated string and parse it on each call.
	/// </summary>
	[SerializeField]
	private int fontsize;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Content { get { return content; } set { content = value; } }
	public string Font { get { return font; } set { font = value; } }
	public int Fontsize { get { return fontsize; } set { fontsize = value; } }
}

[System.Serializable]
public class EnLanguage : ScriptableObject
{
	public EnLanguageData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new EnLanguageData[0];
		}
	}
}

[System.Serializable]
public class EnLanguageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string content;
	[SerializeField]
	private string font;
	[SerializeField]
	private int fontsize;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Content { get { return content; } set { content = value; } }
	public string Font { get { return font; } set { font = value; } }
	public int Fontsize { get { return fontsize; } set { fontsize = value; } }
}

[System.Serializable]
public class FaYu : ScriptableObject
{
	public FaYuData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new FaYuData[0];
		}
	}
}

[System.Serializable]
public class FaYuData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string content;
	[SerializeField]
	private string font;
	[SerializeField]
	private int fontsize;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Content { get { return content; } set { content = value; } }
	public string Font { get { return font; } set { font = value; } }
	public int Fontsize { get { return fontsize; } set { fontsize = value; } }
}

/// <summary>
/// Has no [System.Serializable] and no [SerializeField] fields, so Unity neither saves it in assets
/// nor shows it in the Inspector; it also lacks the ID column of the table rows.
/// </summary>
public class LanguageItemData
{
	private int index;
	private string item;
	private string content;
	private string font;
	private int fontsize;
	
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Content { get { return content; } set { content = value; } }
	public string Font { get { return font; } set { font = value; } }
	public int Fontsize { get { return fontsize; } set { fontsize = value; } }
}
