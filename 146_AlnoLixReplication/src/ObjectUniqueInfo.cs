/*
 * Collects the fields of one object's table that belong to one unique constraint, numbered 1 to 3.
 * The constructor fixes the object, table and order from the first row. AddField then takes
 * further rows and keeps a field only when that row's U column for the order is set.
 */
using System;
using System.Data;
using System.Collections.Generic;
using AlnoLix.Tools;

namespace AlnoLix.Replication
{
    internal class ObjectUniqueInfo
    {
		private string m_Object = null;
		private string m_TableName = null;
		private int m_Order = 0;
        private List<string> m_Fields = new List<string>();

		public ObjectUniqueInfo(DataRow childinfo, int Order)
		{
			if(childinfo!=null)
			{
				 m_Object = (string)childinfo["ObjName"];
				 m_TableName = (string)childinfo["TableName"];
				 m_Order = Order;
                 // The first row's field goes through the same filter, so it is skipped when that
                 // row doesn't flag this order.
                 AddField(childinfo);

			}
		}

        public bool AddField(DataRow childinfo)
        {
            if ((childinfo != null) && IsOrder(childinfo, m_Order))
            {
                string fieldName = (string)childinfo["FieldName"];
                // A field already listed is not added twice, and the false return tells the caller
                // that nothing new was added.
                if (!m_Fields.Contains(fieldName))
                {
                    m_Fields.Add(fieldName);
                    return true;
                }
            }
            return false;
        }

        public static bool IsOrder(DataRow childinfo, int Order)
        {
            if (childinfo != null)
            {
                object o = null;
                // Order selects the column: 1 reads U1, 2 reads U2 and 3 reads U3. Any other order
                // reads no column and gives false.
                switch (Order)
                {
                    case 1:
                        o = childinfo["U1"];
                        break;
                    case 2:
                        o = childinfo["U2"];
                        break;
                    case 3:
                        o = childinfo["U3"];
                        break;
                    default:
                        break;
                }
                // DBNull counts as not set. Otherwise the flag is the result of
                // DWConvertion.ToBoolean.
                if ((o != null) && !(o is System.DBNull))
                    return DWConvertion.ToBoolean(o);
            }
            return false;
        }

		public string ObjectName
		{
			get{return m_Object;}
		}

		public string TableName
		{
			get{return m_TableName;}
		}

        public List<string> Fields
        {
            get { return m_Fields; }
        }

		public int Order
		{
			get{return m_Order;}
		}
    }
}
