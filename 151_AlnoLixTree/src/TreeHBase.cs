/*
 * Holds the timestamped history records of a tree object. ReportingRoleHistories is a dictionary
 * keyed by each record's StampVersion. Init stores the root and parent, and if the collection is
 * empty, GetMembers asks m_Root.Data for the parent's history rows. For each row, m_Root.Factory
 * builds a ReportingRoleHistory, RefreshStamp fills it, and it is added. Lookups by position,
 * timestamp or version scan the entries through a typed enumerator that unwraps each
 * DictionaryEntry. ReportingReportPrintHistory maps one print-history row into its fields, and
 * each property getter calls GetMembers first while Loaded is false.
 */
#region Using directives

using System;
using System.Data;

#endregion

namespace AlnoLix.Tree
{
	#region Collection of ReportingRoleHistory

	public class ReportingRoleHistories : System.Collections.DictionaryBase
	{	
		/// <summary>
		/// Points at this instance, so Contains and Add go through the IDictionary view of
		/// DictionaryBase.
		/// </summary>
		private System.Collections.IDictionary m_diction;

		private Root m_Root;
		private DataObjectBase m_Parent;
		
		internal ReportingRoleHistories()
		{
			m_diction = this;
		}

		public bool Contains(long key)
		{
			return m_diction.Contains(key);
		}

		public void Clear()
		{
		
		}
		
		/// <summary>
		/// A null Parent leaves any earlier m_Parent in place; loading needs both fields set, since
		/// GetMembers reads m_Root.Data and m_Parent.
		/// </summary>
		public void Init(Root root, DataObjectBase Parent)
		{
			m_Root = root;
			
			if(Parent != null)
			{
				m_Parent = Parent;
			}

			InitializeCollection();

		}
		
		/// <summary>
		/// Loads only into an empty collection, so a second Init adds no rows again; returns true
		/// when a load ran.
		/// </summary>
		protected virtual bool InitializeCollection()
		{
			if(this.Count == 0)
			{
				GetMembers();
				
				return true;
			}
			else
			{
				return false;
			}
		}
		
