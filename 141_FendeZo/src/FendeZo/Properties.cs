using System;
using System.Data ;
using System.Runtime.InteropServices;
using System.Collections ;
using AlnoLix.Tools;


namespace FendeZo
{
	/// <summary>
	/// A Dictionary object that holds the extended properties
	/// of a data object
	/// </summary>
	[Guid("2D5DDA96-FC1E-41bc-8D66-3693F72E6707")]
    [ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.ComponentModel.Description("The property collection object") ]

    public sealed class Properties:DictionaryBase 
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;



		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="root">Root</param>
		internal Properties (Root root)        
		{
			// DictionaryBase exposes Add and Contains only through its explicit IDictionary
			// implementation, so the collection keeps a reference to itself typed as that
			// interface.
			m_diction=this;
			m_Root=root;
		}
		internal Root Root()
		{
			return m_Root;
		}

		/// <summary>
		/// Fetchs the parent object
		/// </summary>
		/// <returns>Parent</returns>
		internal DataObjectBase Parent()
		{			
				return m_Parent;			
		}


		/// <summary>
		/// This wraps the dictionary enumerator so that Current yields the Property value instead
		/// of the DictionaryEntry pair.
		/// </summary>
		public class PropertiesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public PropertiesEnumerator (System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext ();
			}
			public Property Current
			{
				get 
				{
					// Reading Current before MoveNext or after the end makes the underlying
					// enumerator throw InvalidOperationException.
					DictionaryEntry dr=(DictionaryEntry)baseEnumerator.Current;
					return (Property)dr.Value ;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset ();
			}

		}

		/// <summary>
		/// Test if an member with a give key is contained in the collection
		/// </summary>
		/// <param name="key"> as long</param>
		/// <returns>Boolean</returns>
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.")]
		[DispId(300001)]
        public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// EMPTY method, should never executed
		/// Clear was implemented to prevent this method.
		/// The Properties collection will contain all properties
		/// after Refresh is called.
		/// </summary>
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.")]
		[DispId(300002)]
        public void Clear()
		{
			
		}


		/// <summary>
		/// initialize the collection from the parent. 
		/// </summary>
		/// <param name="Parent">the parent object</param>
		[DispId(300003)]
		[System.ComponentModel.Description("Init the collection with the object related to the parent only")]
		public void Init (DataObjectBase Parent)
		{
			try
			{
				// A null Parent keeps the previously stored parent. If none was ever set,
				// GetMembers dereferences a null m_Parent and the error surfaces to the caller as
				// COMTreeException.
				if (Parent!=null) 
				{
					m_Parent=Parent;
				}
				InitializeCollection();
			}
			catch (System.Exception e)
			{
				// Every failure reaches COM callers wrapped in COMTreeException.
				throw new COMTreeException(e);
			}
		}


		/// <summary>
		/// Refresh the colection related to the parent
		/// </summary>
		[DispId(300004)]
		[System.ComponentModel.Description("Refresh the collection of properties")]
		public void Refresh ()
		{
			try
			{
				// Clear is hidden by the empty public method, so base.Clear() is the only way to
				// empty the dictionary here. InitializeCollection loads only when Count is zero,
				// so without this call Refresh would keep the old members and read nothing.
				base.Clear();          
				InitializeCollection();
			}
			catch (System.Exception e)
			{
				throw new COMTreeException(e);
			}
		}


		/// <summary>
		/// Verifies that the collection is empty and if true, fills it from the database
		/// </summary>
		/// <returns>Returns <c>True</c> if the collection was empty and has been filled, <c>False</c> otherwise.</returns>
		private bool InitializeCollection()
        {
            // Loading happens only on an empty collection. A second Init keeps the existing
            // members even when it passes a different parent, and only m_Parent changes. Refresh
            // is the path that reloads.
            if (Count == 0)
            {
                GetMembers();
                return true;
            }
            else
            {
                return false;
            }
        }


