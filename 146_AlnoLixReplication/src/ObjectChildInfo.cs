/*
 * Wraps one row that links a parent object to a child object, with the child's key field and a
 * sort order, and exposes these values read-only.
 */
using System;
using System.Data;

namespace AlnoLix.Replication
{
    internal class ObjectChildInfo
    {
		private string m_Object = null;
		private int m_Order = 0;
		private string m_ChildObject = null;
		private string m_ChildPKField = null;

		public ObjectChildInfo(DataRow childinfo)
		{
			// A null row leaves all the text fields null and Order at 0.
			if(childinfo!=null)
			{
				 m_Object = (string)childinfo["ObjName"];
				 m_ChildPKField = (string)childinfo["ChildFieldName"];
				 m_ChildObject = (string)childinfo["ChildObjName"];
				 // Convert.ToInt32 accepts a number or numeric text, while the other columns must
				 // already hold strings.
				 m_Order = Convert.ToInt32(childinfo["SortOrder"]);
			}
		}

		public string ObjectName
		{
			get{return m_Object;}
		}

		public string ChildObjectName
		{
			get{return m_ChildObject;}
		}

		public string ChildPKField
		{
			get{return m_ChildPKField;}
		}

		public int Order
		{
			get{return m_Order;}
		}
    }
}
