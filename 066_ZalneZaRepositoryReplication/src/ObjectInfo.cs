/*
 * Copies one object-definition row into read-only properties: its id, name, main and auxiliary
 * table names, primary field, object type, and combination table and field. IsChangeableObject
 * then uses the object type and name to decide whether the object is eligible for replication. The
 * constants are the object-type strings that decision switches on.
 */
using System;
using System.Data;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectInfo
    {
        // Object type constants.
        private const string OBJECTTYPE_MAP = "Map";
        private const string OBJECTTYPE_OBJECT = "Object";
        private const string OBJECTTYPE_TYPE = "Type";
        private const string OBJECTTYPE_SCHEMA = "Schema";
        private const string OBJECTTYPE_SCHEMAMAP = "Schema Map";
        private const string OBJECTTYPE_STORE = "Store";

        /// <summary>
        /// A null row leaves every property null. IDObjType is converted to text and upper-cased.
        /// ObjName, TabName, FieldName and ObjectType are cast to string and must hold values.
        /// TabOName, TabXName, TabHName, TabYName, CombTable and CombField are optional and stay
        /// null when DBNull.
        /// </summary>
        public ObjectInfo(DataRow objectInfo)
        {
            TableH = null;
            CombField = null;
            PrimaryField = null;
            CombTable = null;
            ObjectType = null;
            Table = null;
            TableO = null;
            TableX = null;
            TableY = null;
            IDObject = null;
            ObjectName = null;

            if (objectInfo != null)
            {
                IDObject = objectInfo["IDObjType"].ToString().ToUpper();
                ObjectName = (string)objectInfo["ObjName"];
                Table = (string)objectInfo["TabName"];
                if (objectInfo["TabOName"] != DBNull.Value)
                {
                    TableO = (string)objectInfo["TabOName"];
                }
                if (objectInfo["TabXName"] != DBNull.Value)
                {
                    TableX = (string)objectInfo["TabXName"];
                }
                if (objectInfo["TabHName"] != DBNull.Value)
                {
                    TableH = (string)objectInfo["TabHName"];
                }
                if (objectInfo["TabYName"] != DBNull.Value)
                {
                    TableY = (string)objectInfo["TabYName"];
                }
                PrimaryField = (string)objectInfo["FieldName"];
                ObjectType = (string)objectInfo["ObjectType"];
                if (objectInfo["CombTable"] != DBNull.Value)
                {
                    CombTable = (string)objectInfo["CombTable"];
                }
                if (objectInfo["CombField"] != DBNull.Value)
                {
                    CombField = (string)objectInfo["CombField"];
                }
            }
        }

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

        public string CombTable
        {
            get;
            private set;
        }

        public string CombField
        {
            get;
            private set;
        }

        public string ObjectType
        {
            get;
            private set;
        }

        public string PrimaryField
        {
            get;
            private set;
        }

        public string Table
        {
            get;
            private set;
        }

        public string TableO
        {
            get;
            private set;
        }

        public string TableX
        {
            get;
            private set;
        }

        public string TableH
        {
            get;
            private set;
        }

        public string TableY
        {
            get;
            private set;
        }

        // Avoids the replication of objects used by the Repository itself.
        public bool IsChangeableObject
        {
            // Starts at false, so any ObjectType outside the listed cases, including null, is
            // reported as not changeable.
            get
            {
                bool changeable = false;

                switch (ObjectType)
                {
                    // Objects are changeable unless their name is in this fixed list or starts
                    // with "Sso". For example, "Customer" gives true, while "Setting" and
                    // "SsoUser" give false. The comparisons are case-sensitive, and ObjectName
                    // must be non-null here or StartsWith throws.
                    case OBJECTTYPE_OBJECT:
                        if (ObjectName != "XMLType" &&
                            ObjectName != "Setting" &&
                            ObjectName != "Permission" &&
                            ObjectName != "AuthorizationObject" &&
                            ObjectName != "AuthorizationObjectType" &&
                            ObjectName != "RepositoryRole" &&
                            ObjectName != "DatabaseProvider" &&
                            ObjectName.StartsWith("Sso") == false)
                        {
                            changeable = true;
                        }
                        break;

                    // Maps only need to avoid the "Sso" prefix, so a map named "SettingMap" is
                    // still changeable.
                    case OBJECTTYPE_MAP:
                        if (!ObjectName.StartsWith("Sso"))
                            changeable = true;
                        break;

                    // These four types are listed explicitly, though the result equals the false
                    // default.
                    case OBJECTTYPE_TYPE:
                    case OBJECTTYPE_SCHEMA:
                    case OBJECTTYPE_SCHEMAMAP:
                    case OBJECTTYPE_STORE:
                        changeable = false;
                        break;
                }

                return changeable;
            }
        }
    }
}
