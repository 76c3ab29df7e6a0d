/*
 * Lets a data contract serializer handle types with no known-type entry by writing the type's full
 * name as the contract name and its assembly's simple name as the namespace, then reading them
 * back. With an assembly given, names resolve only from that assembly; without one, Type.GetType
 * searches wherever it can load from.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace EltaNor.Common.ContractHelpers
{
	public class SharedContractResolver : DataContractResolver
	{
		private readonly Assembly _assembly;

		public SharedContractResolver()
		{
			_assembly = null;
		}

		public SharedContractResolver(Assembly assembly)
		{
			_assembly = assembly;
		}

		public override bool TryResolveType(Type dataContractType, Type declaredType, System.Runtime.Serialization.DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
		{
			// The known-type resolver is tried first, and the fallback means this method always
			// reports success.
			if (!knownTypeResolver.TryResolveType(dataContractType, declaredType, null, out typeName, out typeNamespace))
			{
				XmlDictionary dictionary = new XmlDictionary();
				typeName = dictionary.Add(dataContractType.FullName);
				typeNamespace = dictionary.Add(dataContractType.Assembly.GetName().Name);
			}

			return true;
		}

		public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, System.Runtime.Serialization.DataContractResolver knownTypeResolver)
		{
            Type type = knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null);

            if (type == null)
            {
                if (_assembly != null)
                {
                    // A namespace naming any other assembly leaves the type null.
                    if (_assembly.GetName().Name == typeNamespace)
                    {
                        type = _assembly.GetType(typeName);
                    }
                }
                else
                {
                    // Example: name Foo.Bar with namespace Lib becomes "Foo.Bar, Lib";
                    // Type.GetType returns null when it cannot find the type.
                    type = Type.GetType(typeName + ", " + typeNamespace);
                }
            }

            return type;
		}
	}
}
