/*
 * Reads historic rows of reporting POV settings. ReportingPOVSettingHistory maps one row into
 * fields, and ReportingPOVSettingHistories creates its entries through the root's factory.
 * RefreshMember is the only writer of the fields. It turns each column it checks for DBNull into a
 * sentinel: null for strings, Guid.Empty for optional links, and a null state set through SetNull
 * for the two integer codes. Every getter calls GetMembers first when Loaded is false, so callers
 * can read an entry without loading it themselves.
 */
using System;
using AlnoLix.Tools;

using AlnoLix.ServerAPI.Database;
using System.Data;

namespace AlnoLix.Tree
{
        public class ReportingPOVSettingHistory : HistoryBase
		{
			 #region variables

			private Guid m_ID;
			private String m_Name;
		    private Guid m_IDReportingTreeItem;
		    private Guid m_IDReportingPOV;
			private Guid m_IDProjectList;
			private Guid m_IDProjectVariable;
			private Guid m_IDReportingPOVLayout;
			private Guid m_IDProjectNameSharedString;
			private String m_AliasValue;
			private String m_Value;
			private String m_List;
			private String m_ListValue;
			private Boolean m_IsEmpty;
			private Boolean m_IsListEmpty;
			/// <summary>
			/// FormatType and ListType use IntValue rather than int so that a missing column can be
			/// told apart from a real code. Both start from IntValue.DefaultValue before any row is
			/// read.
			/// </summary>
			private IntValue m_FormatType = new IntValue(IntValue.DefaultValue,false);
			private IntValue m_ListType = new IntValue(IntValue.DefaultValue,false);
			private Boolean m_IsHidden;

			#endregion

			internal ReportingPOVSettingHistory(DataObjectBase Parent) : base(Parent)
			{			
			}

			/// <summary>
			/// ID, IDReportingTreeItem, IDReportingPOV and the three flags are read without a
			/// DBNull check. Every other column has an explicit else branch, so a refresh with a
			/// newer row never leaves an older value behind.
			/// </summary>
			internal override void RefreshMember(DataRow dr)
			{
				m_ID = DWConvertion.ToGuid(dr["ID"]);
				if(!(dr["Name"] is System.DBNull))
				{
					m_Name = (String)dr["Name"];
				}
				else{m_Name = null;}
			    m_IDReportingTreeItem = DWConvertion.ToGuid(dr["IDReportingTreeItem"]);
			    m_IDReportingPOV = DWConvertion.ToGuid(dr["IDReportingPOV"]);
				// An absent list link becomes Guid.Empty, so callers test IDProjectList against
				// Guid.Empty rather than for null. The same rule holds for the variable, layout
				// and shared-string name links below.
				if(!(dr["IDProjectList"] is DBNull))
				{
					m_IDProjectList = DWConvertion.ToGuid(dr["IDProjectList"]);
				}
				else{m_IDProjectList = System.Guid.Empty;}
				if(!(dr["IDProjectVariable"] is DBNull))
				{
					m_IDProjectVariable = DWConvertion.ToGuid(dr["IDProjectVariable"]);
				}
				else{m_IDProjectVariable = System.Guid.Empty;}
				if(!(dr["IDReportingPOVLayout"] is DBNull))
				{
					m_IDReportingPOVLayout = DWConvertion.ToGuid(dr["IDReportingPOVLayout"]);
				}
				else{m_IDReportingPOVLayout = System.Guid.Empty;}
				if(!(dr["IDProjectNameSharedString"] is DBNull))
				{
					m_IDProjectNameSharedString = DWConvertion.ToGuid(dr["IDProjectNameSharedString"]);
				}
				else{m_IDProjectNameSharedString = System.Guid.Empty;}
				// Text columns map DBNull to null, which keeps a missing value distinct from any
				// stored text.
				if(!(dr["AliasValue"] is System.DBNull))
				{
					m_AliasValue = (String)dr["AliasValue"];
				}
				else{m_AliasValue = null;}
				if(!(dr["Value"] is System.DBNull))
				{
					m_Value = (String)dr["Value"];
				}
				else{m_Value = null;}
				if(!(dr["List"] is System.DBNull))
				{
					m_List = (String)dr["List"];
				}
				else{m_List = null;}
				if(!(dr["ListValue"] is System.DBNull))
				{
					m_ListValue = (String)dr["ListValue"];
				}
				else{m_ListValue = null;}
				m_IsEmpty = DWConvertion.ToBoolean(dr["IsEmpty"]);
				m_IsListEmpty = DWConvertion.ToBoolean(dr["IsListEmpty"]);
				m_IsHidden = DWConvertion.ToBoolean(dr["IsHidden"]);
				// Convert.ToInt32 accepts any numeric column type; for example, a stored 3 sets
				// the IntValue to 3. A DBNull calls SetNull instead, which clears any code left
				// from an earlier refresh.
				if(!(dr["FormatType"] is System.DBNull))
				{
					m_FormatType.Value = Convert.ToInt32(dr["FormatType"]);
				}
				else
				{
					m_FormatType.SetNull();
				}
				if(!(dr["ListType"] is System.DBNull))
				{
					m_ListType.Value = Convert.ToInt32(dr["ListType"]);
				}
				else
				{
					m_ListType.SetNull();
				}
			}

			public Guid ID
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_ID;
				}
			}
			public String Name
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_Name;
				}
			}
			public Guid IDReportingTreeItem
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDReportingTreeItem;
				}
			}
			public Guid IDReportingPOV
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDReportingPOV;
				}
			}
			public Guid IDProjectList
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDProjectList;
				}
			}
			public Guid IDProjectVariable
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDProjectVariable;
				}
			}
			public Guid IDReportingPOVLayout
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDReportingPOVLayout;
				}
			}
			public Guid IDProjectNameSharedString
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IDProjectNameSharedString;
				}
			}
			public String AliasValue
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_AliasValue;
				}
			}
			public String Value
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_Value;
				}
			}
			public String List
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_List;
				}
			}
			public String ListValue
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_ListValue;
				}
			}
			public Boolean IsEmpty
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IsEmpty;
				}
			}
			public Boolean IsListEmpty
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IsListEmpty;
				}
			}
			/// <summary>
			/// A DBNull FormatType column shows up here in the state that SetNull left.
			/// </summary>
			public IntValue FormatType
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_FormatType;
				}
			}
			public IntValue ListType
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_ListType;
				}
			}
			public Boolean IsHidden
			{
				get
				{
					if(!this.Loaded)
					{
						this.GetMembers();
					}
					return m_IsHidden;
				}
			}
		}
        
		/// <summary>
		/// CreateHistory overrides the base method that creates entries. It builds each entry
		/// through Root.Factory and passes on this collection's Root and Parent.
		/// </summary>
		public class ReportingPOVSettingHistories : HistoryCollectionBase<ReportingPOVSettingHistory>
		{
			
			protected override ReportingPOVSettingHistory CreateHistory()
			{
				return this.Root.Factory.CreateReportingPOVSettingHistory(this.Root, this.Parent);
			}
		}
	}
