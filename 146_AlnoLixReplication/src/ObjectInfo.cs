/*
 * Holds the catalog entry of one object type, read once from a DataRow. It covers the type's ID,
 * name, main table, up to four further tables, key field and kind, plus an optional combination
 * table and field. IsChangeableObject decides from the kind and the name whether the entry counts
 * as changeable.
 */
using System;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Replication
{
	internal class ObjectInfo
	{
		/// <summary>
		/// These values are compared with the ObjectType column in IsChangeableObject, and the
		/// match is exact and case-sensitive.
		/// </summary>
		private const string OBJECTTYPE_MAP 	= "Map";
        private const string OBJECTTYPE_OBJECT  = "Object";
        private const string OBJECTTYPE_TYPE    = "Type";
		private const string OBJECTTYPE_SCHEMA 	= "Schema";
		private const string OBJECTTYPE_SCHEMAMAP 	= "Schema Map";
        private const string OBJECTTYPE_STORE   = "Store";

		private string m_IDObject = null;
		private string m_Object=null;
		private string m_PKField=null;
		private string m_Table=null;
		private string m_TableO=null;
		private string m_TableX=null;
		private string m_TableH=null;
		private string m_TableY=null;
		private string m_ObjectType=null;
        private string m_CombTable = null;
        private string m_CombField = null;

		public ObjectInfo(DataRow objectInfo)
		{
			// A null row leaves every field null.
			if(objectInfo!=null)
			{
				 // The ID is upper-cased so it matches other IDs read in upper case from the same
				 // column, such as in ObjectExtPropInfo.
				 m_IDObject = objectInfo["IDObjType"].ToString().ToUpper();
				 m_Object = (string)objectInfo["ObjName"];
				 m_Table = (string)objectInfo["TabName"];
				 // The O, X, H and Y tables and the combination table and field are optional, and
				 // DBNull leaves them null. TabName, FieldName and ObjectType must hold text.
				 if(objectInfo["TabOName"]!=System.DBNull.Value)
					m_TableO = (string)objectInfo["TabOName"];
				 if(objectInfo["TabXName"]!=System.DBNull.Value)
					m_TableX = (string)objectInfo["TabXName"];
				 if(objectInfo["TabHName"]!=System.DBNull.Value)
					m_TableH = (string)objectInfo["TabHName"];
				 if(objectInfo["TabYName"]!=System.DBNull.Value)
					m_TableY = (string)objectInfo["TabYName"];
				 m_PKField = (string)objectInfo["FieldName"];
				 m_ObjectType = (string)objectInfo["ObjectType"];
                 if (objectInfo["CombTable"] != System.DBNull.Value)
                     m_CombTable = (string)objectInfo["CombTable"];
                 if (objectInfo["CombField"] != System.DBNull.Value)
                     m_CombField = (string)objectInfo["CombField"];

			}
		}

		public string IDObject
		{
			get{return m_IDObject;}
		}

		public string ObjectName
		{
			get{return m_Object;}
		}

        public string CombTable
        {
            get { return m_CombTable; }
        }

        public string CombField
        {
            get { return m_CombField; }
        }

		public string ObjectType
		{
			get{return m_ObjectType;}
		}

		public string PrimaryField
		{
			get{return m_PKField;}
		}

		public string Table
		{
			get{return m_Table;}
		}

		public string TableO
		{
			get{return m_TableO;}
		}

		public string TableX
		{
			get{return m_TableX;}
		}

		public string TableH
		{
			get{return m_TableH;}
		}

		public string TableY
		{
			get{return m_TableY;}
		}

		public bool IsChangeableObject
		{
			get
			{
				bool returnValue = false;
				// Kind "Object" is changeable unless its name is in the fixed exclusion list or
				// starts with "Sso". Kind "Map" applies only the "Sso" rule. Type, Schema, Schema
				// Map, Store and any unlisted kind give false. Example: kind "Map" with name
				// "SsoUser" gives false, and kind "Object" with name "Customer" gives true.
				switch(ObjectType)
				{
					case OBJECTTYPE_OBJECT:
                        returnValue = ( (ObjectName!="XMLType") &&
                                        (ObjectName !="Setting") &&
                                        (ObjectName!="Permission") &&
                                        (ObjectName!="AuthorizationObject") &&
                                        (ObjectName !="RepositoryRole") &&
                                        (ObjectName!="DatabaseProvider") &&
                                        (!ObjectName.StartsWith("Sso"))
                                      );
                        break;
					case OBJECTTYPE_MAP:
						returnValue = (!ObjectName.StartsWith("Sso"));
						break;
					case OBJECTTYPE_TYPE:
					case OBJECTTYPE_SCHEMA:
					case OBJECTTYPE_SCHEMAMAP:
					case OBJECTTYPE_STORE:
						returnValue = false;
						break;
				}
				return returnValue;
			}
		}
	}
}
