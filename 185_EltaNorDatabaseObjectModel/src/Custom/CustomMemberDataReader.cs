/*
 * Presents an in-memory IMembers collection both as a member reader and as an
 * IDataReader/IDataRecord. The DataTable built in the constructor only defines column names, types
 * and ordinals and never holds rows; values are computed on demand by GetValue from the member at
 * the current row. Read advances m_Row through the collection, and the named getters and typed
 * accessors all route through GetValue, which matches the requested ordinal against the stored
 * column indices. Setting BreakHierarchy makes the level, parent level and cardinality getters
 * report zero, and the PARENT_* getters read the visible parent resolved by the collection.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Custom
{
	internal class CustomMemberDataReader : IMemberDataReader
	{
		/// <summary>
		/// Member source indexed by m_Row; the constructor rejects null, so it is set for the
		/// reader's life.
		/// </summary>
		protected IMembers m_MemberCollection;
		/// <summary>
		/// Current index into m_MemberCollection; -1 until the first successful Read.
		/// </summary>
		protected int m_Row;
		/// <summary>
		/// Column schema only: it defines names, types and ordinals, and the values come from
		/// GetValue.
		/// </summary>
		protected DataTable m_SchemaTable;

		/// <summary>
		/// Ordinals recorded by InitSchemaTable; GetValue compares the requested index against them
		/// to pick the member field to return.
		/// </summary>
		int m_iMEMBER_CAPTION;
		int m_iMEMBER_UNIQUE_NAME;
		int m_iLEVEL_UNIQUE_NAME;
		int m_iLEVEL_NUMBER;
		int m_iPARENT_UNIQUE_NAME;
		int m_iPARENT_LEVEL;
		int m_iCHILDREN_CARDINALITY;
		int m_iDESCRIPTION;
		int m_iMEMBER_TYPE;

		int m_iVISIBLE_PARENT_UNIQUE_NAME;
		int m_iVISIBLE_PARENT_LEVEL;
		
		/// <summary>
		/// When true, LEVEL_NUMBER, PARENT_LEVEL, CHILDREN_CARDINALITY and VISIBLE_PARENT_LEVEL
		/// return 0 without touching the member.
		/// </summary>
		bool m_breakHierarchy;


		public CustomMemberDataReader(IMembers memberCollection)
		{
			if (memberCollection == null)
			{
				throw new ArgumentNullException("Argument 'memberCollection' must not be null.");
			}
			m_MemberCollection = memberCollection;

			m_Row = -1;
			InitSchemaTable();
		}

		/// <summary>
		/// Adds eleven columns in order, so the ordinals run from 0 (MEMBER_CAPTION) to 10
		/// (VISIBLE_PARENT_LEVEL); all are non-negative, so the &gt;= 0 checks in the getters
		/// always pass.
		/// </summary>
		private void InitSchemaTable()
		{
			m_breakHierarchy = false;
			m_SchemaTable = new DataTable();
			m_iMEMBER_CAPTION = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("MEMBER_CAPTION"));
			m_iMEMBER_UNIQUE_NAME = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("MEMBER_UNIQUE_NAME"));
			m_iLEVEL_UNIQUE_NAME = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("LEVEL_UNIQUE_NAME"));
			// Int32-typed columns are what GetFieldType reports; GetValue boxes int values for
			// these ordinals.
			m_iLEVEL_NUMBER = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("LEVEL_NUMBER", Type.GetType("System.Int32")));
			m_iPARENT_UNIQUE_NAME = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("PARENT_UNIQUE_NAME"));
			m_iPARENT_LEVEL = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("PARENT_LEVEL", Type.GetType("System.Int32")));
			m_iCHILDREN_CARDINALITY = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("CHILDREN_CARDINALITY", Type.GetType("System.Int32")));
			m_iDESCRIPTION = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("DESCRIPTION"));
			m_iMEMBER_TYPE = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("MEMBER_TYPE", Type.GetType("System.Int32")));

			m_iVISIBLE_PARENT_UNIQUE_NAME = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("VISIBLE_PARENT_UNIQUE_NAME"));
			m_iVISIBLE_PARENT_LEVEL = m_SchemaTable.Columns.IndexOf(m_SchemaTable.Columns.Add("VISIBLE_PARENT_LEVEL", Type.GetType("System.Int32")));
		}

		#region IMemberDataReader Members

		public string MEMBER_CAPTION
		{
			get
			{
				string str=null;
				if (m_iMEMBER_CAPTION >= 0) 
				{
					// GetString maps a null caption to an empty string, so Length is safe here and
					// the caption returned is never empty.
					str = GetString(m_iMEMBER_CAPTION);
					if (str.Length == 0)
					{
						str=" "; // replace empty name label with blank
					}
				}

				return str;
			}
		}

		public string MEMBER_UNIQUE_NAME
		{
			get
			{
				if (m_iMEMBER_UNIQUE_NAME >= 0) 
					return GetString(m_iMEMBER_UNIQUE_NAME);
				else
					return null;
			}
		}

		public string LEVEL_UNIQUE_NAME
		{
			get
			{
				if (m_iLEVEL_UNIQUE_NAME >= 0) 
					return GetString(m_iLEVEL_UNIQUE_NAME);
				else
					return null;
			}
		}

		public int LEVEL_NUMBER
		{
			get
			{
				if (m_breakHierarchy)
				{
					return 0;
				}

				if (m_iLEVEL_NUMBER >= 0)
					return GetInt32(m_iLEVEL_NUMBER);
				else
					return 0;
			}
		}

		public string PARENT_UNIQUE_NAME
		{
			get
			{
				// Reads the visible parent's unique name, which is empty when the collection finds
				// none, rather than the direct parent's name held under the PARENT_UNIQUE_NAME
				// ordinal.
				if (m_iPARENT_UNIQUE_NAME >= 0) 
					return GetString(m_iVISIBLE_PARENT_UNIQUE_NAME);
				else
					return null;
			}
		}

		public int PARENT_LEVEL
		{
			get
			{
				if (m_breakHierarchy)
				{
					return 0;
				}

				// Reads the visible parent's level, which is 0 when the collection finds no
				// visible parent.
				if (m_iPARENT_LEVEL >= 0)
					return GetInt32(m_iVISIBLE_PARENT_LEVEL);
				else
					return 0;
			}
		}

		public int CHILDREN_CARDINALITY
		{
			get
			{
				if (m_breakHierarchy)
				{
					return 0;
				}

				if (m_iCHILDREN_CARDINALITY >= 0)
					return GetInt32(m_iCHILDREN_CARDINALITY);
				else
					return 0;
			}
		}

		public string DESCRIPTION
		{
			get
			{
				if (m_iDESCRIPTION >= 0)
					return GetString(m_iDESCRIPTION);
				else
					return "";
			}
		}

		public MemberType MEMBER_TYPE
		{
			get
			{
				// GetValue returns 1 for this ordinal for every member, so this is always the
				// MemberType whose value is 1.
				if (m_iMEMBER_TYPE >= 0)
					return (MemberType)GetInt32(m_iMEMBER_TYPE);
				else
					return MemberType.Unknown;
			}
		}
		/// <summary>
		/// <seealso cref="IDataReader">IMemberDataReader.DimensionProperty</seealso> 
		/// </summary>
		public string DIMENSION_PROPERTY(string name)
		{
			// Uses the member at m_Row, so it is valid only after Read has returned true.
			IMember child = m_MemberCollection[m_Row];
			object property = child.MemberProperty(name);
			
			if (property == null)
				return null;

			// A missing property gives null; otherwise the value's string form is returned.
			return property.ToString();
		}
		/// <summary>
		/// <seealso cref="IDataReader">IMemberDataReader.GetMemberPropertyValue</seealso> 
		/// </summary>
		public MemberPropertyValue GetMemberPropertyValue(string name)
		{
			IMember child = m_MemberCollection[m_Row];
			return child.MemberProperty(name);
		}

		public List<List<string>> PropertiesAndLevels
		{
			get
			{
				throw new NotImplementedException();
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		public IEnumerable<string> Columns
		{
			get
			{
				// Yields the names lazily, in the order InitSchemaTable added the columns.
				foreach (DataColumn column in m_SchemaTable.Columns)
				{
					yield return column.ColumnName;
				}
			}
		}

		public bool BreakHierarchy
		{
			set
			{
				m_breakHierarchy = value;
			}
		}

		public bool Flatten
		{
			set { throw new NotImplementedException(); }
		}

		public string VISIBLE_PARENT_UNIQUE_NAME
		{
			get
			{
				if (m_iVISIBLE_PARENT_UNIQUE_NAME >= 0) 
					return GetString(m_iVISIBLE_PARENT_UNIQUE_NAME);
				else
					return null;
			}
		}

		public int VISIBLE_PARENT_LEVEL
		{
			get
			{
				if (m_breakHierarchy)
				{
					return 0;
				}

				if (m_iVISIBLE_PARENT_LEVEL >= 0)
					return GetInt32(m_iVISIBLE_PARENT_LEVEL);
				else
					return 0;
			}
		}
		#endregion

		#region IDataReader Members

		public void Close()
		{
		}

		public int Depth
		{
			get 
			{ 
				return 0; 
			}
		}

		public DataTable GetSchemaTable()
		{
			return m_SchemaTable;
		}

		public bool IsClosed
		{
			get { return false; }
		}

		public bool NextResult()
		{
			return false;
		}

		public bool Read()
		{
			if ( m_MemberCollection != null )
			{
				// Advances only while a next member exists, so m_Row stops at Count-1: with three
				// members the calls return true for rows 0, 1 and 2, then false on every later
				// call.
				if (m_Row + 1 < m_MemberCollection.Count)
				{
					m_Row++;
					return true;
				}
			}
			return false;
		}

		public int PageSize
		{
			get { return -1; }
		}

		public int PageCount
		{
			get { return -1; }
		}

		public bool Seek(long position)
		{
			throw new NotImplementedException();
		}

		public int RecordsAffected
		{
			get { return 0; }
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			// Do nothing
		}

		#endregion

		#region IDataRecord Members

		public int FieldCount
		{
			get { return m_SchemaTable.Columns.Count; }
		}

		public Type GetFieldType(int i)
		{
			return m_SchemaTable.Columns[i].DataType;
		}

		public string GetDataTypeName(int i)
		{
			return m_SchemaTable.Columns[i].GetType().ToString();
		}

		public string GetName(int i)
		{
			return m_SchemaTable.Columns[i].ColumnName;
		}

		public bool GetBoolean(int i)
		{
			return (bool)GetValue(i);
		}

		public byte GetByte(int i)
		{
			return (byte)GetValue(i);
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			throw new NotImplementedException();
		}

		public char GetChar(int i)
		{
			return (char)GetValue(i);
		}

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			throw new NotImplementedException();
		}

		public IDataReader GetData(int i)
		{
			throw new NotImplementedException();
		}

		public DateTime GetDateTime(int i)
		{
			return (DateTime)GetValue(i);
		}

		public decimal GetDecimal(int i)
		{
			return (decimal)GetValue(i);
		}

		public double GetDouble(int i)
		{
			return (double)GetValue(i);
		}

		public float GetFloat(int i)
		{
			return (float)GetValue(i);
		}

		public Guid GetGuid(int i)
		{
			return (Guid)GetValue(i);
		}

		public Int16 GetInt16(int i)
		{
			return (Int16)GetValue(i);
		}

		public Int32 GetInt32(int i)
		{
			// Convert rather than a cast, so a null value from GetValue becomes 0 instead of
			// throwing.
			return Convert.ToInt32(GetValue(i));
		}

		public Int64 GetInt64(int i)
		{
			return Convert.ToInt64(GetValue(i));
		}

		public int GetOrdinal(string name)
		{
			return m_SchemaTable.Columns.IndexOf(name);
		}

		public string GetString(int i)
		{
			// A null value casts to a null string and becomes empty, but a boxed int here would
			// throw InvalidCastException.
			string str = (string)GetValue(i);
			if (str==null)
				str="";
			return str;
		}

		public object GetValue(int i)
		{
			// The comparisons below map each schema ordinal to a member field; an unknown ordinal,
			// such as -1 from GetOrdinal, falls through to null.
			IMember current = m_MemberCollection[m_Row];

			if (i == m_iLEVEL_NUMBER)
			{
				return (int)current.LevelNumber;
			}

			if (i == m_iPARENT_LEVEL)
			{
				if (current.Parent == null)
				{
					// A member without a parent reports parent level 0 and, below, an empty parent
					// unique name.
					return 0;
				}
				return (int)current.Parent.LevelNumber;
			}

			if (i == m_iCHILDREN_CARDINALITY)
			{
				return (int)current.ChildrenCardinality;
			}

			if (i == m_iMEMBER_TYPE)
			{
				return 1;
			}

			if (i == m_iMEMBER_CAPTION)
			{
				return current.Caption;
			}

			if (i == m_iMEMBER_UNIQUE_NAME)
			{
				return current.UniqueName;
			}

			if (i == m_iLEVEL_UNIQUE_NAME)
			{
				// The level name is built from the number, so a member at level 2 yields
				// "Level_2".
				return "Level_" + current.LevelNumber.ToString();
			}
			
			if (i == m_iPARENT_UNIQUE_NAME)
			{
				if (current.Parent == null)
				{
					return "";
				}
				return current.Parent.UniqueName;
			}

			if (i == m_iDESCRIPTION)
			{
				return current.Description;
			}

			if (i == m_iVISIBLE_PARENT_UNIQUE_NAME)
			{
				// The visible parent is resolved by the collection from the current member rather
				// than taken from the member's own Parent.
				IMember vp = m_MemberCollection.VisibleParent(current);
				if (vp == null)
				{
					return "";
				}
				return vp.UniqueName;
			}

			if (i == m_iVISIBLE_PARENT_LEVEL)
			{
				IMember vp = m_MemberCollection.VisibleParent(current);
				if (vp == null)
				{
					return 0;
				}
				return (int)vp.LevelNumber;
			}

			return null;
		}

		public int GetValues(object[] values)
		{
			return 0;
		}

		public bool IsDBNull(int i)
		{
			// Always false, even for ordinals where GetValue returns null.
			return false;
		}

		public object this[string name]
		{
			get
			{
				// An unknown name gives -1 from IndexOf, and GetValue then returns null.
				int i = GetOrdinal(name);
				return GetValue(i);
			}
		}

		public object this[int i]
		{
			get
			{
				return GetValue(i);
			}
		}

		#endregion
}
}
