/*
 * Keeps loading-tip tables as Unity assets. Each ScriptableObject wraps an array of rows holding a
 * single string, and every table class repeats the same shape with only its row type changed. Rows
 * keep their text in a private serialized field behind a read-write property. Each table's
 * OnEnable replaces a null array with an empty one, so readers can iterate without a null check.
 */
using UnityEngine;

/// <summary>
/// DeTips is the pattern every tips table in this file copies: an asset object holding the rows,
/// plus two hidden strings.
/// </summary>
[System.Serializable]
public class DeTips : ScriptableObject
{
	/// <summary>
	/// Public, and therefore serialized by Unity; after OnEnable it holds zero or more rows rather
	/// than null, unless other code later assigns null.
	/// </summary>
	public DeTipsData[] dataArray;

	/// <summary>
	/// [HideInInspector] keeps this and WorksheetName out of the Inspector while they are still
	/// saved with the asset; nothing in these classes reads either.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	/// <summary>
	/// Unity calls OnEnable when the asset is created or loaded; a deserialized array, even an
	/// empty one, is left as is, and only a null one is replaced.
	/// </summary>
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new DeTipsData[0];
		}
	}
}

[System.Serializable]
public class DeTipsData
{
	/// <summary>
	/// Unity saves this private field only because of [SerializeField], under the field's name; the
	/// Tips property is not serialized, so renaming the field drops the text stored in existing
	/// assets.
	/// </summary>
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class EnTips : ScriptableObject
{
	public EnTipsData[] dataArray;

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
			dataArray = new EnTipsData[0];
		}
	}
}

[System.Serializable]
public class EnTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class FaTips : ScriptableObject
{
	public FaTipsData[] dataArray;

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
			dataArray = new FaTipsData[0];
		}
	}
}

[System.Serializable]
public class FaTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class PuTaoYaTips : ScriptableObject
{
	public PuTaoYaTipsData[] dataArray;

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
			dataArray = new PuTaoYaTipsData[0];
		}
	}
}

[System.Serializable]
public class PuTaoYaTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class TuerQiTips : ScriptableObject
{
	public TuerQiTipsData[] dataArray;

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
			dataArray = new TuerQiTipsData[0];
		}
	}
}

[System.Serializable]
public class TuerQiTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class XiBanYaTips : ScriptableObject
{
	public XiBanYaTipsData[] dataArray;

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
			dataArray = new XiBanYaTipsData[0];
		}
	}
}

[System.Serializable]
public class XiBanYaTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class ZhFanTips : ScriptableObject
{
	public ZhFanTipsData[] dataArray;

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
			dataArray = new ZhFanTipsData[0];
		}
	}
}

[System.Serializable]
public class ZhFanTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}

[System.Serializable]
public class ZhTips : ScriptableObject
{
	public ZhTipsData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
	/// <summary>
	/// With the empty fallback, dataArray.Length is 0 and a foreach over it runs no iterations
	/// instead of throwing NullReferenceException.
	/// </summary>
	private void OnEnable()
	{
		if ( dataArray == null )
		{
			dataArray = new ZhTipsData[0];
		}
	}
}

[System.Serializable]
public class ZhTipsData
{
	[SerializeField]
	private string tips;
	
	public string Tips { get { return tips; } set { tips = value; } }
}
