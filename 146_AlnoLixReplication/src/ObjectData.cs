/*
 * Holds one replicated object as a class name, an object type, a level and a name-sorted set of
 * property values. Callers fill it through the constructor and AddData, or through LoadData, which
 * rebuilds every field from a binary stream. SaveData writes the layout that LoadData reads: class
 * name, object type, level and entry count, then for each entry its name, a type tag and the
 * value. ID and Key derive an identity from the "ID" entry, so two instances with the same type
 * and the same ID text yield the same Key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Object and data value collection
    /// </summary>
    public class ObjectData
    {
        /// <summary>
        /// This is the property name that ID reads. The lookup is case-sensitive, so an entry named
        /// "Id" is not used.
        /// </summary>
        private const string PROPERTY_ID = "ID";
        #region Private members
        private int m_LevelCount;
        private string m_ObjectType = string.Empty;
        /// <summary>
        /// Keys stay in sorted order, which fixes the order in which SaveData writes entries and
        /// LoadData later adds them.
        /// </summary>
        private SortedList<string, object> m_ObjectData = new SortedList<string, object>();
        private string m_ClassName = string.Empty;
        #endregion
        /// <summary>
        /// Initialize an new <see cref="ObjectData"/>
        /// </summary>
        public ObjectData()
        {

        }

        /// <summary>
        /// Initialize an new <see cref="ObjectData"/>
        /// </summary>
        /// <param name="className">Class name</param>
        /// <param name="objectType">Object type</param>
        /// <param name="level">Level of object</param>
        public ObjectData(string className, string objectType, int level)
        {
            m_ClassName = className;
            m_ObjectType = objectType;
            m_LevelCount = level;
        }

        /// <summary>
        /// Add data to collection
        /// </summary>
        /// <param name="propertyname">Name of data</param>
        /// <param name="data">Value</param>
        public void AddData(string propertyname, object data)
        {
            // The first value wins: a second AddData with a name already present is ignored
            // without error, and the old value is kept.
            if (!m_ObjectData.ContainsKey(propertyname))
                m_ObjectData.Add(propertyname, data);
        }

        /// <summary>
        /// Object type
        /// </summary>
        public string ObjectType
        {
            get { return m_ObjectType; }
        }

        /// <summary>
        /// Class Name
        /// </summary>
        public string ClassName
        {
            get { return m_ClassName; }
        }

        /// <summary>
        /// Level of object
        /// </summary>
        public int Level
        {
            get { return m_LevelCount; }
        }

        /// <summary>
        /// Data collection
        /// </summary>
        public SortedList<string, object> Data
        {
            get { return m_ObjectData; }
        }

        /// <summary>
        /// Count of data collection
        /// </summary>
        public int Count
        {
            get { return m_ObjectData.Count; }
        }

        /// <summary>
        /// Get an object by its key
        /// </summary>
        /// <param name="key">Key of object</param>
        /// <returns>Object or NULL</returns>
        public object GetObject(string key)
        {
            // Returns null both for a missing key and for a key stored with a null value, so
            // callers can't tell these apart here.
            if (m_ObjectData.ContainsKey(key))
                return m_ObjectData[key];
            return null; 
        }

        /// <summary>
        /// ID of object
        /// </summary>
        public string ID
        {
            get 
            {
                // ID is the stored value's text in upper case, so a lowercase and an uppercase
                // Guid string give the same ID.
                if (m_ObjectData.ContainsKey(ObjectData.PROPERTY_ID))
                {
                    object o = m_ObjectData[ObjectData.PROPERTY_ID];
                    if (o != null)
                    {
                        return o.ToString().ToUpper();
                    }
                }
                // When there is no ID entry, or it is null, the text of Guid.Empty is returned
                // instead of null.
                Guid newId = Guid.Empty;
                return newId.ToString().ToUpper();
            }
        }
        /// <summary>
        /// Uses as object key
        /// </summary>
        public string Key
        {
            // Example: ObjectType "Map" and an ID entry holding a lowercase Guid give "Map"
            // followed by that Guid in upper case, with no separator.
            get { return ObjectType + ID; }
        }

        /// <summary>
        /// Load collection data from binary reader
        /// </summary>
        /// <param name="binaryreader">Binary Reader</param>
        public void LoadData(BinaryReader binaryreader)
        {
            // LoadData replaces all state. If a read below fails partway, the object keeps only
            // what was read up to that point.
            m_ClassName = string.Empty;
            m_ObjectType = string.Empty; 
            m_LevelCount = 0;
            m_ObjectData.Clear();
            // The reads must follow the exact order in which SaveData writes, because BinaryReader
            // has no field markers to resynchronise on.
            m_ClassName = binaryreader.ReadString();
            m_ObjectType = binaryreader.ReadString(); 
            m_LevelCount = binaryreader.ReadInt32();

            // SaveData writes this entry count. Each entry is a name and a type tag, followed by a
            // value unless the tag is "null".
            int count = binaryreader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                string name = binaryreader.ReadString();
                string valueType = binaryreader.ReadString();
                object value = null;
                // The tags match the Type.ToString names that SaveData writes. A Guid arrives as
                // its string form and a DateTime as a tick count, and both are rebuilt here.
                switch (valueType)
                {
                    case "null":
                        value = null;
                        break;
                    case "System.Boolean":
                        value = binaryreader.ReadBoolean();
                        break;
                    case "System.Int32":
                        value = binaryreader.ReadInt32();
                        break;
                    case "System.Int64":
                        value = binaryreader.ReadInt64();
                        break;
                    case "System.String":
                        value = binaryreader.ReadString();
                        break;
                    case "System.Guid":
                        string sGuid = binaryreader.ReadString();
                        value = new Guid(sGuid);
                        break;
                    case "System.Double":
                        value = binaryreader.ReadDouble();
                        break;
                    case "System.DateTime":
                        long ticks = binaryreader.ReadInt64();
                        value = new DateTime(ticks);
                        break;
                }
                // Unlike AddData, Add throws if the stream holds the same name twice. Output from
                // one SaveData can't repeat a name, because sorted keys are unique.
                m_ObjectData.Add(name, value); 
            }
        }

        /// <summary>
        /// Save data to binary writer
        /// </summary>
        /// <param name="binarywriter">Binary writer</param>
        public void SaveData(BinaryWriter binarywriter)
        {
            binarywriter.Write(this.ClassName);
            binarywriter.Write(this.ObjectType);
            binarywriter.Write(this.Level);
            // Keys are visited by index, so entries are written in the SortedList's sorted key
            // order.
            int iCount = m_ObjectData.Count;
            binarywriter.Write(iCount);
            for (int i = 0; i < iCount; i++)
            {
                string name = m_ObjectData.Keys[i];
                binarywriter.Write(name);

                object value = m_ObjectData[name];
                if(value!=null)
                {
                    // Type.ToString gives the full type name, for example "System.Int32" for an
                    // int, and this is the tag that LoadData switches on.
                    Type type = value.GetType();
                    string sType = type.ToString();
                    // Types without a tag of their own are stored as invariant text.
                    if (!IsTaggedType(sType))
                    {
                        // Example: a decimal 1.5 is written with the tag "System.String" and the
                        // text "1.5", so LoadData returns it as a string, not a decimal.
                        value = Convert.ToString(value, CultureInfo.InvariantCulture);
                        sType = "System.String";
                    }
                    binarywriter.Write(sType);
                    switch(sType)
                    {
                        case "System.Boolean":
                            binarywriter.Write((bool)value);
                            break;
                        case "System.Int32":
                            binarywriter.Write((int)value);
                            break;
                        case "System.Int64":
                            binarywriter.Write((Int64)value);
                            break;
                        case "System.String":
                            binarywriter.Write((string)value);
                            break;
                        case "System.Guid":
                            string sGuid = ((Guid)value).ToString();
                            binarywriter.Write(sGuid);
                            break;
                        case "System.Double":
                            binarywriter.Write((double)value);
                            break;
                        case "System.DateTime":
                            // A DateTime is stored as Ticks only. LoadData rebuilds it with new
                            // DateTime(ticks), so its Kind is not carried over.
                            binarywriter.Write(((DateTime)value).Ticks);
                            break;
                    }
                }
                else
                {
                    // A null value writes only the "null" tag and no payload, which matches
                    // LoadData reading nothing more for that tag.
                    string sType = "null";
                    binarywriter.Write(sType);
                }
            }
        }

        /// <summary>
        /// Lists the seven type names that both SaveData and LoadData encode directly. Every other
        /// type falls back to invariant text.
        /// </summary>
        private static bool IsTaggedType(string sType)
        {
            switch (sType)
            {
                case "System.Boolean":
                case "System.Int32":
                case "System.Int64":
                case "System.String":
                case "System.Guid":
                case "System.Double":
                case "System.DateTime":
                    return true;
            }
            return false;
        }
    }
}
