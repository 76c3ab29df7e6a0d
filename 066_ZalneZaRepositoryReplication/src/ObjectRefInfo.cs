/*
 * Copies one reference metadata row into read-only properties: a field of an object and the field,
 * table and object it refers to.
 */
using System.Data;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectRefInfo
    {
        /// <summary>
        /// A null row leaves the strings null and both flags false. Every column is cast to string,
        /// including PK and IsParent, so each must hold text rather than DBNull. A flag is true
        /// only for the exact string "1", so "0", "true" or " 1" all give false.
        /// </summary>
        public ObjectRefInfo(DataRow objectRefInfo)
        {
            RefFieldName = null;
            RefTableName = null;
            RefObjectName = null;
            IsPK = false;
            IsParent = false;
            FieldName = null;
            ObjectName = null;

            if (objectRefInfo != null)
            {
                ObjectName = (string)objectRefInfo["ObjName"];
                FieldName = (string)objectRefInfo["FieldName"];
                RefFieldName = (string)objectRefInfo["RefFieldName"];
                RefTableName = (string)objectRefInfo["RefTableName"];
                RefObjectName = (string)objectRefInfo["RefObjName"];
                IsPK = ((string)objectRefInfo["PK"]) == "1";
                IsParent = ((string)objectRefInfo["IsParent"]) == "1";
            }
        }

        public string ObjectName
        {
            get;
            private set;
        }

        public string FieldName
        {
            get;
            private set;
        }

        public bool IsParent
        {
            get;
            private set;
        }

        public bool IsPK
        {
            get;
            private set;
        }

        public string RefObjectName
        {
            get;
            private set;
        }

        public string RefTableName
        {
            get;
            private set;
        }

        public string RefFieldName
        {
            get;
            private set;
        }
    }
}