		private void GetMembers()
		{
			DataTable dt;

			try
			{
				// The parent's identification is passed as upper-cased text together with its
				// object type.
				dt = m_Root.Data.SelectHistoryIDs(m_Parent.ObjectType(), m_Parent.Identification().ToString().ToUpper());
				
				ReportingRoleHistory l;
				
				foreach (DataRow dr in dt.Rows)
				{
					l = CreateMember(dr);
					
					// Rows for which the factory gives no object are skipped.
					if (l != null)
					{
						AddMemberToCollection(l);
					}
				}
			}

			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		internal void AddMemberToCollection(ReportingRoleHistory Obj)
		{
			// Keyed by StampVersion, so a second record with the same version makes Add throw,
			// which ends the load.
			m_diction.Add(Obj.StampVersion, Obj);
		}

		public ReportingRoleHistory this[int index]
		{
			get
			{
				// Counts entries in enumeration order, which is the inner hashtable's order rather
				// than load order; a negative index or one past the end gives null.
				int pos = -1;
				ReportingRoleHistory ret = null;
                ReportingRoleHistoriesEnumerator tenum = GetEnumerator();
                while (tenum.MoveNext())
				{
					pos++;
					ret = tenum.Current;
					if (pos == index)
					{
						return ret;
					}
				}

				return null;
			}
		}

        private ReportingRoleHistoriesEnumerator GetEnumerator()
		{
            return new ReportingRoleHistoriesEnumerator(base.GetEnumerator());
		}

		public ReportingRoleHistory this[DateTime Index]
		{
			get
			{
				return TimeStamp(Index);
			}
		}

		/// <summary>
		/// Returns the first entry whose StampTime equals the given value exactly, or null.
		/// </summary>
		private ReportingRoleHistory TimeStamp(DateTime TimeStamp)
		{
			ReportingRoleHistory ret = null;

            ReportingRoleHistoriesEnumerator tenum = GetEnumerator();
            while (tenum.MoveNext())
            {
            	ret = tenum.Current;

				if(ret != null)
				{
					if (ret.StampTime.Equals(TimeStamp))
					{
						return (ret);
					}
				}
            }

			return null;
		}

		public ReportingRoleHistory GetHistoryByVersion(int Version)
		{
			ReportingRoleHistory ret = null;

            ReportingRoleHistoriesEnumerator tenum = GetEnumerator();
            while (tenum.MoveNext())
            {
            	ret = tenum.Current;

				// Linear scan rather than a keyed lookup; returns the first entry with that
				// version, or null if none.
				if(ret.StampVersion == Version)
				{
					return (ret);
				}

            }

			return null;
		}

		protected internal ReportingRoleHistory CreateMember(System.Data.DataRow dr)
		{
			ReportingRoleHistory trh;
			// The factory may return null; null then goes back and GetMembers skips the row.
			trh = m_Root.Factory.CreateReportingRoleHistory(m_Root, m_Parent);
			
			if (trh != null)
			{
				trh.RefreshStamp(dr);
			}
			
			return (trh);
		}

        public class ReportingRoleHistoriesEnumerator
        {
            private System.Collections.IEnumerator baseEnumerator;

            public ReportingRoleHistoriesEnumerator(System.Collections.IEnumerator baseEnum)
            {
                baseEnumerator = baseEnum;
            }

            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public ReportingRoleHistory Current
            {
                get
                {
                    System.Collections.DictionaryEntry de = (System.Collections.DictionaryEntry)baseEnumerator.Current;
                    return (ReportingRoleHistory)de.Value;
                }
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }
        }
	}
	#endregion
	#region Reporting Report History
	public class ReportingReportPrintHistory : AlnoLix.Tree.HistoryBase
	{	
		#region Internal Properties
		private System.Guid m_ID;

		private System.Guid m_IDReportingFolderPrint;

		private System.Guid m_IDReportingReport;

		private string m_XMLContent;

		private System.Guid m_IDXMLContentDefinition;

		#endregion

		#region Constructor / Destructor
		internal ReportingReportPrintHistory(DataObjectBase Parent) : base(Parent)
		{
			
		}
		#endregion

		/// <summary>
		/// ID and IDReportingReport are read unconditionally; the other three columns may be DBNull
		/// and then become Guid.Empty or a null string.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);

			if (!(dr["IDReportingFolderPrint"] is System.DBNull))
			{
				m_IDReportingFolderPrint = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingFolderPrint"]);
			}
			else
			{
				m_IDReportingFolderPrint = System.Guid.Empty;
			}

			m_IDReportingReport = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDReportingReport"]);

			if (!(dr["XMLContent"] is System.DBNull))
			{
				m_XMLContent = (string)dr["XMLContent"];
			}
			else
			{
				m_XMLContent = null;
			}

			if (!(dr["IDXMLContentDefinition"] is System.DBNull))
			{
				m_IDXMLContentDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDXMLContentDefinition"]);
			}
			else
			{
				m_IDXMLContentDefinition = System.Guid.Empty;
			}
		}

		#region Public Properties
		public System.Guid ID
		{
			get
			{
				// Fields are filled lazily: while Loaded is false, the inherited GetMembers runs
				// before the value is returned.
				if(!this.Loaded)
				{
					GetMembers();
				}

				return m_ID;
			}
		}

		public System.Guid IDReportingFolderPrint
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}

				return m_IDReportingFolderPrint;
			}
		}

		public System.Guid IDReportingReport
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}

				return m_IDReportingReport;
			}
		}

		public string XMLContent
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}

				return m_XMLContent;
			}
		}

		public System.Guid IDXMLContentDefinition
		{
			get
			{
				if(!this.Loaded)
				{
					GetMembers();
				}

				return m_IDXMLContentDefinition;
			}
		}
		#endregion
	}
	#endregion
}
