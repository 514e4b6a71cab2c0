// Stand-in for Unity's bridge to Java (AndroidJavaObject, AndroidJavaClass): a Java class name is
// looked up as a C# class of the same full name in stubs/, and calls go to its members by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly Type type;
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args)
		{
			type = Lookup(className);
			instance = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
		}

		internal AndroidJavaObject(Type type, object instance)
		{
			this.type = type;
			this.instance = instance;
		}

		internal static Type Lookup(string className)
		{
			return typeof(AndroidJavaObject).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		static object Unwrap(object arg)
		{
			return arg is AndroidJavaObject o ? o.instance : arg;
		}

		static T Wrap<T>(object result)
		{
			return typeof(T) == typeof(AndroidJavaObject) && result != null ? (T)(object)new AndroidJavaObject(result.GetType(), result) : (T)result;
		}

		object Run(string methodName, object[] args)
		{
			BindingFlags flags = BindingFlags.Public | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
			// Unlike Unity, which builds a JNI signature from the argument types, this takes the
			// first public method with that name and argument count, choosing static members only
			// when no instance is held, even for CallStatic.
			MethodInfo method = type.GetMethods(flags).FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length)
				?? throw new Exception("java.lang.NoSuchMethodError: " + type.FullName + "." + methodName);
			return method.Invoke(instance, args.Select(Unwrap).ToArray());
		}

		public void Call(string methodName, params object[] args)
		{
			Run(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return Wrap<T>(Run(methodName, args));
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return Wrap<T>(Run(methodName, args));
		}

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)
				?? throw new Exception("java.lang.NoSuchFieldError: " + type.FullName + "." + fieldName);
			return Wrap<T>(field.GetValue(null));
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(Lookup(className), null)
		{
		}
	}
}
