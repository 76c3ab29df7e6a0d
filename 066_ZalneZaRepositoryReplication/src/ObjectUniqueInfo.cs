/*
 * Collects the field names of one object's table that belong to a single unique level (1 to 3),
 * taken from metadata rows that carry ObjName, TableName, FieldName and the flag columns U1 to U3.
 * The constructor takes its names from the first row and adds that row's field. Later rows are
 * passed to AddField, which keeps a field only if the row's flag for this level is true and the
 * field is not already listed.
 */
using ZalneZa.Common.Database.Common;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectUniqueInfo
    {
        public ObjectUniqueInfo(DataRow childinfo, int order)
        {
            Order = 0;
            Fields = new List<string>();
            TableName = null;
            ObjectName = null;
            // With a null row the object keeps Order 0 and no names, and because IsOrder matches
            // no column for 0, AddField can never add a field to it.
            if (childinfo != null)
            {
                ObjectName = (string)childinfo["ObjName"];
                TableName = (string)childinfo["TableName"];
                Order = order;
                AddField(childinfo);                                
            }            
        }

        public bool AddField(DataRow childinfo)
        {
            // Example: a row with U2 = true and FieldName "Name" is added once to a level-2
            // object; passing the same row again returns false.
            if (childinfo != null && IsOrder(childinfo, Order))
            {
                string field = (string)childinfo["FieldName"];
                if (!Fields.Contains(field))
                {
                    Fields.Add(field);
                    return true;
                }
            }
            return false;
        }

        public static bool IsOrder(DataRow childinfo, int order)
        {
            if (childinfo != null)
            {
                object flag = null;
                // Orders other than 1, 2 or 3 leave flag null, so the method returns false; a
                // DBNull flag also counts as false.
                switch (order)
                {
                    case 1:
                        flag = childinfo["U1"];
                        break;
                    case 2:
                        flag = childinfo["U2"];
                        break;
                    case 3:
                        flag = childinfo["U3"];
                        break;
                }
                if (flag != null && !(flag is DBNull))
                {
                    return DataConversion.ToBoolean(flag);
                }
            }
            return false;
        }

        public string ObjectName { get; private set; }

        public string TableName { get; private set; }

        public List<string> Fields { get; private set; }

        public int Order { get; private set; }
    }
}
