using System.Data;
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Summary description for ModelParameterFileHistory.
	/// </summary>
    public class ModelParameterFileHistory : HistoryBase
    {
		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private System.Guid m_IDProjectCommand;
		private bool m_UseExternalFile;
		private string m_ExternalFilename;

        /// <summary>
        /// Class constructor for Histories,  setting the initial
        /// variables and the environment of the class
        /// </summary>
        internal ModelParameterFileHistory(DataObjectBase Parent)
            : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // Column names are written out here, so they must match the history table for
            // parameter files.
            m_ID = Tools.DWConvertion.ToGuid(dr["ID"]);
          
            m_IDModel = Tools.DWConvertion.ToGuid(dr["IDModel"]);
        
            // A direct cast: Name must never be DBNull in the history rows, or this throws.
            m_Name = ((string)dr["Name"]);
        
            if (!(dr["Description"] is DBNull)) 
				{
					m_Description = ((string)dr["Description"]);
				}
				else 
				{
					m_Description = null;
				}
        
            // A null project command is held as Guid.Empty, so Guid.Empty means no command and a
            // missing one cannot be told apart from that.
            if (!(dr["IDProjectCommand"] is DBNull)) 
				{
					m_IDProjectCommand = Tools.DWConvertion.ToGuid(dr["IDProjectCommand"]);
				}
				else 
				{
					m_IDProjectCommand = System.Guid.Empty;
				}
        
            // UseExternalFile goes through the shared boolean conversion, unlike the text fields,
            // which are cast directly.
            m_UseExternalFile = Tools.DWConvertion.ToBoolean(dr["UseExternalFile"]);
        
            if (!(dr["ExternalFilename"] is DBNull)) 
				{
					m_ExternalFilename = ((string)dr["ExternalFilename"]);
				}
				else 
				{
					m_ExternalFilename = null;
				}


            }
        /// <summary>
        /// This property is read-only
        /// </summary>
		public System.Guid ID
		{
			get
			{
				// Each getter loads the full row on first use, so reading any one property fills
				// in all of them.
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_ID;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public System.Guid IDModel
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_IDModel;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public string  Name
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_Name;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public string  Description
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_Description;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public System.Guid IDProjectCommand
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_IDProjectCommand;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public bool  UseExternalFile
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_UseExternalFile;
			}
		}
        /// <summary>
        /// This property is read-only
        /// </summary>
		public string  ExternalFilename
		{
			get
			{
				if ( !this.Loaded)
				{
					GetMembers();
				}      
				return m_ExternalFilename;
			}
		}
    }
}
