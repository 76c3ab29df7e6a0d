using System;
using System.Collections;

namespace AlnoLix.ServerLibrary
{
	//
	// Definition of properties that are available for a certain object type.
	//
	public sealed class DWCoreObjectType
	{
		/// <summary>
		/// Created in the constructor, so it is never null unless the setter is given null before
		/// the type is locked.
		/// </summary>
		private DWCoreProperties  m_properties = null;
		private bool              m_readOnly = false;
		private string            m_name = string.Empty;

		//
		// Constructor
		//
		public DWCoreObjectType (string name)
		{
			m_name       = name;
			m_properties = new DWCoreProperties ();
		}
		//
		// Name of this object type.
		//
		public string Name
		{
			get { return m_name;}
		}
		//
		// Properties that is available for this object type.
		//
		public DWCoreProperties DWCoreProperties
		{
			get {return m_properties;}
			set
			{
				// After SetToReadOnly the assignment is silently ignored and no exception is
				// raised.
				if (!ReadOnly)
				{
					m_properties = value;
				}
			}
		}
		//
		// Is this object read only.
		//
		public bool ReadOnly
		{
			get {return m_readOnly;}
		}
		//
		// Lock all properties in the object.
		//
		internal void SetToReadOnly ()
		{
			m_readOnly = true;
			// Locking cascades, so the collection and each of its properties become read only
			// together.
			m_properties.SetToReadOnly ();
		}
	}

	//
	// List all available properties of a data object for some specific database type.
	//
	public sealed class DWCoreProperties : SortedList
	{
		private bool m_readOnly = false;

		//
		// Get DWCoreProperty based on the name.
		//
		public DWCoreProperty this[string name]
		{
			// Keys are upper-cased on Add, so lookups ignore case. An unknown name returns null,
			// and a null name throws.
			get {return (DWCoreProperty)base [name.ToUpper ()];}
		}
		//
		// Add a property that is available for a data object.
		//
		public override void Add (object key, object value)
		{
			// Once locked, adding is silently skipped, so the list keeps its current entries.
			if (!ReadOnly)
			{
				// Non-string keys are stored unchanged, so the string indexer cannot reach them.
				if (key is string)
				{
					key = ((string)key).ToUpper ();
				}
				base.Add(key, value);
			}
		}
		//
		// Is this object read only.
		//
		public bool ReadOnly
		{
			get {return m_readOnly;}
		}
		//
		// Lock all properties in the object.
		//
		internal void SetToReadOnly ()
		{
			m_readOnly = true;
			// Every value must be a DWCoreProperty, or the cast throws while locking.
			foreach (DictionaryEntry value in this)
			{
				((DWCoreProperty)value.Value).SetToReadOnly ();
			}
		}
	}

	//
	// Class that contains a single available property.
	//
	// Name is the property name of the database field.
	// DataType indicate with what datatype the attribute could have.
	// Length is the maximal length of a string attribute.
	// Nullable indicate if the attribute could be null.
	//
	public sealed class DWCoreProperty
	{
		private int    m_length = 0;
		private bool   m_nullable = false;
		private bool   m_readOnly = false;
		private string m_name = string.Empty;
		private string m_dataType = string.Empty;

		//
		// Constructor.
		//
		public DWCoreProperty (string name, string dataType, int length, bool nullable)
		{
			m_name     = name;
			m_dataType = dataType;
			m_length   = length;
			m_nullable = nullable;
		}
		//
		// Name of the property within a data object.
		//
		public string Name
		{
			get {return m_name;}
		}
		//
		// Name of the data type within the database.
		//
		public string DataType
		{
			get {return m_dataType;}
		}
		//
		// Maximal lenght of the property.
		//
		public int Length
		{
			get {return m_length;}
		}
		//
		// Is this property nullable or not.
		//
		public bool Nullable
		{
			get {return m_nullable;}
		}
		//
		// Is this object read only.
		//
		public bool ReadOnly
		{
			get {return m_readOnly;}
		}
		//
		// Lock this object.
		//
		internal void SetToReadOnly ()
		{
			m_readOnly = true;
		}
	}
}
