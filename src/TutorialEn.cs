/*
 * Asset holding an array of rows and hidden sheet names; OnEnable replaces a null array with an
 * empty one.
 */
using UnityEngine;

[System.Serializable]
public class TutorialEn:ScriptableObject{
	public TutorialEnData[] dataArray;
	
	[HideInInspector]
	[SerializeField]
	public string SheetName = string.Empty;
	
	[HideInInspector]
	[SerializeField]
	public string WorksheetName = string.Empty;
	
		private void OnEnable()
	{
        if (dataArray == null)
        {
            dataArray = new TutorialEnData[0];
        }
    }
}
