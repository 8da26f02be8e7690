/*
 * On Start, writes one error-level entry to the Android log through android.util.Log.
 */
using UnityEngine;

public class AndroidSDKCall : MonoBehaviour
{
	void Start ()
	{
		AndroidJavaClass jcLog = new AndroidJavaClass("android.util.Log");
		jcLog.CallStatic<int>("e", "UnityAndroidTest", "ErrorTest");
	}
	
	void Update ()
	{
		
	}

	public void AndroidPrxy()
	{
		
	}

	class DateCallBack : AndroidJavaProxy
	{
		public DateCallBack(string javaInterface) : base(javaInterface)
		{
			
		}
	}
}