		/// <summary>
		/// Fills the collection from DataBase information.
		/// </summary>
		private void GetMembers()
{
    try
    {
        DataTable dt = m_Root.Data.SelectExtendedProperties(
            m_Parent.ObjectType(),
            m_Parent.Identification().ToString().ToUpper());

        if (dt != null && dt.Rows.Count > 0)
        {
            // Only the first row is read, and each column becomes one property named after that
            // column. For example, a row with columns A and B, holding "x" and DBNull, yields
            // properties A="x" and B="" because DBNull.ToString() returns an empty string.
            for (int n = 0; n < dt.Columns.Count; n++)
            {
                string strColumnName = dt.Columns[n].ColumnName;
                string strValue = dt.Rows[0][n].ToString();

                Property objNewMember = CreateMember(strColumnName, strValue);
                if (objNewMember != null)
                {
                    AddMemberToCollection(objNewMember);
                }
            }
        }
    }
    catch (DWCoreDatabaseException ex)
    {
        // ExtendedPropertiesMissing means the object has no extended properties, so it leaves the collection empty
        // instead of failing. Every other database error is rethrown.
        if (ex.ErrorType != DWCoreDatabaseExceptionType.ExtendedPropertiesMissing)
        {
            throw ex;
        }
        // If no properties were found, the collection stays empty
    }
    catch (Exception ex)
    {
        throw ex;
    }
}



		/// <summary>
		/// Adds a Property object to the collection
		/// </summary>
		/// <param name="Obj">The Property object.</param>
		internal void AddMemberToCollection (Property Obj)
		{		
				// Members are keyed by PropertyName. Adding a second member with the same name
				// makes the underlying Hashtable throw ArgumentException.
				m_diction.Add (Obj.PropertyName,Obj);
		}


		/// <summary>
		/// Copies the changed extended properties from the collection members to the database.
		/// </summary>		
		internal void Update()
		{			
			// Item(i) walks the enumerator from the start on every call, so each position costs a
			// scan. The order follows Hashtable enumeration, not load order. Every changed
			// property is written by its own call, and an exception stops the loop with earlier
			// writes already made.
			for (int i = 0; i < Count; i++)
			{
				if (Item(i).Changed)
				{
					try
					{	
						m_Root.Data.UpdateProperty(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper(), Item(i).PropertyName, Item(i).Value);
					}
					catch (System.Exception e)
					{
						throw e;
					}
				}
			}
		}



		/// <summary>
		/// Returns a Property by numeric index. Returns null if no Property with the given index was found.
		/// </summary>
		/// <param name="Index">Index of Property to return.</param>
		/// <returns>A valid Property if the index was found, else null.</returns>
		[DispId(300005)]
		[System.ComponentModel.Description("Returns a Property by numeric Version. Returns null if no User with the given index was found.")]
		public Property Item (int Index)
		{
			
			try
			{
				int nl_En;
				Property User;
				Properties.PropertiesEnumerator en;

				// The index is a position in Hashtable enumeration order, not insertion order, and
				// that order can shift after members are added. A negative index, or one at or
				// above Count, returns null.
				for (nl_En = -1, en = GetEnumerator();(en.MoveNext()); )
				{
					nl_En++;
					User = en.Current;
					if (nl_En == Index)
					{
						return User;
                    }
				}

				return null;
			}
			catch (System.Exception e)
			{
				// Any failure during the scan is wrapped in COMTreeException for COM callers.
				throw new COMTreeException(e);
			}
			
		}

        
		/// <summary>
		/// Returns an enumerator over the Property members.
		/// </summary>
		/// <returns>A valid enumerator for the collection.</returns>
		private PropertiesEnumerator GetEnumerator()
		{
			return new PropertiesEnumerator (base.GetEnumerator());
		}

        
		/// <summary>
		/// Returns a Property by property name. Returns <c>null</c> if no 
		/// Property with the correct property name was found.
		/// </summary>
		/// <param name="PropertyName">As string from database.</param>
		/// <returns>A valid Property with the correct property name, else null.</returns>
		[DispId(300006)]
		[System.ComponentModel.Description("Returns a Property by time stamp. Returns <c>null</c> if no Property with the correct property name was found.")]
		public Property ItemByName (string PropertyName)
		{
			try
			{
				if (PropertyName == null)
				{
					return null;
				}

				Property User;
				Properties.PropertiesEnumerator en;

				for (en = GetEnumerator();(en.MoveNext());)
				{
					User = en.Current;
					// Names match case-insensitively because both sides are upper-cased before
					// comparing.
					if (User != null && User.PropertyName.ToUpper().Equals(PropertyName.ToUpper()))
					{
						return User;
					}
				}

				return null;
			}
			catch (System.Exception e)
			{
				throw new COMTreeException(e);
			}

		}


