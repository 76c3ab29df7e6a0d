/*
 * Holds one historical version of a permission record and exposes its columns as read-only
 * properties. RefreshMember copies a DataRow into the private fields, and every property getter
 * first calls the base class GetMembers whenever Loaded is false, so values are filled lazily on
 * first read. Properties builds a history of properties for the same parent and stamp version.
 */
using System;
using AlnoLix.Tools;
using System.Data;

namespace AlnoLix.Tree
{
    public class PermissionHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_Type;
        private string m_Name;
        private string m_Description;
        private string m_XMLDefinition;
        private Guid m_IDXMLDefinition;

        internal PermissionHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        public PropertiesHistory Properties
        {
            get
            {
                // A new collection is built on every read, initialised with this record's parent
                // and StampVersion so the properties come from the same version as this
                // permission; keep the result if reading it repeatedly.
                PropertiesHistory col = new PropertiesHistory(this.Root());
                col.Init(this.Parent(), this.StampVersion);
                return col;
            }
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_Type = DWConvertion.ToGuid(dr["Type"]);
            // Name has no DBNull check, so the row must hold a non-null Name or this cast throws
            // InvalidCastException.
            m_Name = (string)dr["Name"];
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            if (!(dr["XMLDefinition"] is System.DBNull))
            {
                m_XMLDefinition = (string)dr["XMLDefinition"];
            }
            else
            {
                m_XMLDefinition = null;
            }

            // A missing IDXMLDefinition is stored as Guid.Empty rather than null, so callers test
            // for Guid.Empty; a missing Description or XMLDefinition becomes null.
            if (!(dr["IDXMLDefinition"] is System.DBNull))
            {
                m_IDXMLDefinition = DWConvertion.ToGuid(dr["IDXMLDefinition"]);
            }
            else
            {
                m_IDXMLDefinition = System.Guid.Empty;
            }
        }

        public Guid ID
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_ID;
            }
        }

        public Guid Type
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Type;
            }
        }

        public string Name
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Name;
            }
        }

        public string Description
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_Description;
            }
        }

        public string XMLDefinition
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_XMLDefinition;
            }
        }

        public Guid IDXMLDefinition
        {
            get
            {
                if (!this.Loaded)
                {
                    GetMembers();
                }
                return m_IDXMLDefinition;
            }
        }
    }
}
