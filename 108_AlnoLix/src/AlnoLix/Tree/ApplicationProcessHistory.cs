using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    /// <summary>
    ///	Historic class for ApplicationProcess 
    /// </summary>
    public class ApplicationProcessHistory : HistoryBase
    {
		private Guid m_ID;
		private Guid m_IDProject;
		private string m_Name;
		private string m_Category;
		private Guid m_IDNameProjectSharedString;
		private Guid m_IDDescProjectSharedString;
		private string m_EngineVersion;
		private string m_RuntimeVersion;
		private int m_Version;
		private int m_DescriptorType;
		private string m_Descriptor;
		private int m_DefinitionType;
		private string m_Definition;
		/// <summary>
		/// BoolValue keeps a null state apart from false, so a NULL in the database stays null.
		/// </summary>
		private BoolValue m_IsNewProcess = new BoolValue(BoolValue.DefaultValue, false);

        internal ApplicationProcessHistory(DataObjectBase Parent) : base(Parent)
        { }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
			 m_ID = DWConvertion.ToGuid(dr["ID"]);
			 m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			 // Name, Category, the version strings, Descriptor and Definition are cast directly,
			 // so a NULL in any of them throws.
			 m_Name = (string)dr["Name"];
			 m_Category = (string)dr["Category"];
			 if( !(dr["IDNameProjectSharedString"] is System.DBNull) )
			 {
				 m_IDNameProjectSharedString = DWConvertion.ToGuid(dr["IDNameProjectSharedString"]);
			 }
			 else
			 {
				//Value is NULL in DB load as empty
				m_IDNameProjectSharedString = Guid.Empty;
			 }
			 if( !(dr["IDDescProjectSharedString"] is System.DBNull) )
			 {
				 m_IDDescProjectSharedString = DWConvertion.ToGuid(dr["IDDescProjectSharedString"]);
			 }
			 else
			 {
				//Value is NULL in DB load as empty
				m_IDDescProjectSharedString = Guid.Empty;
			 }
			 m_EngineVersion = (string)dr["EngineVersion"];
			 m_RuntimeVersion = (string)dr["RuntimeVersion"];
			 // Convert.ToInt32 throws on DBNull, so these integer columns must be filled.
			 m_Version = Convert.ToInt32(dr["Version"]);
			 m_DescriptorType = Convert.ToInt32(dr["DescriptorType"]);
			 m_Descriptor = (string)dr["Descriptor"];
			 m_DefinitionType = Convert.ToInt32(dr["DefinitionType"]);
			 m_Definition = (string)dr["Definition"];
			 if( !(dr["IsNewProcess"] is System.DBNull) )
			 {
				 // Set through Value on the existing instance, so a reload changes the same object
				 // callers already hold.
				 m_IsNewProcess.Value = DWConvertion.ToBoolean(dr["IsNewProcess"]);
			 }
			 else
			 {
				//Value is NULL in DB load as null
				m_IsNewProcess.SetNull();
			 }

        }

		/// <summary>
		/// ID (type Guid) of the ApplicationProcess 
		/// </summary>
        public Guid ID
        {
            // Every getter calls GetMembers on first access, so reading any property loads the
            // whole row.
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
		/// ID (type Guid) of the Project 
		/// </summary>
        public Guid IDProject
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDProject; 
            }
        }
		/// <summary>
		/// Name of type string 
		/// </summary>
        public string Name
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_Name; 
            }
        }
		/// <summary>
		/// Category of type string 
		/// </summary>
        public string Category
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_Category; 
            }
        }
		/// <summary>
		/// ID (type Guid) of the NameProjectSharedString
		/// This field can be set to DBNull
		/// </summary>
        public Guid IDNameProjectSharedString
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDNameProjectSharedString; 
            }
        }
		/// <summary>
		/// ID (type Guid) of the DescProjectSharedString
		/// This field can be set to DBNull
		/// </summary>
        public Guid IDDescProjectSharedString
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IDDescProjectSharedString; 
            }
        }
		/// <summary>
		/// EngineVersion of type string 
		/// </summary>
        public string EngineVersion
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_EngineVersion; 
            }
        }
		/// <summary>
		/// RuntimeVersion of type string 
		/// </summary>
        public string RuntimeVersion
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_RuntimeVersion; 
            }
        }
		/// <summary>
		/// Version of type int 
		/// </summary>
        public int Version
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_Version; 
            }
        }
		/// <summary>
		/// DescriptorType of type int 
		/// </summary>
        public int DescriptorType
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_DescriptorType; 
            }
        }
		/// <summary>
		/// Descriptor of type string 
		/// </summary>
        public string Descriptor
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_Descriptor; 
            }
        }
		/// <summary>
		/// DefinitionType of type int 
		/// </summary>
        public int DefinitionType
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_DefinitionType; 
            }
        }
		/// <summary>
		/// Definition of type string 
		/// </summary>
        public string Definition
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_Definition; 
            }
        }
		/// <summary>
		/// IsNewProcess of type BoolValue 
		/// This field can be set to DBNull
		/// </summary>
        public BoolValue IsNewProcess
        {
            get 
            {
                if(!Loaded)
                {
                    GetMembers();
                }
                return this.m_IsNewProcess; 
            }
        }
    }
}
