/*
 * Copies one extended-property metadata row into read-only string properties.
 */
using System;
using System.Data;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectExtPropInfo
    {
        /// <summary>
        /// A null row leaves everything null. IDObjType is converted with ToString and upper-cased,
        /// so the column can be any type, for example a Guid. ObjName, ExtPropName, ExtFieldName
        /// and DataTypeName are cast to string and must not be DBNull. ExtPropDescription,
        /// ExtFieldDescription and DefaultValue are checked against DBNull and stay null when the
        /// column is empty.
        /// </summary>
        public ObjectExtPropInfo(DataRow extPropInfo)
        {
            DataTypeName = null;
            DefaultValue = null;
            ExtFieldDescription = null;
            ExtFieldName = null;
            ExtPropDescription = null;
            ObjectName = null;
            IDObject = null;
            ExtPropName = null;

            if (extPropInfo != null)
            {
                IDObject = extPropInfo["IDObjType"].ToString().ToUpper();
                ObjectName = (string)extPropInfo["ObjName"];
                ExtPropName = (string)extPropInfo["ExtPropName"];

                if (extPropInfo["ExtPropDescription"] != DBNull.Value)
                {
                    ExtPropDescription = (string)extPropInfo["ExtPropDescription"];
                }
                ExtFieldName = (string)extPropInfo["ExtFieldName"];
                if (extPropInfo["ExtFieldDescription"] != DBNull.Value)
                {
                    ExtFieldDescription = (string)extPropInfo["ExtFieldDescription"];
                }
                if (extPropInfo["DefaultValue"] != DBNull.Value)
                {
                    DefaultValue = (string)extPropInfo["DefaultValue"];
                }
                DataTypeName = (string)extPropInfo["DataTypeName"];
            }
        }

        /// <summary>
        /// Upper-cased text of IDObjType, the same form ObjectInfo.IDObject uses.
        /// </summary>
        public string IDObject
        {
            get;
            private set;
        }

        public string ObjectName
        {
            get;
            private set;
        }

        public string ExtPropName
        {
            get;
            private set;
        }

        public string ExtPropDescription
        {
            get;
            private set;
        }

        public string ExtFieldName
        {
            get;
            private set;
        }

        public string ExtFieldDescription
        {
            get;
            private set;
        }

        public string DefaultValue
        {
            get;
            private set;
        }

        public string DataTypeName
        {
            get;
            private set;
        }

    }
}
