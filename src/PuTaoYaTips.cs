/*
 * Holds one interface-text table as a Unity asset whose rows carry an id, index, item, content
 * text, font name and integer font size. This is the same layout as the tables in
 * LanguageParse.cs, with OnEnable replacing a null row array by an empty one.
 */
using UnityEngine;

[System.Serializable]
public class PuTaoYa : ScriptableObject
{
	public PuTaoYaData[] dataArray;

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
			dataArray = new PuTaoYaData[0];
		}
	}
}

[System.Serializable]
public class PuTaoYaData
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
