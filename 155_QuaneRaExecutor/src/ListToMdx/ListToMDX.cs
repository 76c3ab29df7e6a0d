/*
 * Turns a list's member properties into the comma-separated MDX property list and a DataTable
 * schema for the result columns. First, RealMemberPropertiesTypes resolves each property's
 * effective type: properties with a formula value are looked up by name among the database's
 * intrinsic properties. Transform then emits user-defined properties, then dimension properties,
 * then intrinsic ones. It skips repeated names and the four default intrinsic properties,
 * recording a typed column and the level list for each emitted property. Result, Properties and
 * PropertiesAndLevels are only filled once Transform has run. AppendDefaultMemberProperties adds
 * the default properties to any property string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EltaNor.DatabaseInterfaces;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseObjectModel;
using System.Xml;
using EltaNor.DatabaseObjectModel.Olap;
using System.Data;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Executor.ListToMdx
{
    /// <summary>
    /// Maps each MemberProperty instance to its effective type, so callers can pick properties by
    /// resolved type rather than declared type.
    /// </summary>
    internal class RealMemberPropertiesTypes
    {
        private readonly Dictionary<MemberProperty, MemberPropertyType> _memberPropertiesToRealTypes;

        /// <summary>
        /// Properties with plain values keep their declared Type. Properties with formula values
        /// are resolved against the database. Adding the same key twice makes Dictionary.Add throw.
        /// </summary>
        public RealMemberPropertiesTypes(MemberProperties memberProperties, IDatabase database)
        {
            _memberPropertiesToRealTypes = new Dictionary<MemberProperty, MemberPropertyType>();
            foreach (MemberProperty mp in memberProperties.Items)
            {
                MemberPropertyType type;
                if (mp.Value.Type == ValueType.Formula)
                {
                    type = GetRealMemberPropertyType((string)mp.Value, database);
                }
                else
                {
                    type = mp.Type;
                }
                _memberPropertiesToRealTypes.Add(mp, type);
            }
        }

        /// <summary>
        /// The name match is case-sensitive. A name with no exact intrinsic match, such as
        /// "parent_unique_name", falls back to UserDefined.
        /// </summary>
        private static MemberPropertyType GetRealMemberPropertyType(string uniqueName, IDatabase database)
        {
            foreach (IMemberProperty mp in database.IntrinsicMemberProperties)
            {
                if (string.Compare(mp.UniqueName, uniqueName, false) == 0)
                {
                    return mp.PropertyType;
                }
            }
            return MemberPropertyType.UserDefined;
        }

        /// <summary>
        /// A lazy iterator that yields properties in dictionary enumeration order. It reflects the
        /// map as it is when enumerated.
        /// </summary>
        public IEnumerable<MemberProperty> GetMemberProperties(MemberPropertyType memberPropertyType)
        {
            foreach (KeyValuePair<MemberProperty, MemberPropertyType> memberPropertyTypes in _memberPropertiesToRealTypes)
            {
                if (memberPropertyTypes.Value == memberPropertyType)
                {
                    yield return memberPropertyTypes.Key;
                }
            }
        }
    }

    internal class MemberPropertiesTransformer
    {
        private string m_strMdx;
        private DataTable m_listProperties;
        private List<List<string>> m_listPropertiesAndLevels;

        public string Result
        {
            get { return m_strMdx; }
        }

        public DataTable Properties
        {
            get { return m_listProperties; }
        }

        public List<List<string>> PropertiesAndLevels
        {
            get { return m_listPropertiesAndLevels; }
        }

        /// <summary>
        /// Example: "A" becomes "A, PARENT_UNIQUE_NAME, CHILDREN_CARDINALITY, PARENT_LEVEL,
        /// MEMBER_TYPE", while a null or empty string becomes just the four names. The trailing ",
        /// " is trimmed at the end.
        /// </summary>
        public static void AppendDefaultMemberProperties(ref string str)
        {
            if (defaultMemberProperties.Length > 0)
            {
                StringBuilder sb = new StringBuilder(str + (!string.IsNullOrEmpty(str) ? ", " : ""));
                foreach(string s in defaultMemberProperties)
                {
                    sb.AppendFormat("{0}, ", s);
                }
                str = TrimEndComma(sb).ToString();
            }
        }

        /// <summary>
        /// The comparison ignores case, unlike the intrinsic lookups, which are case-sensitive.
        /// </summary>
        private static bool IsDefaultMemberProperty(string memberProperty)
        {
            foreach(string s in defaultMemberProperties)
            {
                if (string.Compare(s, memberProperty,true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public void Transform(ListTransformer listTransformer, MemberProperties memberProperties)
        {
            var realMemberProperties = new RealMemberPropertiesTypes(memberProperties, listTransformer.Database);
            m_listProperties = new DataTable();
            m_listPropertiesAndLevels = new List<List<string>>();
            StringBuilder sb = new StringBuilder(4096);
            bool isFirst = true;
            var addedProperties = new List<string>();

            #region Userdefined and Dimension Properties
            // Pass 0 handles properties resolved as UserDefined and pass 1 those resolved as
            // Dimension. Because both passes share addedProperties, a name already emitted in pass
            // 0 is skipped in pass 1.
            for (int pass = 0; pass < 2; ++pass)
            {
                IEnumerable<MemberProperty> collection;
                if (pass == 0)
                {
                    collection = realMemberProperties.GetMemberProperties(MemberPropertyType.UserDefined);
                }
                else
                {
                    collection = realMemberProperties.GetMemberProperties(MemberPropertyType.Dimension);
                }

                foreach (MemberProperty prop in collection)
                {
                    TypedString strProp = prop.Value;
                    // A null name is recorded once here and then skipped by the check below.
                    if (!addedProperties.Contains(strProp.Value))
                    {
                        addedProperties.Add(strProp.Value);
                        if (strProp.Value != null)
                        {
                            List<string> levels = null;
                            Type type = ServerListExecutor.GetPropertyType(listTransformer.Database, listTransformer.OlapList.CubeUName.Value, listTransformer.OlapList.DimensionUName.Value, listTransformer.OlapList.HierarchyUName.Value, strProp.Value);

                            // Look up the property levels for all other datasources
                            if (listTransformer.DbDescriptor.Provider != ProviderType.Xml &&
                                listTransformer.DbDescriptor.Provider != ProviderType.SQLServer &&
                                listTransformer.DbDescriptor.Provider != ProviderType.Excel &&
                                listTransformer.DbDescriptor.Provider != ProviderType.MicrosoftOlap)
                            {
                                levels = ServerListExecutor.GetPropertyLevels(listTransformer.Database, listTransformer.OlapList.CubeUName.Value, listTransformer.OlapList.DimensionUName.Value, listTransformer.OlapList.HierarchyUName.Value, strProp.Value);
                            }
                            // The declared Type is tested here rather than the resolved one.
                            // Dimension properties, and providers without a level lookup, get a
                            // single level: the list's dimension name.
                            if (levels == null || prop.Type == MemberPropertyType.Dimension)
                            {
                                levels = new List<string>(1) { listTransformer.OlapList.DimensionUName.Value };
                            }
                            // Each PropertiesAndLevels row holds the property name followed by the
                            // levels it was emitted for, for example ["Color",
                            // "[Product].[Category]"].
                            List<string> columnData = new List<string>(levels.Count + 1);
                            columnData.Add(strProp.Value);
                            foreach (string level in levels)
                            {
                                // isFirst is shared by every section, so separators appear only
                                // between items.
                                if (isFirst)
                                {
                                    isFirst = false;
                                }
                                else
                                {
                                    sb.Append(", ");
                                }
                                string columnName;
                                // Special treatment for some kind of databases
                                if (!(listTransformer.DbDescriptor.Provider == ProviderType.Excel ||
                                      listTransformer.DbDescriptor.Provider == ProviderType.MicrosoftOlap))
                                {
                                    // Special treatment for UDMs: properties levels are typed this way:
                                    // [Product].[Category].PropertyName
                                    if (strProp.Value[0] == '[')
                                    {
                                        // A bracketed name such as "[Color]" at level
                                        // "[Product].[Category]" gives
                                        // "[Product].[Category].[Color]". A bare "Color" gets
                                        // wrapped in brackets and produces the same text.
                                        columnName = level + "." + strProp.Value;
                                    }
                                    else
                                    {
                                        columnName = level + ".[" + strProp.Value + "]";
                                    }
                                    sb.Append(columnName);
                                    m_listProperties.Columns.Add(columnName, type);
                                }
                                else
                                {
                                    // Special treatment for databases other than UDMs:
                                    // type of PropertyName must be used without any prefixes for the column name
                                    if (strProp.Value[0] == '[' ||
                                        string.Compare(strProp.Value, "ELEMENT_TYPE") == 0)
                                    {
                                        // For Excel and MicrosoftOlap, bracketed names and
                                        // ELEMENT_TYPE are used unqualified, both in the MDX and
                                        // as the column name.
                                        columnName = strProp.Value;
                                        sb.Append(columnName);
                                        m_listProperties.Columns.Add(columnName, type);
                                    }
                                    else
                                    {
                                        columnName = level + ".[" + strProp.Value + "]";
                                        sb.Append(columnName);
                                        // The MDX reference is level-qualified, but the column
                                        // takes the bare property name.
                                        m_listProperties.Columns.Add(strProp.Value, type);
                                    }
                                }
                                columnData.Add(level);
                            }
                            m_listPropertiesAndLevels.Add(columnData);
                        }
                    }
                }
            }
            #endregion

            #region Intrinsic Properties
            // Intrinsic names are de-duplicated separately from the user-defined and dimension
            // passes.
            addedProperties.Clear();
            // Context-sensitive intrinsic properties are emitted before non-context-sensitive
            // ones.
            foreach (MemberProperty prop in realMemberProperties.GetMemberProperties(MemberPropertyType.IntrinsicContextSensitive).Concat(realMemberProperties.GetMemberProperties(MemberPropertyType.IntrinsicNonContextSensitive)))
            {
                TypedString strProp = prop.Value;
                if (!addedProperties.Contains(strProp.Value))
                {
                    addedProperties.Add(strProp.Value);
                    // The four default properties are left out here. AppendDefaultMemberProperties
                    // is the member that adds them to a string.
                    if (!IsDefaultMemberProperty(strProp.Value))
                    {
                        if (isFirst)
                        {
                            isFirst = false;
                        }
                        else
                        {
                            sb.Append(", ");
                        }
                        sb.Append(strProp.Value);
                        List<string> columnData = new List<string>(1) { strProp.Value };
                        m_listPropertiesAndLevels.Add(columnData);
                        m_listProperties.Columns.Add(strProp.Value, GetIntrinsicPropertyDataType(strProp.Value, listTransformer.Database));
                    }
                }
            }
            #endregion

            m_strMdx = sb.ToString();
        }

        /// <summary>
        /// Uses a case-sensitive name match against the database's intrinsic properties. An unknown
        /// name gets a string column.
        /// </summary>
        private static Type GetIntrinsicPropertyDataType(string uniqueName, IDatabase database)
        {
            foreach(IMemberProperty mp in database.IntrinsicMemberProperties)
            {
                if (string.Compare(mp.UniqueName, uniqueName, false) == 0)
                {
                    return mp.DataType;
                }
            }
            return typeof(string);
        }

        /// <summary>
        /// Treated as always-requested defaults and matched without regard to case.
        /// </summary>
        private static readonly string[] defaultMemberProperties = new string[] { "PARENT_UNIQUE_NAME", "CHILDREN_CARDINALITY", "PARENT_LEVEL", "MEMBER_TYPE" };

        /// <summary>
        /// Strips any trailing run of spaces and commas, so "A, B, " becomes "A, B". A string made
        /// only of spaces and commas ends at index -1 and is emptied.
        /// </summary>
        static StringBuilder TrimEndComma(StringBuilder sb)
        {
            int index;
            for(index=sb.Length-1;index>=0;index--)
            {
                if (sb[index] != ' ' && sb[index] != ',')
                {
                    break;
                }
            }
            int length = sb.Length - index-1;
            if (length>0)
            {
                sb.Remove(index+1, length);
            }
            return sb;
        }
    }
}
