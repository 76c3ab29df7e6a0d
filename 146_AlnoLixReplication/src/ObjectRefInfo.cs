/*
 * Describes one reference, read from a DataRow, from a field of an object to a field in another
 * table and object. Flags tell whether the field is a primary key and whether the reference points
 * to a parent.
 */
using System.Data;

namespace AlnoLix.Replication
{
    internal class ObjectRefInfo
    {
		private string m_Object=null;
		private string m_Field=null;
		private bool m_IsPK=false;
		private bool m_IsParent=false;
		private string m_RefField=null;
		private string m_RefTable=null;
		private string m_RefObject=null;

		public ObjectRefInfo(DataRow objectRefInfo)
		{
			// A null row leaves the names null and both flags false.
			if(objectRefInfo!=null)
			{
				 m_Object = (string)objectRefInfo["ObjName"];
				 m_Field = (string)objectRefInfo["FieldName"];
				 m_RefField = (string)objectRefInfo["RefFieldName"];
				 m_RefTable = (string)objectRefInfo["RefTableName"];
				 m_RefObject = (string)objectRefInfo["RefObjName"];
				 // PK and IsParent are text columns. Only the exact string "1" gives true, and
				 // "0", "true" or any other text gives false.
				 m_IsPK = (((string)objectRefInfo["PK"])=="1");
				 m_IsParent = (((string)objectRefInfo["IsParent"])=="1");
			}
		}

		public string ObjectName
		{
			get{return m_Object;}
		}
		public string FieldName
		{
			get{return m_Field;}
		}
		public bool IsParent
		{
			get{return m_IsParent;}
		}
		public bool IsPK
		{
			get{return m_IsPK;}
		}
		public string RefObjectName
		{
			get{return m_RefObject;}
		}
		public string RefTableName
		{
			get{return m_RefTable;}
		}
		public string RefFieldName
		{
			get{return m_RefField;}
		}
    }
}
