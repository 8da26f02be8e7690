/*
 * Forwards level, purchase and design events to static methods of a Java class through
 * AndroidJavaClass. Every public method with a body does nothing unless the platform is Android.
 * Each forwarded call creates a fresh class handle and disposes of it afterward.
 */
using UnityEngine;

namespace FenreVik
{
    public class AreAnalyticsUnityClient
    {   
			
		public static void StartLevel(string level) {
			if (RuntimePlatform.Android == Application.platform) {
				CallStatic("StartLevel", new object[]{level});
			}				
			
		}
		
		public static void FailLevel(string level) {
			if (RuntimePlatform.Android == Application.platform) {
				CallStatic("FailLevel", new object[]{level});
			}			
			
		}
		
		public static void FinishLevel(string level) {
			if (RuntimePlatform.Android == Application.platform) {
				CallStatic("FinishLevel", new object[]{level});
			}			
			
		}
		
		public static void BugGoods(string productID, int _number, double _price)
		{
			if (RuntimePlatform.Android == Application.platform) 
			{
				// Count and price are sent as strings, and the double is formatted with the
				// current culture's number format.
				string number = _number+"";
				string price = _price+"";

				CallStatic("BugGoods", new object[]{productID, number, price});
            }
		}
		
		
		
		/**
		GAME SPECIFICATION STUFFS BELOW
		**/
		public static void OnPlayerLevel(int level) {
		}
		
		
		
		public static void BrameroDesignEvent(string eventId, int eventValue) {
			if (RuntimePlatform.Android == Application.platform) {
				// Both event overloads call the same Java method, with or without the integer
				// value.
				CallStatic("FenreVikOnEvent", new object[]{eventId, eventValue});

			}
		}
		
		public static void AresDesignEvent(string eventId) { BrameroDesignEvent(eventId); }

		public static void BrameroDesignEvent(string eventId) {
			if (RuntimePlatform.Android == Application.platform) {
                CallStatic("FenreVikOnEvent", new object[] {eventId});
            }
		}

        private static T CallStatic<T>(string functionName, params object[] parameters)
        {
            using (AndroidJavaClass androidClass = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.FenreVikAndroidClass"))
            {
                return androidClass.CallStatic<T>(functionName, parameters);
            }
        }

        private static void CallStatic(string functionName, params object[] parameters)
        {
            // The using statement disposes of the Java class handle after the single call.
            using (AndroidJavaClass androidClass = new AndroidJavaClass("magic.vs.monster.brickbreaker.bobble.free.android.FenreVikAndroidClass"))
            androidClass.CallStatic(functionName, parameters);
        }
    }
}
