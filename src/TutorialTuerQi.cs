/*
 * Asset holding an array of rows plus hidden sheet names; OnEnable replaces a null array with an
 * empty one.
 */
using UnityEngine;

[System.Serializable]
public class TutorialTuerQi:ScriptableObject{
	public TutorialTuerQiData[] dataArray;
	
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
            dataArray = new TutorialTuerQiData[0];
        }
    }
}
