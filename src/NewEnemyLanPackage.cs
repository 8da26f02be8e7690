/*
 * Defines enemy-description tables as Unity assets, each ScriptableObject wrapping an array of
 * rows whose classes differ only in name. A row stores id, index, item, desc, attlevel and
 * hplevel, plus three font-info strings, all as strings except index. A font-info string combines
 * a font name and a size as "name,size". The row's GetFont and GetFontSize split a given string at
 * commas and return the first part, or the second part parsed as an int. The two helpers read only
 * their argument, so the caller passes whichever of the three font-info values it needs.
 */
using UnityEngine;

/// <summary>
/// This is the first enemy table; the seven after it repeat this class and its row type under
/// different names, so to keep the tables alike, a layout change must be made in all eight.
/// </summary>
[System.Serializable]
public class NewEnemeyEnLanPackage : ScriptableObject
{
	public NewEnemeyEnLanPackageData[] dataArray;

	/// <summary>
	/// Being public already makes Unity save these strings; [HideInInspector] keeps them out of the
	/// Inspector, and nothing in these classes reads them.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	/// <summary>
	/// Runs when Unity creates or loads the asset and replaces only a null array, so readers can
	/// take dataArray.Length without a null check afterwards.
	/// </summary>
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new NewEnemeyEnLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemeyEnLanPackageData
{
	/// <summary>
	/// id is a string and index an int; no code here checks either for uniqueness, so duplicate ids
	/// or indexes are stored as given.
	/// </summary>
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	/// <summary>
	/// attlevel and hplevel are saved as text, so any caller that needs them as numbers must parse
	/// them itself.
	/// </summary>
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	/// <summary>
	/// The three font-info fields each hold a combined name and size; they are kept raw and only
	/// split when passed to GetFont or GetFontSize.
	/// </summary>
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	/// <summary>
	/// The properties read and write the private fields directly with no checks, so null or any
	/// string assigned through them is stored as is.
	/// </summary>
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	/// <summary>
	/// Returns everything before the first comma: "MainFont,24" gives "MainFont". A value with no
	/// comma comes back whole, extra parts such as "MainFont,24,x" are ignored, and a null argument
	/// throws NullReferenceException from Split.
	/// </summary>
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// Converts the second comma-separated part: "MainFont,24" gives 24, and "MainFont, 24" also
	/// gives 24 because the parse accepts surrounding spaces. With no comma, arr[1] throws
	/// IndexOutOfRangeException; a non-numeric part such as "MainFont,big" throws FormatException.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

/// <summary>
/// Has the same layout and helpers as NewEnemeyEnLanPackage; separate table and row types keep this
/// table's array from holding another table's rows.
/// </summary>
[System.Serializable]
public class NewEnemyDeLanPackage : ScriptableObject
{
	public NewEnemyDeLanPackageData[] dataArray;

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
			dataArray = new NewEnemyDeLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyDeLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	/// <summary>
	/// Split cuts at every comma, so a font name that itself contains a comma is truncated:
	/// "A,B,20" returns "A", and GetFontSize on it would read "B" and throw FormatException.
	/// </summary>
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// Splits the string again instead of sharing GetFont's result, so reading both name and size
	/// parses the string twice, once per call.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

[System.Serializable]
public class NewEnemyFaLanPackage : ScriptableObject
{
	public NewEnemyFaLanPackageData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	/// <summary>
	/// Unity also calls OnEnable again after scripts reload in the editor, so this guard reruns
	/// each time; it replaces the array only when it is null.
	/// </summary>
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new NewEnemyFaLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyFaLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	/// <summary>
	/// The argument is not trimmed, so " MainFont ,24" returns " MainFont " with its spaces.
	/// </summary>
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// Convert.ToInt32 parses base-10 text; a size beyond int range, such as "F,3000000000", throws
	/// OverflowException rather than wrapping.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

[System.Serializable]
public class NewEnemyPuTaoYaLanPackage : ScriptableObject
{
	public NewEnemyPuTaoYaLanPackageData[] dataArray;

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
			dataArray = new NewEnemyPuTaoYaLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyPuTaoYaLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// A trailing comma, as in "F,", gives an empty second part, which Convert.ToInt32 rejects with
	/// FormatException.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

[System.Serializable]
public class NewEnemyTuerQiLanPackage : ScriptableObject
{
	public NewEnemyTuerQiLanPackageData[] dataArray;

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
			dataArray = new NewEnemyTuerQiLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyTuerQiLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	/// <summary>
	/// Neither helper reads this row's own fields; pass one in explicitly, for example
	/// row.GetFont(row.Descfontinfo) and row.GetFontSize(row.Descfontinfo).
	/// </summary>
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

[System.Serializable]
public class NewEnemyXiBanYaLanPackage : ScriptableObject
{
	public NewEnemyXiBanYaLanPackageData[] dataArray;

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
			dataArray = new NewEnemyXiBanYaLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyXiBanYaLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	/// <summary>
	/// Only ',' separates the parts: "MainFont;24" has no comma, so GetFont returns the whole
	/// string "MainFont;24".
	/// </summary>
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// Nothing bounds the result: "F,-4" returns -4 and "F,0" returns 0 unchanged.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

[System.Serializable]
public class NewEnemyZhFanLanPackage : ScriptableObject
{
	public NewEnemyZhFanLanPackageData[] dataArray;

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
			dataArray = new NewEnemyZhFanLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyZhFanLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// Spaces around the number are accepted, but a space inside it, as in "F,2 4", makes
	/// Convert.ToInt32 throw FormatException.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}

[System.Serializable]
public class NewEnemyZhLanPackage : ScriptableObject
{
	public NewEnemyZhLanPackageData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	/// <summary>
	/// As in the other tables, a null array becomes a zero-length NewEnemyZhLanPackageData array,
	/// so a foreach over dataArray runs no iterations.
	/// </summary>
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new NewEnemyZhLanPackageData[0];
		}
	}
}

[System.Serializable]
public class NewEnemyZhLanPackageData
{
	[SerializeField]
	private string id;
	[SerializeField]
	private int index;
	[SerializeField]
	private string item;
	[SerializeField]
	private string desc;
	[SerializeField]
	private string attlevel;
	[SerializeField]
	private string hplevel;
	[SerializeField]
	private string namefontinfo;
	[SerializeField]
	private string descfontinfo;
	[SerializeField]
	private string attandhpfontinfo;
	
	public string ID { get { return id; } set { id = value; } }
	public int Index { get { return index; } set { index = value; } }
	public string Item { get { return item; } set { item = value; } }
	public string Desc { get { return desc; } set { desc = value; } }
	public string Attlevel { get { return attlevel; } set { attlevel = value; } }
	public string Hplevel { get { return hplevel; } set { hplevel = value; } }
	public string Namefontinfo { get { return namefontinfo; } set { namefontinfo = value; } }
	public string Descfontinfo { get { return descfontinfo; } set { descfontinfo = value; } }
	public string Attandhpfontinfo { get { return attandhpfontinfo; } set { attandhpfontinfo = value; } }
	public string GetFont(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return  arr[0];
	}
	/// <summary>
	/// A leading sign and leading zeros parse too: "F,+018" returns 18.
	/// </summary>
	public int GetFontSize(string fontInfo) {
		string[] arr = fontInfo.Split(','); 
		return System.Convert.ToInt32(arr[1]);
	}
	
}