		/// <summary>
		/// Create a new member of the collection.
		/// </summary>
		/// <param name="ColumnName">Name of the property column from db.</param>
		/// <param name="Value">Value of the property.</param>
		/// <returns>A new Property.</returns>
		internal Property  CreateMember (string ColumnName , string Value ) 
		{
			return new Property(this, ColumnName , Value);
		}
	}


	/// <summary>
	/// History collection object for an SsoPermission data type.
	/// </summary>
	[Guid("0aca87ba-5fbc-4b88-9209-e219d4aa86d4")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[System.ComponentModel.Description("The history collection object for data type SsoPermission")]
    [ComVisible(true)]
	public class SsoPermissionHistories: DictionaryBase 
	{
		private IDictionary m_diction;
		private Root m_Root;
		private DataObjectBase m_Parent;

		/// <summary>
		/// SsoPermissionHistories constructor
		/// </summary>
		/// <param name="root">The root object.</param> 
		internal SsoPermissionHistories (Root root)        
		{
			m_diction=this;
			m_Root = root;
		}

		/// <summary>
		/// Tests if a member with the given key is contained in the collection.
		/// </summary>
		[DispId(50000)]        
		[System.ComponentModel.Description("Tests if the member with the long/Key key is contained in this collection.") ]
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		/// <summary>
		/// EMPTY method, should never executed
		/// Clear was implemented to prevent this method.
		/// There must be no special history delete command.
		/// The SsoPermissionHistories Collection will contain all histories
		/// after Init is called.
		/// </summary>
		 [DispId(50001)]        
		[System.ComponentModel.Description("This method is empty and does nothing. It prevents from being executed.") ]
		public void Clear()
		{
			
		}

		/// <summary>
		/// Initialize the collection from the parent. 
		/// </summary>
		/// <param name="Parent">the parent object</param>
		[DispId(50002)]
		[System.ComponentModel.Description("Init the collection with the object related to the parent only") ]
		public void Init (DataObjectBase Parent)
		{
			try
			{
				if (Parent!=null) 
				{
					m_Parent=Parent;
				}
				InitializeCollection();
			}
			catch (System.Exception e)
			{
				throw new COMTreeException(e);
			}
		}

		/// <summary>
		/// Verifies that the collection is empty and if true, fills it from the database
		/// </summary>
		/// <returns>Returns <c>True</c> if the collection was empty and has been filled, <c>False</c> otherwise.</returns>
		protected virtual bool InitializeCollection()
		{
			if (Count == 0)
			{
				GetMembers();
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Populates the collection from DataBase information.
		/// </summary>
		private void GetMembers( )
		{
			try
			{
				// The identification is upper-cased before the query, matching the key form used
				// for extended properties.
				DataTable dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				foreach (DataRow dr in dt.Rows)
				{
					// Each row becomes one history entry, whose stamp fields are set from that row
					// by RefreshStamp.
					SsoPermissionHistory m = CreateMember(dr);
					if (m!=null) 
					{
						AddMemberToCollection(m );
					}
				}
			}
			catch(System.Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Adds a SsoPermissionHistory object to the collection
		/// </summary>
		/// <param name="Obj">The SsoPermissionHistory object.</param>
		internal void AddMemberToCollection (SsoPermissionHistory Obj)
		{		
			// Histories are keyed by StampVersion, so two rows carrying the same version make the
			// Add throw. That aborts GetMembers and leaves the rows loaded so far in the
			// collection.
			m_diction.Add (Obj.StampVersion, Obj);
		}

		/// <summary>
		/// Returns a SsoPermissionHistory by index. Returns null if no SsoPermissionHistory with the given index was found.
		/// </summary>
		/// <param name="index">Index of SsoPermissionHistory to return.</param>
		/// <returns>A valid SsoPermissionHistory if the index was found, else null.</returns>
		[DispId(50010)]
		[System.ComponentModel.Description("Returns a SsoPermissionHistory by index. Returns null if no SsoPermissionHistory with the given index was found.") ]
		public SsoPermissionHistory Item (int index)
		{	
			// Position counting starts at -1 so that the first member enumerated is index 0. An
			// out-of-range index falls through to null.
			int n = -1;
			SsoPermissionHistory m = null;
			SsoPermissionHistories.SsoPermissionHistoriesEnumerator en;

			for (en = GetEnumerator();(en.MoveNext());)
			{
				n++;
				m = en.Current;
				if (n == index)
				{
					return m;
				}
			}

			// If code reached this point, the index was not found. Return null.
			return null;
		}

		/// <summary>
		/// Returns an enumerator over the SsoPermissionHistory members.
		/// </summary>
		/// <returns>A valid enumerator for the collection.</returns>
		private SsoPermissionHistoriesEnumerator GetEnumerator()
		{
			return new SsoPermissionHistoriesEnumerator (base.GetEnumerator());
		}
		/// <summary>
		/// Returns a SsoPermissionHistory by time stamp.
		/// Returns null if no SsoPermissionHistory with the correct timestamp
		/// was found.
		/// </summary>
		/// <param name="Index">As DateTime from database.</param>
		/// <returns>A valid SsoPermissionHistory with the correct timestamp, else null.</returns>
		[DispId(50011)]
		[System.ComponentModel.Description("Returns a SsoPermissionHistory by time stamp.Returns null if no SsoPermissionHistory with the correct timestamp was found.") ]
		public SsoPermissionHistory ItemByTime (System.DateTime Index)
		{
			return TimeStamp (Index);
		}

		/// <summary>
		/// Returns a SsoPermissionHistory by time stamp.
		/// Returns null if no SsoPermissionHistory with the correct timestamp
		/// was found.
		/// </summary>
		/// <param name="TimeStamp">As DateTime from database.</param>
		/// <returns>A valid SsoPermissionHistory with the correct timestamp, else null.</returns>
		private SsoPermissionHistory TimeStamp (System.DateTime TimeStamp)
		{
			SsoPermissionHistory m = null;
			SsoPermissionHistories.SsoPermissionHistoriesEnumerator en;

			for (en = GetEnumerator();(en.MoveNext());)
			{
				m = en.Current;
				if (m != null)
				{
					// DateTime.Equals compares ticks, so the time must match to the tick. A value
					// with coarser precision will not find the entry.
					if (m.StampTime.Equals(TimeStamp))
					{
						return m;
					}
				}
			}

			// If code reached this point, the timestamp was not found. Return null.
			return null;
		}


		/// <summary>
		/// Returns a SsoPermissionHistory by version. Returns null if no SsoPermission with the given version was found.
		/// </summary>
		/// <param name="Version">Version of SsoPermission to return.</param>
		/// <returns>A valid SsoPermissionHistory if the version was found, else null.</returns>
		[DispId(50012)]
		[System.ComponentModel.Description("Returns a SsoPermissionHistory by version. Returns null if no SsoPermissionHistory with the given version was found.") ]
		public SsoPermissionHistory GetHistoryByVersion (int Version)
		{
			SsoPermissionHistory m = null;
			SsoPermissionHistories.SsoPermissionHistoriesEnumerator en;

			for (en = GetEnumerator();(en.MoveNext());)
			{
				m = en.Current;
				// This is a linear scan that returns the first entry whose StampVersion equals
				// Version.
				if (m.StampVersion == Version)
				{
					return m;
				}
			}

			// If code reached this point, the version was not found. Return null.
			return null;
		}

		/// <summary>
		/// Create a new member of the collection.
		/// </summary>
		/// <param name="dr">DataRow containing SsoPermissionHistory data.</param>
		/// <returns>A new SsoPermissionHistory.</returns>
		protected internal SsoPermissionHistory CreateMember (DataRow dr) 
		{
			SsoPermissionHistory m = new SsoPermissionHistory(m_Root, m_Parent);

			if (m!= null)
			{
				m.RefreshStamp(dr);
			}		

			return m;
		}


		/// <summary>
		/// This wraps the dictionary enumerator so that Current yields the SsoPermissionHistory
		/// value instead of the DictionaryEntry pair.
		/// </summary>
		public class SsoPermissionHistoriesEnumerator
		{
			private System.Collections.IEnumerator baseEnumerator;

			public SsoPermissionHistoriesEnumerator (System.Collections.IEnumerator baseEnum)
			{
				baseEnumerator=baseEnum;
			}
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext ();
			}
			public SsoPermissionHistory Current
			{
				get 
				{
					DictionaryEntry dr=(DictionaryEntry)baseEnumerator.Current;
					return (SsoPermissionHistory)dr.Value ;
				}
			}
			public void Reset()
			{
				baseEnumerator.Reset ();
			}

		}
	}
}
