namespace QuaneRa.Executor.ListObjectModel
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Collections;
	using System.Reflection;

	// Base class for any list
	public abstract class ListModel
	{
		[XmlAttribute("UName")] public string UName
		{
			get { return uName; }
			set { uName = value; }
		}

		[XmlAttribute("Name")] public string Name
		{
			get { return name; }
			set { name = value; }
		}

		[XmlAttribute("Version")] public string Version
		{
			get { return version; }
			set { version = value; }
		}

		[XmlAttribute("Comment")] public string Comment
		{
			get { return comment; }
			set { comment = value; }
		}

		// Serialize list into XML
		public abstract string Serialize();
		
		//Properties
		private string uName;
		private string name;
		private string version;
		private string comment;

        public ListModel()
        {
        }

		// Deserialize list from XML
		public static ListModel Deserialize(string listXml)
		{
			// Parses the string itself as a whole document; the root element name picks which list
			// type deserializes it.
			XmlTextReader reader = new XmlTextReader(listXml, XmlNodeType.Document, null);
			// No resolver, so external entities and DTDs in the list XML are not fetched.
			reader.XmlResolver = null;
			reader.MoveToContent();
			string elementName = reader.Name;

			// Root names match case-insensitively; an unknown root yields null rather than an
			// exception.
			if (String.Compare(elementName, "ServerList", true) == 0)
				return ServerListModel.Deserialize(reader);

			if (String.Compare(elementName, "StringList", true) == 0)
				return StringListModel.Deserialize(reader);

			if (String.Compare(elementName, "ClientList", true) == 0)
				return ClientListModel.Deserialize(reader);

			if (String.Compare(elementName, "RelationalList", true) == 0)
				return RelationalListModel.Deserialize(reader);

			if (String.Compare(elementName, "DataLinkList", true) == 0)
				return DataLinkListModel.Deserialize(reader);

			if (String.Compare(elementName, "BISList", true) == 0)
				return BISListModel.Deserialize(reader);

			if (String.Compare(elementName, "StructureSelection", true) == 0)
				return StructureSelection.Deserialize(reader);

			else
				return null;
        }

		// Make a deep copy of a list
		public ListModel Clone()
        {
			// Deep copy by round-tripping through XML, so only serialized members survive; a
			// subclass whose XML root is not in Deserialize clones to null.
			return Deserialize(Serialize());
        }

		// Get scanner
		public IListModelScanner GetScanner(bool flatMode, ListScannerCanAdd canBeAddedMethod)
        {
			return new ListModelScanner(this, flatMode, canBeAddedMethod);
        }

		// Get scanner
		public static IListModelScanner GetScanner(StructureSelection structureSelection)
		{
			return new ListModelScanner(structureSelection);
		}

		public IListModelScanner GetScanner(bool flatMode, ListScannerCanAdd canBeAddedMethod, ListScannerCanScan canScanMethod)
        {
			return new ListModelScanner(this, flatMode, canBeAddedMethod, canScanMethod);
        }

		// Check whether the list contains formula type columns
		public bool GetContainsFormula()
        {
			return (InternalGetContainsFormula(this));
        }

		// Recursively check for the presence of values with Type == ValueType.Formula and return a result
		private static bool InternalGetContainsFormula(Object inputObject)
        {
			// Walks public properties by reflection and stops at the first TypedBase whose Type is
			// Formula.
			if (inputObject == null)
            {
				return false;
            }

			if (inputObject is TypedBase)
            {
				// A typed value is a leaf: its own properties are not searched further.
				return (((TypedBase)inputObject).Type == ValueType.Formula);
            }

			PropertyInfo[] props = inputObject.GetType().GetProperties();

			foreach (PropertyInfo prop in props)
            {
				Object result = null;

				// Get the property, exclude collections with more than 1 param 
				try
				{
					// Indexers need arguments and throw here; they are skipped and treated as
					// null.
					result = prop.GetValue(inputObject, null);
				}
				catch (TargetParameterCountException)
				{
				}

				if (result != null)
				{
					// Colletion case
					if (result is ICollection)
					{
						foreach (Object target in (ICollection)result)
						{
							if ((target != null) && InternalGetContainsFormula(target) == true)
								return true;
						}
					}
					else // Value case
					{
						// Property type
						Type propType = result.GetType();

						// Only non-System reference types are descended into, so strings and
						// framework objects are not walked. A cyclic object graph would recurse
						// without end.
						if (propType.IsClass == true && propType.Namespace.StartsWith("System") == false)
						{
							// This is a class but not from the System library,
							// Exclude library classes since they do not contain values
							if (InternalGetContainsFormula(result) == true)
								return true;
						}
					}
				}

            }

			return false;
        }
		

	}


}
