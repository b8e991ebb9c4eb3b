// A stand-in for the Unity engine's bridge to Java on an Android device. It reaches, by name, the stand-in classes of
// the device in AndroidDevice.cs, whose classes, methods and fields are named as in Java.
using System;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly Type type;
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args) {
			type = Find(className);
			instance = Activator.CreateInstance(type, Unwrap(args));
		}

		internal AndroidJavaObject(Type type, object instance) {
			this.type = type;
			this.instance = instance;
		}

		internal static Type Find(string className) => typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);

		public T Call<T>(string methodName, params object[] args) => Invoke<T>(methodName, instance, args);
		public T CallStatic<T>(string methodName, params object[] args) => Invoke<T>(methodName, null, args);
		public T Get<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(instance));
		public T GetStatic<T>(string fieldName) => Wrap<T>(type.GetField(fieldName).GetValue(null));

		T Invoke<T>(string methodName, object target, object[] args) =>
			Wrap<T>(type.GetMethod(methodName).Invoke(target, BindingFlags.DoNotWrapExceptions, null, Unwrap(args), null));

		static object[] Unwrap(object[] args) => Array.ConvertAll(args, a => a is AndroidJavaObject j ? j.instance : a);

		/// A Java object comes back as an AndroidJavaObject, Java's null as null.
		static T Wrap<T>(object value) => typeof(T) != typeof(AndroidJavaObject) ? (T)value : value == null ? default : (T)(object)new AndroidJavaObject(value.GetType(), value);
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(Find(className), null) { }
	}
}
