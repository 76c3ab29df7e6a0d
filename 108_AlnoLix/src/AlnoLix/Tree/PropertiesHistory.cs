/*
 * Holds the extended property values of one object at one version, keyed by property name. Init
 * stores the parent and the version, and loads data only while the dictionary is empty. GetMembers
 * queries the root's data layer and turns each column of the first returned row into a
 * PropertyHistory named after that column. A database error reporting missing extended properties
 * leaves the collection empty instead of failing. Lookups walk the dictionary's enumerator, either
 * by position or by case-insensitive name.
 */
using System;
using System.Collections;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	// Summary:
	//     Version collection of AlnoLix.Tree.PropertyHistory.
	public sealed class PropertiesHistory : DictionaryBase
	{
		/// <summary>
		/// Refers to this instance's own IDictionary view, so entries added through it land in the
		/// underlying DictionaryBase storage.
		/// </summary>
		private IDictionary m_diction;
		private Root m_Root;
		// root manager for this
		private DataObjectBase m_Parent;
		private int m_Version;

		// Summary:
		//     Enumerator.
		public class PropertiesHistoryEnumerator
		{

			// Summary:
			//     Enumerator.
			private IEnumerator baseEnumerator;

			public PropertiesHistoryEnumerator(IEnumerator baseEnum)
			{
				this.baseEnumerator = baseEnum;
			}

			// Summary:
			//     Moves the enumerator.
			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public PropertyHistory Current
			{
				get
				{
					DictionaryEntry t = (DictionaryEntry)baseEnumerator.Current;
					return (PropertyHistory)t.Value;
				}
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}
		}

		internal PropertiesHistory(Root root)
		{
			m_diction = this;
			m_Root = root;
		}

		// Summary:
		//     Verifies that a given key is contained in the collection.
		public bool Contains(long key)
		{
			// Keys are property name strings, so the long key is taken as the position the int indexer uses.
			return key >= 0 && key < Count;
		}

		public void Clear()
		{
		}

		/// <summary>
		/// A null Parent keeps the previous parent. Because loading runs only when Count is 0,
		/// calling Init again with another version on a filled collection keeps the old entries.
		/// </summary>
		public void Init(DataObjectBase Parent, int Version)
		{
			this.m_Version = Version;
			if (Parent != null)
				this.m_Parent = Parent;
			;
			InitializeCollection();
		}

		private bool InitializeCollection()
		{
			if (Count == 0)
			{
				this.GetMembers();
				return true;
			}
			return false;
		}

		private void GetMembers()
		{
            try
            {
                var dwCoreDataObject = m_Root.Data; 

                
                var parentObject = m_Parent.ObjectType();
                var parentIdGuid = m_Parent.Identification();
                // Sends the parent's object type, its ID as an upper-case string, and the version.
                var propertiesTable = dwCoreDataObject.SelectExtendedPropertyHistory(parentObject, parentIdGuid.ToString().ToUpper(), m_Version);
                
                if (!(propertiesTable == null) && propertiesTable.Rows.Count > 0)
                {
                    // Reads only the first row, with one property per column. For example, columns
                    // Color and Size holding "red" and "5" yield two entries. A DBNull cell
                    // becomes an empty string through ToString.
                    for (int i = 0; i < propertiesTable.Columns.Count; i++)
                    {
                        PropertyHistory history = CreateMember(propertiesTable.Columns[i].ColumnName, propertiesTable.Rows[0][i].ToString());

                        if (history != null)
                            AddMemberToCollection(history);
                    }
                }
            }
            catch (DWCoreDatabaseException D)
            {
                // Only the missing-extended-properties error is absorbed. Any other database error
                // is thrown again.
                if (D.ErrorType != DWCoreDatabaseExceptionType.ExtendedPropertiesMissing)
                    throw (D);
            }
            
            catch (Exception E)
            {
                throw (E);
            }
		}


		internal void AddMemberToCollection(PropertyHistory Obj)
		{
			// Keyed by PropertyName, so adding a name that is already present throws from the
			// dictionary.
			m_diction.Add(Obj.PropertyName, Obj);
		}

		// Summary:
		//     Gets the a AlnoLix.Tree.PropertyHistory at the specified index.
		public PropertyHistory this[int Index]
		{
			get
			{
				// Counts positions in the dictionary's enumeration order, which need not match the
				// column order. An index past the end or below zero returns null.
				int n = -1;
				PropertyHistory Obj = default(PropertyHistory);
				PropertiesHistoryEnumerator e;
				e = this.GetEnumerator();
				while (e.MoveNext())
				{
					n = n + 1;
					Obj = e.Current;
					if (n == Index)
						return Obj;
					;
				}
				return null;
			}
		}

		private PropertiesHistory.PropertiesHistoryEnumerator GetEnumerator()
		{
			return new PropertiesHistoryEnumerator(this.m_diction.GetEnumerator());
		}

		// Summary:
		//     Gets a AlnoLix.Tree.PropertyHistory from the specified property name.
		public PropertyHistory this[string PropertyName]
		{
			get
			{
				// A null name returns null. The match compares upper-cased names in a linear scan,
				// so "color" finds "COLOR".
				if ((PropertyName == null))
					return null;
				;

				PropertyHistory Obj = default(PropertyHistory);
				PropertiesHistoryEnumerator e;
				e = this.GetEnumerator();
				while (e.MoveNext())
				{
					Obj = e.Current;
					if (Obj != null)
					{
						if (Obj.PropertyName.ToUpper().Equals(PropertyName.ToUpper()))
							return Obj;
						;
					}
				}
				return null;
			}
		}

		internal PropertyHistory CreateMember(string ColumnName, string Value)
		{
			return new PropertyHistory(ColumnName, Value);
		}
	}
}
