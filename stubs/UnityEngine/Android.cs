// Stands in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy):
// there is no Java side here, so every call is accepted and logged, nothing runs, and the answer is default(T),
// except that a Java object is answered with another bridge object (named after the member asked for).
namespace UnityEngine
{
	public class AndroidJavaObject : System.IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("AndroidJavaObject: new " + className + Args(args));
		}

		static string Args(object[] args) { return "(" + (args == null ? "" : string.Join(", ", args)) + ")"; }

		T Answer<T>(string what, string member, object[] args)
		{
			Debug.Log("AndroidJavaObject: " + what + " " + className + "." + member + Args(args));
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member);
			return default(T);
		}

		public void Call(string methodName, params object[] args) { Answer<object>("Call", methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Answer<T>("Call", methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Answer<object>("CallStatic", methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>("CallStatic", methodName, args); }
		public T GetStatic<T>(string fieldName) { return Answer<T>("GetStatic", fieldName, null); }
		public void Dispose() { Debug.Log("AndroidJavaObject: dispose " + className); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public AndroidJavaProxy(string javaInterface) { Debug.Log("AndroidJavaProxy: " + javaInterface); }
	}
}
