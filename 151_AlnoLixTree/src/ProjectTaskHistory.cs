/*
 * Holds one historical snapshot of a project task: its start time, an optional repeat value, a
 * day-of-week string and an optional XML payload with its definition id. RefreshMember fills the
 * fields from a DataRow. Every property getter runs the HistoryBase load through GetMembers while
 * Loaded is false before returning its field.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using System.Drawing.Imaging;
using AlnoLix.ServerConnect;
using AlnoLix.LogAPI;
using AlnoLix.Replication;
namespace AlnoLix.Tree {
	public class ProjectTaskHistory : HistoryBase {
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Description;
		private DateTime m_Starttime;
		/// <summary>
		/// Created once with IntValue.DefaultValue and false. RefreshMember reuses this same
		/// object, setting Value or calling SetNull, instead of replacing it.
		/// </summary>
		private IntValue m_Periodical=new IntValue(IntValue.DefaultValue,false);
		private string m_DayOfWeek;
		private string m_XML;
		private Guid m_IDXMLDefinition;

		internal ProjectTaskHistory(DataObjectBase Parent) : base(Parent) {}

		internal override void RefreshMember(DataRow dr){
			m_ID=DWConvertion.ToGuid(dr["ID"]);
			m_IDProject=DWConvertion.ToGuid(dr["IDProject"]);
			m_Name=(string)dr["Name"];
			if(dr["Description"]!=System.DBNull.Value){
				m_Description=(string)dr["Description"];
			}else{
				m_Description=null;
			}
			// Starttime is unboxed directly, so the column must hold a non-null DateTime or the
			// cast throws InvalidCastException.
			m_Starttime=(DateTime)dr["Starttime"];
			if(dr["Periodical"]!=System.DBNull.Value){
				// Convert.ToInt32 accepts any numeric column type. A DBNull column takes the
				// SetNull branch instead.
				m_Periodical.Value=Convert.ToInt32(dr["Periodical"]);
			}else{
				m_Periodical.SetNull();
			}
			if(dr["DayOfWeek"]!=System.DBNull.Value){
				m_DayOfWeek=(string)dr["DayOfWeek"];
			}else{
				m_DayOfWeek=null;
			}
			if(dr["XML"]!=System.DBNull.Value){
				m_XML=(string)dr["XML"];
			}else{
				m_XML=null;
			}
			if(dr["IDXMLDefinition"]!=System.DBNull.Value){
				m_IDXMLDefinition=DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			}else{
				m_IDXMLDefinition=Guid.Empty;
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
		public   DateTime Starttime{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_Starttime;
			}
		}
		public   IntValue Periodical{
			get{
				if(!Loaded){
					GetMembers();
				}
				// Returns the IntValue field itself, so its null state is whatever the last
				// RefreshMember left.
				return m_Periodical;
			}
		}
		public   string DayOfWeek{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_DayOfWeek;
			}
		}
		public   string XML{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_XML;
			}
		}
		public   Guid IDXMLDefinition{
			get{
				if(!Loaded){
					GetMembers();
				}
				return m_IDXMLDefinition;
			}
		}
		#endregion // Properties
	}
}
