/*
 * Holds one read-only history version of a manually set user property value. RefreshMember copies
 * three Guid columns and three optional value columns from a DataRow into private fields. Each
 * public getter calls the base GetMembers first whenever Loaded is false. Nothing in the class
 * assigns the fields except RefreshMember. Database nulls in the string, XML and binary columns
 * become C# null, while the Guid columns go through DWConvertion.ToGuid with no DBNull branch.
 */
using System;
using System.Data;
using AlnoLix.Tools;

// <summary>Generierte Klassen aus Entity-Relationship Modell</summary>
namespace AlnoLix.Tree 
{
	#region SsoManualUserPropertyValueHistory
	/// <summary>
	/// History properties for readonly object
	/// </summary>
	public class SsoManualUserPropertyValueHistory : HistoryBase 
	{
        internal SsoManualUserPropertyValueHistory(DataObjectBase Parent)
            : base(Parent)
		{

		}

		#region RefreshMember
        /// <summary>
        /// Overwrites every field from the row, so a second call fully replaces the previous
        /// version's values; the row must contain all six column names or the indexer throws.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            // A DBNull value cannot be cast to string, so each optional column is tested first and
            // mapped to null instead.
            if (!(dr["StringValue"] is DBNull))
                m_StringValue = (string)dr["StringValue"];
            else
                m_StringValue = null;
            if (!(dr["XmlValue"] is DBNull))
                m_XmlValue = (string)dr["XmlValue"];
            else
                m_XmlValue = null;
            // The binary column is cast directly to byte[], so a non-null value must already
            // arrive as a byte array from the data layer.
            if (!(dr["BinaryValue"] is DBNull))
                m_BinaryValue = (byte[])dr["BinaryValue"];
            else
                m_BinaryValue = null;
        }
		#endregion RefreshMember

        /// <summary>
        /// Filled only by RefreshMember; until then the Guids stay Guid.Empty and the reference
        /// fields stay null.
        /// </summary>
        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private Guid m_IDCombAuthObj;
        private string m_StringValue;
        private string m_XmlValue;
        private byte[] m_BinaryValue;

        public Guid ID
        {
            get
            {
                // Same guard in every getter: a version not yet loaded triggers GetMembers before
                // the field is read.
                if (!Loaded) GetMembers();

                return m_ID;
            }
        }

        public Guid IDSsoPropertyDefinition
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDSsoPropertyDefinition;
            }
        }

        public Guid IDCombAuthObj
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_IDCombAuthObj;
            }
        }

        public string StringValue
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_StringValue;
            }
        }

        public string XmlValue
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_XmlValue;
            }
        }

        public byte[] BinaryValue
        {
            get
            {
                if (!Loaded) GetMembers();

                return m_BinaryValue;
            }
        }

    }
	#endregion SsoManualUserPropertyValueHistory
}
