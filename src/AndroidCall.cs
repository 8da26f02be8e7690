/*
 * Static bridge from Unity to Java through AndroidJavaClass: the generic Call helpers invoke
 * methods on the current Unity activity, and the ad helpers call static methods on one fixed ad
 * controller class. Each call creates a new Java class handle, so nothing is cached between calls.
 * Only the void CallStatic_ADMob overload returns early in the editor; the other helpers attempt
 * the Java call wherever they run.
 */
using UnityEngine;

public class AndroidCall  {

    public AndroidCall()
    {
        
    }

    public static T Call<T>(string functionName, params object[] parameters)
    {
        // Reads UnityPlayer's static currentActivity field and invokes the named instance method
        // on it with the given arguments.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        return jo.Call<T>(functionName, parameters);
    }

    public static void Call(string functionName, params object[] parameters)
    {
        // The using blocks dispose both Java handles once the call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
        jo.Call(functionName, parameters);

    }


    #region Admob AD 相关接口

    public static bool IsInterstitialLoaded()
    {
        // Always true; the native side is not queried.
        return true;
    }

    public static void ShowInterstitial(string sceneType)
    {
        AndroidJavaClass admobController = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.AdmobController");
        admobController.CallStatic("showInterstitial", sceneType);
    }

    public static bool IsRewardedVideoLoaded()
    {
        AndroidJavaClass admobController = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.AdmobController");
        // True means the native side has a rewarded video ready to show now.
        bool isRV = admobController.CallStatic<bool>("isRewardedVideoLoaded");
        return isRV;
    }

    public static void ShowRewardedVideo(string sceneType)
    {
        AndroidJavaClass admobController = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.AdmobController");
        admobController.CallStatic("showRewardedVideo", sceneType);
    }

    /// <summary>
    /// 调用安卓AD静态，有返回值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="funName"></param>
    /// <param name="funParam"></param>
    /// <returns></returns>
    public static T CallStatic_ADMob<T>(string funName, params string[] funParam)
    {
        AndroidJavaClass admobController = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.AdmobController");
        // The parameters are declared as a string array, so every argument reaches Java as a
        // string.
        return admobController.CallStatic<T>(funName, funParam);
    }

    /// <summary>
    /// 调用安卓AD静态，无返回值
    /// </summary>
    /// <param name="funName"></param>
    /// <param name="funParam"></param>
    public static void CallStatic_ADMob(string funName, params string[] funParam)
    {
        // Returns in the editor, where there is no Java side; the returning overload above has no
        // such guard.
        if (Application.isEditor)
        {
            return;
        }
        AndroidJavaClass admobController = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.AdmobController");
        admobController.CallStatic(funName, funParam);
    }

    #endregion

    #region 商店开启关闭
    /// <summary>
    /// 参见后台 SwitchEnrty
    /// </summary>
    public static bool StoreWorked()
    {
        // Off Android the store is reported as closed; on Android the native switch named
        // pay_estimate decides.
        if (Application.platform == RuntimePlatform.Android)
        {
            bool storeState = false;
            storeState = CallStatic_ADMob<bool>("getSwitchEntryState", "pay_estimate");
            return storeState;
        }
        return false;
    }
    #endregion
}
