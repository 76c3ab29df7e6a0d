/*
 * Holds one historical state of a setting definition. It records an optional parent setting; the
 * type, data type and authentication level references; a name and description; a default value; a
 * version range kept as strings; and an optional XML definition with its own ID. RefreshMember
 * copies one DataRow into the private fields, mapping database nulls to Guid.Empty for Guid
 * columns and to null for string columns. Each public property is read-only, calls the base
 * GetMembers while Loaded is false and then returns its field, so values change only through
 * another RefreshMember.
 */
using System;
using System.Data;
using System.Xml.Schema;
using AlnoLix.Tools;
using QuateTo.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	#region SettingHistory
	    public class SettingHistory : HistoryBase
	    {
		    internal SettingHistory(DataObjectBase Parent) : base(Parent){}

            #region Members Definition
            #region m_ID / ID (Guid / Guid)
            private Guid m_ID;
            #endregion
            #region m_IDParentSetting / IDParentSetting (Guid / Guid)
            /// <summary>
            /// Guid.Empty when the row's IDParentSetting column is DBNull.
            /// </summary>
            private Guid m_IDParentSetting;
            #endregion
            #region m_IDSettingType / IDSettingType (Guid / Guid)
            private Guid m_IDSettingType;
            #endregion
            #region m_IDSettingDataType / IDSettingDataType (Guid / Guid)
            private Guid m_IDSettingDataType;
            #endregion
            #region m_IDSettingAuthenticationLevel / IDSettingAuthenticationLevel (Guid / Guid)
            private Guid m_IDSettingAuthenticationLevel;
            #endregion
            #region m_Name / Name (String / String)
            private String m_Name;
            #endregion
            #region m_Description / Description (String / String)
            private String m_Description;
            #endregion
            #region m_DefaultValue / DefaultValue (String / String)
            private String m_DefaultValue;
            #endregion
            #region m_FromVersion / FromVersion (String / String)
            /// <summary>
            /// FromVersion and ToVersion are plain strings. Nothing here parses or compares them,
            /// so ordering such as 1.10 against 1.9 is left to callers.
            /// </summary>
            private String m_FromVersion;
            #endregion
            #region m_ToVersion / ToVersion (String / String)
            private String m_ToVersion;
            #endregion
            #region m_XMLDefinition / XMLDefinition (String / String)
            /// <summary>
            /// The XML text and IDXMLDefinition are read independently, so a row may carry either
            /// one, both or neither.
            /// </summary>
            private String m_XMLDefinition;
            #endregion
            #region m_IDXMLDefinition / IDXMLDefinition (Guid / Guid)
            private Guid m_IDXMLDefinition;
            #endregion
            #endregion

            #region Members Procedure
            /// <summary>
            /// Reads twelve columns. ID, IDSettingType, IDSettingDataType,
            /// IDSettingAuthenticationLevel and Name are read without a DBNull check, and the other
            /// seven are checked first. Every named column must exist in the row's table, otherwise
            /// the DataRow indexer throws ArgumentException.
            /// </summary>
            internal override void RefreshMember(DataRow dr)
            {
	            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
	            if(!(dr["IDParentSetting"] is DBNull))
	            {
		            this.m_IDParentSetting = DWConvertion.ToGuid(dr["IDParentSetting"]);
	            }
	            else
	            {
		            this.m_IDParentSetting = System.Guid.Empty;
	            }
	            // These three Guid columns have no DBNull check, so the row must supply values for
	            // them.
	            this.m_IDSettingType = DWConvertion.ToGuid(dr["IDSettingType"]);
	            this.m_IDSettingDataType = DWConvertion.ToGuid(dr["IDSettingDataType"]);
	            this.m_IDSettingAuthenticationLevel = DWConvertion.ToGuid(dr["IDSettingAuthenticationLevel"]);
	            // Direct cast: a DBNull Name throws InvalidCastException instead of becoming null.
	            this.m_Name = (String)dr["Name"];
	            if(!(dr["Description"] is DBNull))
	            {
		            this.m_Description = (String)dr["Description"];
	            }
	            else
	            {
		            this.m_Description = null;
	            }
	            // A DBNull default becomes null, while an empty-string default is kept as an empty
	            // string, so callers can tell "no default" from "empty default".
	            if(!(dr["DefaultValue"] is DBNull))
	            {
		            this.m_DefaultValue = (String)dr["DefaultValue"];
	            }
	            else
	            {
		            this.m_DefaultValue = null;
	            }
	            if(!(dr["FromVersion"] is DBNull))
	            {
		            this.m_FromVersion = (String)dr["FromVersion"];
	            }
	            else
	            {
		            this.m_FromVersion = null;
	            }
	            if(!(dr["ToVersion"] is DBNull))
	            {
		            this.m_ToVersion = (String)dr["ToVersion"];
	            }
	            else
	            {
		            this.m_ToVersion = null;
	            }
	            if(!(dr["XMLDefinition"] is DBNull))
	            {
		            this.m_XMLDefinition = (String)dr["XMLDefinition"];
	            }
	            else
	            {
		            this.m_XMLDefinition = null;
	            }
	            // Unlike the string columns above, a null Guid becomes Guid.Empty because Guid is
	            // a value type and cannot hold null.
	            if(!(dr["IDXMLDefinition"] is DBNull))
	            {
		            this.m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
	            }
	            else
	            {
		            this.m_IDXMLDefinition = System.Guid.Empty;
	            }
            }
            #endregion

            #region Members Accessor
            #region ID (Guid / Guid)
            public Guid ID
		    {
			    get
			    {
				    // Lazy load: GetMembers runs on a read while Loaded is false, and later reads
				    // return the stored field.
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_ID;
			    }
		    }
            #endregion
            #region IDParentSetting (Guid / Guid)
            public Guid IDParentSetting
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDParentSetting;
			    }
		    }
            #endregion
            #region IDSettingType (Guid / Guid)
            public Guid IDSettingType
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDSettingType;
			    }
		    }
            #endregion
            #region IDSettingDataType (Guid / Guid)
            public Guid IDSettingDataType
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDSettingDataType;
			    }
		    }
            #endregion
            #region IDSettingAuthenticationLevel (Guid / Guid)
            public Guid IDSettingAuthenticationLevel
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDSettingAuthenticationLevel;
			    }
		    }
            #endregion
            #region Name (String / String)
            public String Name
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_Name;
			    }
		    }
            #endregion
            #region Description (String / String)
            public String Description
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    // Returns null when the row's Description column was DBNull, so code that
				    // formats it must allow for null.
				    return this.m_Description;
			    }
		    }
            #endregion
            #region DefaultValue (String / String)
            public String DefaultValue
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_DefaultValue;
			    }
		    }
            #endregion
            #region FromVersion (String / String)
            public String FromVersion
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_FromVersion;
			    }
		    }
            #endregion
            #region ToVersion (String / String)
            public String ToVersion
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_ToVersion;
			    }
		    }
            #endregion
            #region XMLDefinition (String / String)
            public String XMLDefinition
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_XMLDefinition;
			    }
		    }
            #endregion
            #region IDXMLDefinition (Guid / Guid)
            public Guid IDXMLDefinition
		    {
			    get
			    {
				    if(!this.Loaded)
				    {
					    this.GetMembers();
				    }
				    return this.m_IDXMLDefinition;
			    }
		    }
            #endregion
            #endregion
        }
	#endregion
}
