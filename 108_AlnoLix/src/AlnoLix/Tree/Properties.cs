/*
 * Keeps the extended properties of one data object as a name-keyed dictionary of Property values.
 * Init sets the owning object and loads the collection, but only while it is empty. A new object
 * gets every property name defined for its object type, each with an empty value. An existing
 * object gets the names and values read for its ID. Update writes each property whose Changed flag
 * is set back through the root's data layer, and name lookups compare upper-cased text so they
 * ignore case.
 */
using System;
using System.Data;
using System.Collections;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Represents a collection of <see cref="Property" />.
    /// </summary>
	public sealed class Properties : DictionaryBase
	{
		/// <summary>
		/// Points at this instance as IDictionary, so adds and key checks go through
		/// DictionaryBase's explicit interface members.
		/// </summary>
		IDictionary m_diction;
		private Root m_Root;

        /// <summary>
        /// Set only by Init. It stays null until Init receives a non-null parent, and both loading
        /// paths dereference it.
        /// </summary>
        DataObjectBase m_Parent;
		#region Constructors/Destructors
		internal Properties(Root root)
		{
			m_diction = this;
			m_Root = root;
		}
		#endregion

		internal Root Root()
		{
			return m_Root;
		}

		internal DataObjectBase Parent()
		{
            return m_Parent;
		}

		/// <summary>
		/// Property containment check based on KEY
		/// </summary>
		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}
		/// <summary>
		/// Property containment check based on name
		/// </summary>
		public bool Contains(string propertyName)
		{
            if (propertyName == null)
            {
                return false;
            }
            Property obj = null;
            PropertiesEnumerator enumerator = this.GetEnumerator();
            while (enumerator.MoveNext())
            {
                obj = enumerator.Current;
                // Linear scan comparing upper-cased names, so "Color" and "COLOR" match. A null
                // name returns false instead of throwing.
                if (obj != null && obj.PropertyName.ToUpper().Equals(propertyName.ToUpper()))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Hides DictionaryBase.Clear with a method that does nothing, so calls through a
        /// Properties reference keep the members.
        /// </summary>
        public new void Clear()
        {

        }

		/// <summary>
		/// Initializes the collection.
		/// </summary>
		/// <param name="Parent">
		/// <see cref="DataObjectBase" /> Parent of this collection.
		/// </param>
		public void Init( DataObjectBase Parent)
		{
			// A null argument keeps any parent set earlier.
			if (Parent != null)
			{
				m_Parent = Parent;
			}
			this.InitializeCollection();	
		}

		private bool InitializeCollection()
		{
			// Loading happens only on an empty collection, so a second Init neither reloads nor
			// duplicates members. The return value reports whether a load ran.
			if	( this.Count == 0 )
			{
				if( m_Parent.IsNew )
				{
					this.GetEmptyMembers();
				}
				else
				{
					this.GetMembers();
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Refreshes collection from database.
		/// </summary>
		public void Refresh()
		{
			(this as DictionaryBase).Clear();
			// The cast on the previous line reaches the base Clear, since the public Clear here
			// does nothing. Emptying first is what lets InitializeCollection reload.
			this.InitializeCollection();
		}

		private void GetEmptyMembers()
		{
			try
			{
				// Lists the extended property names assigned to the parent's object type. It joins
				// the type, type-to-property and property tables and matches the type name
				// case-insensitively.
				string sql = "select sExtProp.Name from sObjType, sObjExtProp, sExtProp " +
					"where upper(sObjType.Name)=upper('{0}') and " +
					"sObjType.IDObjType=sObjExtProp.IDObjType and " +
					"sObjExtProp.IDExtProp=sExtProp.IDExtProp";
				string stmt = string.Format( sql, m_Parent.ObjectType() );
				using(DataTable dt = ((AlnoLix.ServerAPI.Database.ISqlExec)m_Root.Data).Execute(stmt))
				{
					if( ( dt != null ) )
					{
						for( int i = 0; i < dt.Rows.Count; i++ )
						{
							// Each name from the first column becomes a member with an empty
							// value.
							Property obj = this.CreateMember( dt.Rows[i][0].ToString(), string.Empty );

							if( obj != null )
							{
								this.AddMemberToCollection( obj );
							}
						}
					}
				}
				
			}
			catch(AlnoLix.Tools.DWCoreDatabaseException ex)
			{
				// An ExtendedPropertiesMissing database error is treated as having no properties
				// and leaves the collection empty; any other error is rethrown.
				if(ex.ErrorType != AlnoLix.Tools.DWCoreDatabaseExceptionType.ExtendedPropertiesMissing)
				{
					throw ex;
				}
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		private void GetMembers()
		{
			try
			{
				AlnoLix.ServerAPI.Database.IDWCoreDataObject data = m_Root.Data;
				string objType = m_Parent.ObjectType();
                System.Guid identification = m_Parent.Identification();
                string objID = identification.ToString().ToUpper();
				
				//SelectExtendedProperties NEVER returns null 
				using(DataTable dt = data.SelectExtendedProperties( objType, objID))
				{
					// The result is read column-wise: each column name is a property name, and its
					// value comes from the first row only. A table with two columns and any number
					// of rows therefore gives two members.
					if(dt!=null && dt.Rows.Count>0)
					{
						for(int i=0; i<dt.Columns.Count; i++)
						{
							Property obj = this.CreateMember(dt.Columns[i].ColumnName, dt.Rows[0][i].ToString());
							if(obj != null)
							{
								this.AddMemberToCollection(obj);
							}
						}
					}
				}
			}
			catch(AlnoLix.Tools.DWCoreDatabaseException ex)
			{
				if(ex.ErrorType != AlnoLix.Tools.DWCoreDatabaseExceptionType.ExtendedPropertiesMissing)
				{
					throw ex;
				}
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
		}

		internal void AddMemberToCollection( Property Obj )
		{
			// Keyed by the exact PropertyName. A second property with the same name makes the
			// underlying Add throw.
			m_diction.Add( Obj.PropertyName, Obj );
		}

		internal void Update()
		{
			// Walks by position through the int indexer, which itself enumerates from the start,
			// so each step repeats a scan.
			for(int i=0; i<this.Count;i++)
			{
				if(this[i].Changed)
				{
					try
					{
                        // Writes one changed value, addressed by object type, the upper-cased
                        // parent ID and the property name.
                        m_Root.Data.UpdateProperty(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper(), this[i].PropertyName, this[i].Value);
                    }
					catch(System.Exception ex)
					{
						throw ex;
					}
				}
			}
		}
        #region Indexing
        public Property this[ int Index ] 
		{
			get
			{
				// Returns the member at the given enumeration position, counting from 0. A
				// negative or too-large index returns null. The order follows the dictionary's
				// enumeration, which is not necessarily insertion order.
				Int32 indexCounter = -1;
				Property obj = null;
                PropertiesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    indexCounter++;
                    obj = enumerator.Current;
                    if (indexCounter == Index) //We have found the object.
                        return obj;
                }
                return null;
			}
		}

        /// <summary>
        /// Returns a PropertyEnumerator for this class.
        /// </summary>
        /// <returns>A PropertyEnumerator specific for this class.</returns>
        private new PropertiesEnumerator GetEnumerator()
        {
            // Wraps the base enumerator so callers get Property values rather than DictionaryEntry
            // items.
            return new PropertiesEnumerator(base.GetEnumerator());
        }

        public Property this[ string PropertyName ]
		{
			get 
			{
                if (PropertyName == null)
                {
                    return null;
                }
                Property obj = null;
                PropertiesEnumerator enumerator = this.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    obj = enumerator.Current; 
                    // Same case-insensitive scan as Contains. The first match is returned, and
                    // null is returned when nothing matches or the name is null.
                    if (obj != null && obj.PropertyName.ToUpper().Equals(PropertyName.ToUpper()))
                        return obj;
                }
                return null;
            }
		}
        #endregion
        #region Factory
        internal Property CreateMember(string ColumnName, string Value)
		{
			return new Property(this, ColumnName, Value);
		}
        #endregion

        public class PropertiesEnumerator
        {
            IEnumerator baseEnumerator;

            /// <summary>
            /// Constructor of PropertyEnumerator.
            /// </summary>
            /// <param name="baseEnum"></param>
            public PropertiesEnumerator(IEnumerator baseEnum)
            {
                this.baseEnumerator = baseEnum;
            }

            /// <summary>
            /// Moves Enumerator forward.
            /// </summary>
            /// <returns>True if there are more item, false if not.</returns>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            /// <summary>
            /// The enumerated item.
            /// </summary>
            public Property Current
            {
                get
                {
                    Object current = baseEnumerator.Current;
                    // Each item from DictionaryBase is a DictionaryEntry whose Value holds the
                    // Property.
                    return (Property)((DictionaryEntry)current).Value;
                }
            }

            /// <summary>
            /// Restarts the enumeration/.
            /// </summary>
            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
    }
}
