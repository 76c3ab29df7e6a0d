/*
 * Holds one object's property values in a SortedList keyed by property name, together with its
 * class name, object type and level. SaveData writes that content with a BinaryWriter and LoadData
 * reads it back with a BinaryReader. Both use one format: class name, object type, level, a column
 * count, then for each column its name, its runtime type name and a payload whose encoding depends
 * on that type. ID and Key derive an upper-case identity from the stored "ID" property, so objects
 * can be matched by type and id.
 */
using System;
using System.IO;

namespace ZalneZa.Repository.Replication
{
    internal class ObjectData
    {
        public ObjectData()
        {
            Data = new System.Collections.Generic.SortedList<string, object>();
            ObjectType = string.Empty;
            ClassName = string.Empty;
            Level = 0;
        }

        public ObjectData(string className, string objectType, int level)
        {
            Data = new System.Collections.Generic.SortedList<string, object>();
            ClassName = className;
            ObjectType = objectType;
            Level = level;
        }

        /// <summary>
        /// First value wins: a second AddData for the same name is ignored rather than replacing
        /// the value or throwing.
        /// </summary>
        public void AddData(string propertyName, Object data)
        {
            if (!Data.ContainsKey(propertyName))
            {
                Data.Add(propertyName, data);
            }
        }

        public string ObjectType
        {
            get;
            private set;
        }
        public string ClassName
        {
            get;
            private set;
        }
        public int Level
        {
            get;
            private set;
        }

        /// <summary>
        /// SortedList keeps keys ordered by the default string comparer, which fixes the column
        /// order SaveData writes.
        /// </summary>
        public System.Collections.Generic.SortedList<string, Object> Data
        {
            get;
            private set;
        }

        public int Count
        {
            get { return Data.Count; }
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value; only
        /// Data.ContainsKey tells these apart.
        /// </summary>
        public object GetObject(string key)
        {
            if (Data.ContainsKey(key))
            {
                return Data[key];
            }
            else
            {
                return null;
            }
        }

        #region ID and Key
        /// <summary>
        /// A "virtual" PK of the object. This PK is stored like a virtual property of the object.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        private const string PropertyId = "ID";
        /// <summary>
        /// Read a "virtual" PK of the object that comes from the column ID. This ID is in the format upper(string).
        /// </summary>
        /// <returns>An string with the ID</returns>
        public string ID
        {
            // Upper-cases the ToString of the stored value, so a Guid's lower-case hex digits come
            // back upper-case. When "ID" is absent or null, it returns the upper-cased text of
            // ObjectId.Empty instead.
            get
            {
                if (Data.ContainsKey(PropertyId))
                {
                    object obj = Data[PropertyId];
                    if (obj != null)
                        return obj.ToString().ToUpper();
                }

                return ZalneZa.Common.ObjectId.Empty.ToString().ToUpper();
            }
        }

        /// <summary>
        /// Try to make a unique key for the object, using the "ID".
        /// </summary>
        /// <returns>A key in the format "upper(string)".</returns>
        public string Key
        {
            // Concatenates with no separator: ObjectType "Map" and ID "A1" give "MapA1".
            get { return ObjectType + ID; }
        }
        #endregion

        /// <summary>
        /// Resets the fields before reading, so a read that fails at the first string leaves empty
        /// values rather than the previous object's. The reader must be positioned at data written
        /// by SaveData.
        /// </summary>
        public void LoadData(System.IO.BinaryReader binaryreader)
        {
            ClassName = string.Empty;
            ObjectType = string.Empty;
            Level = 0;
            Data.Clear();
            
            ClassName = binaryreader.ReadString();
            ObjectType = binaryreader.ReadString();
            Level = binaryreader.ReadInt32();

            // Column count as written by SaveData; zero leaves Data empty.
            int contcolumns = binaryreader.ReadInt32();

            for (int i = 0; i < contcolumns; i++)
            {
                string columnname = binaryreader.ReadString();
                string typename = binaryreader.ReadString();

                Object data = null;
                // Each case reads exactly the payload SaveData wrote for that type name. Guid and
                // ObjectId are rebuilt from their string form, and DateTime from its tick count. A
                // type name matching no case reads no payload and stores null.
                switch (typename)
                {
                    case "null":
                        data = null;
                        break;
                    case "System.Boolean":
                        data = binaryreader.ReadBoolean();
                        break;
                    case "System.Int32":
                        data = binaryreader.ReadInt32();
                        break;
                    case "System.Int64":
                        data = binaryreader.ReadInt64();
                        break;
                    case "System.String":
                        data = binaryreader.ReadString();
                        break;
                    case "System.Guid":
                        string str1 = binaryreader.ReadString();
                        data = new Guid(str1);
                        break;
                    case "ZalneZa.Common.ObjectId":
                        string str2 = binaryreader.ReadString();
                        data = new ZalneZa.Common.ObjectId(str2);
                        break;
                    case "System.Double":
                        data = binaryreader.ReadDouble();
                        break;
                    case "System.DateTime":
                        long l = binaryreader.ReadInt64();
                        data = new DateTime(l);
                        break;
                }


                // Add throws ArgumentException on a repeated column name; data from SaveData has
                // none, since it comes from SortedList keys.
                Data.Add(columnname, data);
            }

        }

        /// <summary>
        /// Mirror of LoadData; the column loop indexes Data.Keys, so columns are written in sorted
        /// key order.
        /// </summary>
        public void SaveData(System.IO.BinaryWriter binarywriter)
        {
            binarywriter.Write(ClassName);
            binarywriter.Write(ObjectType);
            binarywriter.Write(Level);

            int countcolumns = Data.Count;
            binarywriter.Write(countcolumns);

            for (int i = 0; i < countcolumns; i++)
            {
                string columnname = Data.Keys[i];
                binarywriter.Write(columnname);

                Object data = Data[columnname];

                if (data != null)
                {
                    Type type = data.GetType();
                    // Type.ToString gives the full name, such as "System.Int32", which is the tag
                    // LoadData switches on.
                    string typename = type.ToString();
                    binarywriter.Write(typename);
                    switch (typename)
                    {
                        case "System.Boolean":
                            binarywriter.Write((bool)data);
                            break;
                        case "System.Int32":
                            binarywriter.Write((int)data);
                            break;
                        case "System.Int64":
                            binarywriter.Write((long)data);
                            break;
                        case "System.String":
                            binarywriter.Write((String)data);
                            break;
                        case "System.Guid":
                            binarywriter.Write(((Guid)data).ToString());
                            break;
                        case "ZalneZa.Common.ObjectId":
                            binarywriter.Write((((ZalneZa.Common.ObjectId)data).ToString()));
                            break;
                        case "System.Double":
                            binarywriter.Write((double)data);
                            break;
                        case "System.DateTime":
                            // Only Ticks are written, so the DateTime Kind does not survive a save
                            // and load.
                            binarywriter.Write(((DateTime)data).Ticks);
                            break;
                    }
                }
                else
                {
                    // A null value gets the literal tag "null" and no payload; LoadData maps that
                    // tag back to null.
                    string typename = "null";
                    binarywriter.Write(typename);
                }
            }
        }
    }
}
