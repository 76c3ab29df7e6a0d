/*
 * Holds one historical snapshot of a shared media record, including its optional binary stream,
 * file name and linked content. RefreshMember copies a DataRow's columns into private fields. Each
 * public property runs the HistoryBase load through GetMembers while Loaded is false, then returns
 * the stored field. Required columns are cast directly, while optional ones turn DBNull into null
 * or Guid.Empty.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public  class ProjectSharedMediaHistory : HistoryBase {
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private Guid m_IDProjectMediaType;
		private byte[] m_MediaStream;
		private string m_Filename;
		private Guid m_IDProjectContent;
		private int m_ProjectContentState;

		internal ProjectSharedMediaHistory(DataObjectBase Parent) : base(Parent) {}

		internal override void RefreshMember(DataRow dr){
			m_ID=DWConvertion.ToGuid(dr["ID"]);
			m_IDProject=DWConvertion.ToGuid(dr["IDProject"]);
			// Name is cast without a DBNull check, so a null Name column throws
			// InvalidCastException.
			m_Name=(string)dr["Name"];
			if(dr["Description"]!=System.DBNull.Value){
				m_Description=(string)dr["Description"];
			}else{
				m_Description=null;
			}
			m_IDProjectMediaType=DWConvertion.ToGuid(dr["IDProjectMediaType"]);
			if(dr["MediaStream"]!=System.DBNull.Value){
				m_MediaStream=(byte[])dr["MediaStream"];
			}else{
				m_MediaStream=null;
			}
			if(dr["Filename"]!=System.DBNull.Value){
				m_Filename=(string)dr["Filename"];
			}else{
				m_Filename=null;
			}
			if(dr["IDProjectContent"]!=System.DBNull.Value){
				m_IDProjectContent=DWConvertion.ToGuid(dr["IDProjectContent"]);
			}else{
				// A null IDProjectContent column becomes Guid.Empty, so callers see no difference
				// between an empty guid stored in the data and a missing one.
				m_IDProjectContent=Guid.Empty;
			}
			// Convert.ToInt32 accepts any numeric column type but throws on DBNull, so every row
			// needs a ProjectContentState value.
			m_ProjectContentState=Convert.ToInt32(dr["ProjectContentState"]);
		}
		#region Properties
		public   Guid ID{
			get{
				// Every getter follows this pattern. Reading any property before the entry is
				// loaded can trigger the base-class load.
				if(!Loaded){
					GetMembers();
				}
				return m_ID;
			}
		}
		public   Guid IDProject{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_IDProject;
			}
		}
		public   string Name{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_Name;
			}
		}
		public   string Description{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_Description;
			}
		}
		public   Guid IDProjectMediaType{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_IDProjectMediaType;
			}
		}
		public   byte[] MediaStream{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_MediaStream;
			}
		}
		public   string Filename{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_Filename;
			}
		}
		public   Guid IDProjectContent{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_IDProjectContent;
			}
		}
		public   int ProjectContentState{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_ProjectContentState;
			}
		}
		#endregion // Properties
	}
}
