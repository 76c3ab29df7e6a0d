/*
 * Copies one row that describes an extended property of an object type into read-only fields.
 * These are the type's ID and name, the property and field names with their optional descriptions,
 * a default value and a data type name.
 */
using System;
using System.Data;

namespace AlnoLix.Replication
{
    internal class ObjectExtPropInfo
    {
		private string m_IDObject = null;
		private string m_ObjectName = null;
		private string m_ExtPropName = null;
        private string m_ExtPropDescription = null;
		private string m_ExtFieldName = null;
        private string m_ExtFieldDescription = null;
        private string m_DefaultValue = null;
        private string m_DataTypeName = null;

		public ObjectExtPropInfo(DataRow extPropInfo)
		{
            // A null row leaves every field null.
            if (extPropInfo != null)
            {
                // The ID is upper-cased so it compares equal to IDs taken the same way, as
                // ObjectInfo does with the same column.
                m_IDObject = extPropInfo["IDObjType"].ToString().ToUpper();
                m_ObjectName = (string)extPropInfo["ObjName"];
                m_ExtPropName = (string)extPropInfo["ExtPropName"];
                // Only the two descriptions and the default value may be DBNull, and they are then
                // left null. The other columns are cast straight to string and must hold text.
                if (extPropInfo["ExtPropDescription"] != System.DBNull.Value)
                    m_ExtPropDescription = (string)extPropInfo["ExtPropDescription"];
                m_ExtFieldName = (string)extPropInfo["ExtFieldName"];
                if (extPropInfo["ExtFieldDescription"] != System.DBNull.Value)
                    m_ExtFieldDescription = (string)extPropInfo["ExtFieldDescription"];
                if (extPropInfo["DefaultValue"] != System.DBNull.Value)
                    m_DefaultValue = (string)extPropInfo["DefaultValue"];
                m_DataTypeName = (string)extPropInfo["DataTypeName"];
            }
		}

		public string IDObject
		{
			get{return m_IDObject;}
		}

		public string ObjectName
		{
			get{return m_ObjectName;}
		}

		public string ExtPropName
		{
			get{return m_ExtPropName;}
		}

		public string ExtPropDescription
		{
			get{return m_ExtPropDescription;}
		}

		public string ExtFieldName
		{
			get{return m_ExtFieldName;}
		}

		public string ExtFieldDescription
		{
			get{return m_ExtFieldDescription;}
		}

		public string DefaultValue
		{
			get{return m_DefaultValue;}
		}

		public string DataTypeName
		{
			get{return m_DataTypeName;}
		}
    }
}
