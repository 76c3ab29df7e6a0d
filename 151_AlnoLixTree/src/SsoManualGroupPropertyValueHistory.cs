/*
 * Holds one history record with an ID, two related IDs and a value kept as a string, as XML or as
 * binary. RefreshMember copies a DataRow's columns into private fields. Every public getter first
 * calls GetMembers whenever Loaded is false, so the fields are read lazily on first access. There
 * are no setters, so callers can only read a record.
 */
using System;
using System.Data;
using AlnoLix.Tools;
using QuateTo.Tools;

namespace AlnoLix.Tree
{
    public class SsoManualGroupPropertyValueHistory : HistoryBase
    {
        #region private fields

        private Guid m_ID;
        private Guid m_IDSsoPropertyDefinition;
        private Guid m_IDCombAuthObj;
        private string m_StringValue;
        private string m_XmlValue;
        private byte[] m_BinaryValue;

        #endregion private fields

        internal SsoManualGroupPropertyValueHistory ( DataObjectBase Parent ) : base( Parent ){ }
        

	    /// <summary>
	    /// Copies the row into the fields. The three Guid columns go through DWConvertion.ToGuid,
	    /// and the three value columns become null when the row holds DBNull.
	    /// </summary>
	    internal override void RefreshMember(DataRow dr)
	    {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
            m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
            if(!(dr["StringValue"] is DBNull))
                m_StringValue = (string)dr["StringValue"];
            else
                m_StringValue = null;
            if(!(dr["XmlValue"] is DBNull))
                m_XmlValue = (string)dr["XmlValue"];
            else
                m_XmlValue = null;
            // The binary column is cast straight to byte[], so a non-null value must already be a
            // byte array in the row.
            if(!(dr["BinaryValue"] is DBNull))
                m_BinaryValue = (byte[])dr["BinaryValue"];
            else
                m_BinaryValue = null;
	    }
		#region properties
		
		        public Guid ID { 
            get 
            { 
                // Loaded false means the fields may not be filled yet, so GetMembers runs before
                // the field is returned; every getter below repeats this check.
                if(Loaded == false)
					GetMembers();
                return m_ID; 
            } 
        }
        public Guid IDSsoPropertyDefinition { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_IDSsoPropertyDefinition; 
            } 
        }
        public Guid IDCombAuthObj { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_IDCombAuthObj; 
            } 
        }
        public string StringValue { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_StringValue; 
            } 
        }
        public string XmlValue { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_XmlValue; 
            } 
        }
        public byte[] BinaryValue { 
            get 
            { 
                if(Loaded == false)
					GetMembers();
                return m_BinaryValue; 
            } 
        }
        #endregion
    }
}
