using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Web.Services
{
	/// <summary>
	/// Binds serialized exception types to the types registered through <see cref="Add"/>.
	/// </summary>
	public class ExceptionBinder : SerializationBinder
	{
		private static Dictionary<string, Type> _knownTypes = new Dictionary<string, Type>();

		/// <summary>
		/// Add a type to the map of known types.
		/// </summary>
		/// <param name="type">Type to add.</param>
		public static void Add(Type type)
		{
			_knownTypes[type.FullName] = type;
			return;
		}

		/// <summary>
		/// Controls the process of resolving a possibly different assembly type from the serialized assemblies object type            
		/// to one that is known to the pipeline.
		/// </summary>
		/// <param name="assemblyName">
		/// The name of the serialzed assembie to resolve.
		/// </param>
		/// <param name="typeName">
		/// The type of the object to resolve.
		/// </param>
		/// <returns>
		/// The current bound Type.
		/// </returns>
		public override Type BindToType(string assemblyName, string typeName)
		{
			#if DEBUG
			TraceFormat.Verbose("Attempting to bind for assembly=" + assemblyName + " and type=" + typeName, "ExSerialize");
			#endif

			if (_knownTypes.ContainsKey(typeName) == true)
			{
				Type boundType;

				boundType = _knownTypes[typeName];

				#if DEBUG
				TraceFormat.Verbose("Returning existing bound type [" + boundType.AssemblyQualifiedName + "].", "ExSerialize");	
				#endif

				return (boundType);
			} 

			Type exceptionType = Type.GetType(typeName + ", " + assemblyName, false);

			if (exceptionType != null && typeof(Exception).IsAssignableFrom(exceptionType))
			{
				#if DEBUG
				TraceFormat.Verbose("Returning exception type [" + exceptionType.AssemblyQualifiedName + "].", "ExSerialize");	
				#endif

				return (exceptionType);
			}

			#if DEBUG
			TraceFormat.Verbose("Rejecting unknown type for binding.", "ExSerialize");	
			#endif

			throw new SerializationException("The type [" + typeName + "] from assembly [" + assemblyName + "] is not a known type.");
		}		
	}
}
