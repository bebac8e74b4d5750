// Stand-in for the Unity engine: the Java bridge (AndroidJavaClass/AndroidJavaObject calls go to EngineHost.JavaCall)
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_className;
		public AndroidJavaObject(string className) { m_className = className; }

		internal static object Send(string cls, string method, object[] args)
		{
			Func<string, string, object[], object> f = EngineHost.JavaCall;
			return f == null ? null : f(cls, method, args ?? new object[0]);
		}
		internal static T As<T>(object r)
		{
			if (r == null) return default(T);
			if (r is T t) return t;
			try { return (T)Convert.ChangeType(r, typeof(T)); }
			catch (Exception) { Debug.LogError("Java call result " + r + " is not a " + typeof(T).Name); return default(T); }
		}
		public void Call(string methodName, params object[] args) { Send(m_className, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return As<T>(Send(m_className, methodName, args)); }
		public T GetStatic<T>(string fieldName) { return As<T>(Send(m_className, fieldName, new object[0])); }
		/// <summary>
		/// Dispose does nothing here, unlike Unity, where it releases the Java object reference.
		/// </summary>
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
