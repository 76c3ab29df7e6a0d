/*
 * Copies one child-relationship row into read-only properties: object name, child object name,
 * child key field and sort order.
 */
using System;
using System.Data;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectChildInfo
    {
        /// <summary>
        /// A null row leaves the strings null and Order 0. Otherwise ObjName, ChildFieldName and
        /// ChildObjName are cast straight to string, so they must hold strings rather than DBNull,
        /// and SortOrder goes through Convert.ToInt32.
        /// </summary>
        public ObjectChildInfo(DataRow childinfo)
        {
            ChildObjectName = null;
            ObjectName = null;
            ChildPKField = null;
            Order = 0;

            if (childinfo != null)
            {
                ObjectName = (string)childinfo["ObjName"];
                ChildPKField = (string)childinfo["ChildFieldName"];
                ChildObjectName = (string)childinfo["ChildObjName"];
                Order = Convert.ToInt32(childinfo["SortOrder"]);
            }
        }

        public string ObjectName
        {
            get;
            private set;
        }

        public string ChildObjectName
        {
            get;
            private set;
        }

        public string ChildPKField
        {
            get;
            private set;
        }

        public int Order
        {
            get;
            private set;
        }
    }
}    
