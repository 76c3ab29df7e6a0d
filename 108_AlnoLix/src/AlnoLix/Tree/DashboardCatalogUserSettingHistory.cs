using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    ///	Historic class for DashboardCatalogUserSetting 
    /// </summary>
    public class DashboardCatalogUserSettingHistory : HistoryBase
    {
		private Guid m_ID;
		private Guid m_IDProjectOrModel;
		private Guid m_IDAuthorizationObject;
		private Guid m_IDSetting;
		private string m_Value;

        /// <summary>
        /// History objects are read-only, and their values are filled from a row by RefreshMember.
        /// </summary>
        internal DashboardCatalogUserSettingHistory(DataObjectBase Parent) : base(Parent)
        { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
			 // This overload passes the raw column value to ToGuid, not its string form.
			 m_ID = DWConvertion.ToGuid(dr["ID"]);
			 m_IDProjectOrModel = DWConvertion.ToGuid(dr["IDProjectOrModel"]);
			 if( !(dr["IDAuthorizationObject"] is System.DBNull) )
			 {
				 m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			 }
			 else
			 {
				//Value is NULL in DB load as empty
				m_IDAuthorizationObject = Guid.Empty;
			 }
			 m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
			 // A NULL value loads as null, not as an empty string.
			 if( !(dr["Value"] is System.DBNull) )
			 {
				 m_Value = (string)dr["Value"];
			 }
			 else
			 {
				//Value is NULL in DB load as null
				m_Value = null;
			 }

        }

		/// <summary>
		/// ID (type Guid) of the DashboardCatalogUserSetting 
		/// </summary>
        public Guid ID
        {
            // Each getter loads the row on first access through GetMembers, so a caller never sees
            // default values.
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_ID; 
            }
        }
		/// <summary>
		/// ID (type Guid) of the ProjectOrModel 
		/// </summary>
        public Guid IDProjectOrModel
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDProjectOrModel; 
            }
        }
		/// <summary>
		/// ID (type Guid) of the AuthorizationObject 
		/// </summary>
        public Guid IDAuthorizationObject
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDAuthorizationObject; 
            }
        }
		/// <summary>
		/// ID (type Guid) of the Setting 
		/// </summary>
        public Guid IDSetting
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDSetting; 
            }
        }
		/// <summary>
		/// Value of type string 
		/// This field can be set to DBNull
		/// </summary>
        public string Value
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_Value; 
            }
        }
    }
}
