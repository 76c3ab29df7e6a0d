using System;
using System.Reflection;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Utils
{
	/// <summary>
	/// Used to get and set private fields and methods via reflection
	/// </summary>
	/// <typeparam name="T">The type for the object to access</typeparam>
	public class Reflector<T> where T : class
	{
		private readonly T _innerObject;

		/// <summary>
		/// If the object is not a T, the wrapped object is null and every later member access
		/// throws a NullReferenceException.
		/// </summary>
		public Reflector(object innerObject)
		{
			_innerObject = innerObject as T;
		}

		/// <summary>
		/// Gets the wrapped object
		/// </summary>
		public T InnerObject
		{
			get { return _innerObject; }
		}

		/// <summary>
		/// Defaults to a private instance field.
		/// </summary>
		public TV GetFieldValue<TV>(string name)
		{
			return GetFieldValue<TV>(name, false, true);
		}

		public TV GetFieldValue<TV>(string name, bool isStatic, bool isPrivate)
		{
			var objTp = _innerObject.GetType();

			// Only one visibility is searched; a public field cannot be found with isPrivate true,
			// and the reverse also holds.
			FieldInfo fieldInfo = objTp.GetField(name, GetBindingFlags(isStatic, isPrivate));
			if (fieldInfo != null)
			{
				// The cast throws InvalidCastException if the field's type does not match TV.
				return (TV) fieldInfo.GetValue(_innerObject);
			}

			throw new InvalidMemberException(name);
		}

		public TV GetIndexerValue<TV>(object index)
		{
			return GetIndexerValue<TV>(index, true);
		}

		public TV GetIndexerValue<TV>(object index, bool isPrivate)
		{
			// An indexer is reached through its compiler-generated getter, "get_Item", with one
			// index argument.
			return (TV) CallMethod("get_Item", false, isPrivate, index);
		}

		/// <summary>
		/// Gets the value of the private property defined by the specified 'name'
		/// </summary>
		public TV GetPropertyValue<TV>(string name)
		{
			// Defaults to a private instance property.
			return GetPropertyValue<TV>(name, false, true);
		}

		/// <summary>
		/// Looks up only public instance properties; false means no such property or getter was
		/// found. Exceptions thrown by the getter itself still propagate.
		/// </summary>
		public bool GetPropertyValue<TV>(string name, out TV result)
		{
			result = default(TV);
			try
			{
				result = GetPropertyValue<TV>(name, false, false);
			}
			catch (InvalidMemberException)
			{
				return false;
			}
			return true;
		}

		public TV GetPropertyValue<TV>(string name, bool isStatic, bool isPrivate)
		{
			var objTp = _innerObject.GetType();

			PropertyInfo fieldInfoPub = objTp.GetProperty(name, GetBindingFlags(isStatic, isPrivate));
			if (fieldInfoPub != null)
			{
				// The public accessor is tried first, then a non-public one, so a public property
				// with a private getter still works.
				MethodInfo methodInfo = fieldInfoPub.GetGetMethod() ?? fieldInfoPub.GetGetMethod(true);
				if (methodInfo != null)
				{
					return (TV) methodInfo.Invoke(_innerObject, null);
				}
			}

			throw new InvalidMemberException(name);
		}

		/// <summary>
		/// Public instance properties only; false means the property or its setter is missing.
		/// </summary>
		public bool SetPropertyValue<TV>(string name, TV value)
		{
			try
			{
				SetPropertyValue(name, value, false, false);
			}
			catch (InvalidMemberException)
			{
				return false;
			}
			return true;
		}

		public void SetPropertyValue<TV>(string name, TV value, bool isStatic, bool isPrivate)
		{
			var objTp = _innerObject.GetType();

			PropertyInfo fieldInfoPub = objTp.GetProperty(name, GetBindingFlags(isStatic, isPrivate));
			if (fieldInfoPub != null)
			{
				// The same lookup order as for getters: a public setter first, then a non-public
				// one.
				MethodInfo methodInfo = fieldInfoPub.GetSetMethod() ?? fieldInfoPub.GetSetMethod(true);
				if (methodInfo != null)
				{
					methodInfo.Invoke(_innerObject, new object[] {value});
					return;
				}
			}

			throw new InvalidMemberException(name);
		}

		public object CallMethod(string name)
		{
			return CallMethod(name, false, true);
		}

		/// <summary>
		/// Calls the method defined by the specified 'name'
		/// </summary>
		/// <param name="name"></param>
		public object CallMethod(string name, bool isStatic, bool isPrivate)
		{
			return CallMethod(name, isStatic, isPrivate, (object[]) null);
		}

		/// <summary>
		/// Calls the method defined by the specified 'name' with a single parameter
		/// </summary>
		/// <param name="name"></param>
		/// <param name="parameter">The paramter value to the method</param>
		public object CallMethod(string name, object parameter)
		{
			return CallMethod(name, false, true, parameter);
		}

		/// <summary>
		/// The value is wrapped in a one-element array, so a null parameter is passed as a single
		/// null argument and not as "no arguments".
		/// </summary>
		public object CallMethod(string name, bool isStatic, bool isPrivate, object parameter)
		{
			return CallMethod(name, isStatic, isPrivate, new[] {parameter});
		}

		/// <summary>
		/// Calls the method defined by the specified 'name' with an array of parameters
		/// </summary>
		/// <param name="name"></param>
		/// <param name="parameters">The parameter values to the method</param>
		public object CallMethod(string name, object[] parameters)
		{
			return CallMethod(name, false, true, parameters);
		}

		public object CallMethod(string name, bool isStatic, bool isPrivate, object[] parameters)
		{
			var objTp = _innerObject.GetType();

			// GetMethod without parameter types throws AmbiguousMatchException when the name is
			// overloaded; use the overload that takes types in that case.
			var methodInfo = objTp.GetMethod(name, GetBindingFlags(isStatic, isPrivate));
			if (methodInfo != null)
			{
				return methodInfo.Invoke(_innerObject, parameters);
			}
			throw new InvalidMemberException(name);
		}

		/// <summary>
		/// The parameter types select one overload out of several with the same name.
		/// </summary>
		public object CallMethod(string name, bool isStatic, bool isPrivate, object[] parameters, Type[] parametersTypes)
		{
			var objTp = _innerObject.GetType();

			var methodInfo = objTp.GetMethod(name, GetBindingFlags(isStatic, isPrivate), null, parametersTypes, null);
			if (methodInfo != null)
			{
				return methodInfo.Invoke(_innerObject, parameters);
			}
			throw new InvalidMemberException(name);
		}

		/// <summary>
		/// Utility method to set the binding flags
		/// </summary>
		/// <param name="isStatic">Is method or property static</param>
		/// <param name="isPrivate">Is method or property private visibility</param>
		private static BindingFlags GetBindingFlags(bool isStatic, bool isPrivate)
		{
			BindingFlags flags = BindingFlags.Default;
			if (isStatic)
			{
				flags |= BindingFlags.Static;
			}
			else
			{
				flags |= BindingFlags.Instance;
			}

			if (isPrivate)
			{
				flags |= BindingFlags.NonPublic;
			}
			else
			{
				flags |= BindingFlags.Public;
			}

			return flags;
		}
	}
}
