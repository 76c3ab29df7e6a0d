/*
 * Read-only snapshot of a history row for a user property value. It keys the value by its own ID,
 * a property definition ID and an IDCombAuthObj Guid, and holds the value itself as a string, as
 * XML text and as binary data. RefreshMember maps each value column's DBNull to null
 * independently, so any combination of the three forms may be present. Each getter calls
 * GetMembers while the base Loaded flag is false, so the row is read on first access.
 */
namespace AlnoLix.Tree
{
    using AlnoLix.Tools;
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;

    public class SsoManualUserPropertyValueHistory : HistoryBase
    {
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private Guid m_IDCombAuthObj;
        private string m_StringValue;
        private string m_XmlValue;
        private byte[] m_BinaryValue;

        internal SsoManualUserPropertyValueHistory(DataObjectBase Parent) : base(Parent)
        {
        }

        internal override void RefreshMember(DataRow dr)
        {
            // The three keys are converted with DWConvertion.ToGuid and have no DBNull branch,
            // unlike the value columns below.
            this.m_ID = DWConvertion.ToGuid(dr["ID"]);
            this.m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            this.m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            // Each value column is checked separately, so readers have to test StringValue,
            // XmlValue and BinaryValue for null one by one rather than assume a single form is
            // filled.
            if (!(dr["StringValue"] is DBNull))
            {
                this.m_StringValue = (string) dr["StringValue"];
            }
            else
            {
                this.m_StringValue = null;
            }
            if (!(dr["XmlValue"] is DBNull))
            {
                // XmlValue is kept as raw text and is not parsed here, so malformed XML is not
                // detected on load.
                this.m_XmlValue = (string) dr["XmlValue"];
            }
            else
            {
                this.m_XmlValue = null;
            }
            if (!(dr["BinaryValue"] is DBNull))
            {
                // A non-null BinaryValue column must hold a byte array; any other type throws
                // InvalidCastException on this cast.
                this.m_BinaryValue = (byte[]) dr["BinaryValue"];
            }
            else
            {
                this.m_BinaryValue = null;
            }
        }

        public Guid ID
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_ID;
            }
        }

        public Guid IDSsoPropertyDefinition
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDSsoPropertyDefinition;
            }
        }

        public Guid IDCombAuthObj
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_IDCombAuthObj;
            }
        }

        public string StringValue
        {
            get
            {
                // The first getter read loads all six fields together.
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_StringValue;
            }
        }

        public string XmlValue
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                return this.m_XmlValue;
            }
        }

        public byte[] BinaryValue
        {
            get
            {
                if (!base.Loaded)
                {
                    this.GetMembers();
                }
                // Returns the field's own array, so a caller that writes into it alters this
                // snapshot's data.
                return this.m_BinaryValue;
            }
        }
    }
}
