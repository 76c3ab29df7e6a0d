/*
 * Exposes a schema rowset of members as a forward-only member reader. Read moves a row cursor
 * through the rowset, and the hierarchy getters read fixed positions of the current row, either as
 * strings or through the row's Int32 accessor. Level unique name, description, member type and
 * dimension properties are not read from the rowset and return fixed null or Unknown values.
 */
using EltaNor.DatabaseInterfaces.ODBO;
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
	internal class AleaMemberDataReader : IMemberDataReader
	{
		/// <summary>
		/// Row source for every getter; Close clears it.
		/// </summary>
		ISchemaRows rowset;
		/// <summary>
		/// Zero-based index of the current row, starting at -1, so no getter may be called before
		/// Read has returned true.
		/// </summary>
		int current;
		/// <summary>
		/// Names reported by Columns, in the order the constructor adds them.
		/// </summary>
		List<string> columns;

		public AleaMemberDataReader(ISchemaRows _rowset)
		{
			rowset = _rowset;
			current = -1;
			columns = new List<string>();
			columns.Add("MEMBER_CAPTION");
			columns.Add("MEMBER_UNIQUE_NAME");
			columns.Add("LEVEL_NUMBER");
			columns.Add("PARENT_UNIQUE_NAME");
			columns.Add("PARENT_LEVEL"); 
			columns.Add("CHILDREN_CARDINALITY");
		}

		#region IMemberDataReader Members

		public string MEMBER_CAPTION
		{
			get
			{
				return rowset[current][1];
			}
		}

		public string MEMBER_UNIQUE_NAME
		{
			get
			{
				return rowset[current][0];
			}
		}

		public string LEVEL_UNIQUE_NAME
		{
			get { return null; }
		}

		public int LEVEL_NUMBER
		{
			get
			{
				// Reads position 2 of the current row through the row's Int32 accessor rather than
				// as a string.
				return rowset[current].Int32(2);
			}
		}

		public string PARENT_UNIQUE_NAME
		{
			get
			{
				return rowset[current][3];
			}
		}

		public int PARENT_LEVEL
		{
			get
			{
				return rowset[current].Int32(4);
			}
		}

		public int CHILDREN_CARDINALITY
		{
			get
			{
				return rowset[current].Int32(5);
			}
		}

		public string DESCRIPTION
		{
			get
			{
				return null;
			}
		}

		public MemberType MEMBER_TYPE
		{
			get
			{
				return MemberType.Unknown;
			}
		}

		public string DIMENSION_PROPERTY(string name)
		{
			return null;
		}

		public MemberPropertyValue GetMemberPropertyValue(string name)
		{
			return new MemberPropertyValue(null);
		}

		public List<List<string>> PropertiesAndLevels
		{
			get
			{
				return null;
			}
			set
			{
				// do nothing
			}
		}

		public IEnumerable<string> Columns
		{
			get { return columns; }
		}

		public bool BreakHierarchy
		{
			set
			{
			}
		}

		public bool Flatten
		{
			set { throw new NotImplementedException(); }
		}

		#endregion

		#region IMemberDataReader Members

		public bool Read()
		{
			// Pre-increments before comparing, so a two-row rowset gives true (row 0), true (row
			// 1), then false, and current keeps climbing on further calls.
			return ( ++current < rowset.Count );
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

		public void Close()
		{
			// Drops the rowset reference and puts the cursor back before the first row.
			rowset = null;
			current = -1;
		}

		#endregion

		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion
	}
}
