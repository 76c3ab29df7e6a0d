/*
 * Holds one historical snapshot of a shared string's text in one language. RefreshMember copies
 * three guid columns and the optional Content from a DataRow. Each property triggers the
 * HistoryBase load through GetMembers while Loaded is false, then returns its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public  class ProjectSharedStringValueHistory : HistoryBase {
		private Guid m_ID;
		private Guid m_IDProjectSharedString;
		private Guid m_IDProjectLanguage;
		private string m_Content;

		internal ProjectSharedStringValueHistory(DataObjectBase Parent) : base(Parent) {}

		internal override void RefreshMember(DataRow dr){
			m_ID=DWConvertion.ToGuid(dr["ID"]);
			m_IDProjectSharedString=DWConvertion.ToGuid(dr["IDProjectSharedString"]);
			m_IDProjectLanguage=DWConvertion.ToGuid(dr["IDProjectLanguage"]);
			// DBNull in Content becomes null instead of throwing, while the guid columns are left
			// to DWConvertion.ToGuid.
			if(dr["Content"]!=System.DBNull.Value){
				m_Content=(string)dr["Content"];
			}else{
				m_Content=null;
			}
		}
		#region Properties
		public   Guid ID{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_ID;
			}
		}
		public   Guid IDProjectSharedString{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_IDProjectSharedString;
			}
		}
		public   Guid IDProjectLanguage{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_IDProjectLanguage;
			}
		}
		public   string Content{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_Content;
			}
		}
		#endregion // Properties
	}
}
