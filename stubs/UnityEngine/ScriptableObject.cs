// Stands in for UnityEngine.ScriptableObject: data assets made from script classes.
using System;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		// Unity sends Awake and OnEnable to a new instance.
		internal void Enable()
		{
			Engine.Call(this, "Awake");
			Engine.Call(this, "OnEnable");
		}

		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.Enable();
			return so;
		}
	}
}
