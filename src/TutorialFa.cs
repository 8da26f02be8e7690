/*
 * Asset holding an array of rows and hidden sheet names; OnEnable turns a null array into an empty
 * one.
 */
using UnityEngine;

[System.Serializable]
public class TutorialFa:ScriptableObject{
	public TutorialFaData[] dataArray;
	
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
            dataArray = new TutorialFaData[0];
        }
    }
}
