using System;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace  AlnoLix.Tree
{
	/// <summary>
	/// Class storing historical VisualFrameworkRoleSetting objects made accessible from the member property of the same name in the VisualFrameworkRoleSetting class.
	/// </summary>
    public class VisualFrameworkRoleSettingHistory : HistoryBase
	{
        internal VisualFrameworkRoleSettingHistory(DataObjectBase Parent) : base(Parent) { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // Unlike the Value column, these ID columns have no DBNull check before conversion.
            this.m_ID = dr["ID"].ToGuid();
            this.m_IDRole = dr["IDRole"].ToGuid();
            this.m_IDSetting = dr["IDSetting"].ToGuid();
            // A database NULL in Value becomes a null string instead of a cast failure.
            if (!(dr["Value"] is DBNull))
                this.m_Value = (string)dr["Value"];
            else
                this.m_Value = null;
        }

        #region ID
		private Guid m_ID;

		/// <summary>
		/// The ID member of the VisualFrameworkRoleSettingHistory object.
		/// </summary>
		/// <value />
		/// <returns>
		/// ID of the object.		
		/// </returns>		
		
		public Guid ID {
			// Every getter loads all members on first access, so reading any single property fills
			// all four fields.
			get { if (!Loaded) GetMembers(); return m_ID; }
		}	
				
		#endregion ID
		

		#region IDRole
		private Guid m_IDRole;

		/// <summary>
		/// The IDRole member of the VisualFrameworkRoleSettingHistory object.
		/// </summary>
		/// <value />
		/// <returns>
		/// IDRole of the object.		
		/// </returns>		
		
		public Guid IDRole {
			get { if (!Loaded) GetMembers(); return m_IDRole; }
		}	
				
		#endregion IDRole
		

		#region IDSetting
		private Guid m_IDSetting;

		/// <summary>
		/// The IDSetting member of the VisualFrameworkRoleSettingHistory object.
		/// </summary>
		/// <value />
		/// <returns>
		/// IDSetting of the object.		
		/// </returns>		
		
		public Guid IDSetting {
			get { if (!Loaded) GetMembers(); return m_IDSetting; }
		}	
				
		#endregion IDSetting
		

		#region Value
        private string m_Value = null;

		/// <summary>
		/// The Value member of the VisualFrameworkRoleSettingHistory object.
		/// </summary>
		/// <value />
		/// <returns>
		/// Value of the object.		
		/// </returns>		
		
        public string Value {
			get { if (!Loaded) GetMembers(); return m_Value; }
		}	
				
		#endregion Value
		
	}
}
