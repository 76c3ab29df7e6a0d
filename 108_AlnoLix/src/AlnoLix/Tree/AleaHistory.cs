/*
 * Holds one historic snapshot of a project-or-model record. RefreshMember copies the ID,
 * IDProject, Name, Description and VersionStamp columns of a DataRow into private fields. Each
 * read-only property calls the base GetMembers while Loaded is false, then returns its field.
 */
#pragma warning disable 1591

using System;
using AlnoLix.Tree;
using AlnoLix;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI;
namespace AlnoLix.Tree {

    /// <summary>
    /// This is the Historyobject for ProjectOrModel
    /// </summary>	
    public class AleaHistory: HistoryBase
    {

		
		private System.Guid m_ID;
		
		private System.Guid m_IDProject;
		
		private string m_Name;
		
		private string m_Description;
		
		private IntValue m_VersionStamp=new IntValue(IntValue.DefaultValue,false);
	
        internal AleaHistory(DataObjectBase Parent): base(Parent){
        }
    
        internal override void RefreshMember(DataRow dr){
	
		m_ID =DWConvertion.ToGuid(dr["ID"]);		
		
		m_IDProject =DWConvertion.ToGuid(dr["IDProject"]);		
		
		// Name is cast straight from the row with no DBNull branch, so the column must hold a
		// string; a DBNull there throws InvalidCastException.
		m_Name =(string)dr["Name"];		
		
		if (!(dr["Description"] is System.DBNull)){
		m_Description =(string)dr["Description"];		
		}else {
		m_Description = null;
		}
		
		// VersionStamp keeps an explicit null state: DBNull calls SetNull instead of storing 0,
		// and any numeric column type is converted, so a stored long 7 becomes 7.
		if (!(dr["VersionStamp"] is System.DBNull)){
		m_VersionStamp.Value =Convert.ToInt32(dr["VersionStamp"]);
		}else {
		m_VersionStamp.SetNull();
		}
		
	}
	
	
	 /// <summary>
        /// Returns the ID value.
        /// </summary>
        public System.Guid ID{      
			get{
				// Each getter checks Loaded first, so reading any property while Loaded is false
				// goes through GetMembers before the field is returned.
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_ID;				
				}
				
            }
	
	 /// <summary>
        /// Returns the IDProject value.
        /// </summary>
        public System.Guid IDProject{      
			get{
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_IDProject;				
				}
				
            }
	
	 /// <summary>
        /// Returns the Name value.
        /// </summary>
        public string Name{      
			get{
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_Name;				
				}
				
            }
	
	 /// <summary>
        /// Returns the Description value.
        /// </summary>
        public string Description{      
			get{
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_Description;				
				}
				
            }
	
	 /// <summary>
        /// Returns the VersionStamp value.
        /// </summary>
        public IntValue VersionStamp{      
			get{
				if (!this.Loaded){
				this.GetMembers();
				}
				return m_VersionStamp;				
				}
				
            }
	
    }
}

#pragma warning restore 1591
