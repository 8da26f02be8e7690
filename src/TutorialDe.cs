/*
 * Asset holding an array of rows and hidden sheet names; OnEnable turns a null array into an empty
 * one.
 */
using UnityEngine;

[System.Serializable]
public class TutorialDe:ScriptableObject{
	public TutorialDeData[] dataArray;
	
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
            dataArray = new TutorialDeData[0];
        }
    }
}
