using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Writeback;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common;

namespace EltaNor.DatabaseObjectModel.Olap
{
    #region IMemberDataReader DataReader bridge class

    /// <summary>
    /// Adapts an ODBO reader to IMemberDataReader; column ordinals are looked up on the first
    /// successful Read, and -1 means the column is absent.
    /// </summary>
    class OlapMemberDataReader : OlapDataReader, IMemberDataReader
    {
        bool m_bInitialized;

        int m_iMEMBER_CAPTION;
        int m_iMEMBER_UNIQUE_NAME;
        int m_iLEVEL_UNIQUE_NAME;
        int m_iLEVEL_NUMBER;
        int m_iPARENT_UNIQUE_NAME;
        int m_iPARENT_LEVEL;
        int m_iCHILDREN_CARDINALITY;
        int m_iDESCRIPTION;
        int m_iMEMBER_TYPE;
        List<List<string>> m_listPropertiesAndLevels;
        bool m_breakHierarchy;
        bool m_flatten;

        public List<List<string>> PropertiesAndLevels
        {
            get { return m_listPropertiesAndLevels; }
            set { m_listPropertiesAndLevels = value; }
        }

        public bool BreakHierarchy
        {
            set { m_breakHierarchy = value; }
        }

        public bool Flatten
        {
            set { m_flatten = value; }
        }
        
        public OlapMemberDataReader(IODBODataReader reader)
        {
            m_reader = reader;
            m_bInitialized = false;
            m_flatten = false;

            // real init is on first read, when we now the column ordinals
        }

        #region public interface
        public string MEMBER_CAPTION
        {
            get
            {
                string return_value = null;
                if (m_iMEMBER_CAPTION >= 0)
                {
                    return_value = GetString(m_iMEMBER_CAPTION);
                    // An empty caption is turned into a single space so callers always get a
                    // non-empty caption when the column exists.
                    if (return_value.Length == 0)
                    {
                        return_value = " ";
                    }
                }
                return return_value;
            }
        }

        public string MEMBER_UNIQUE_NAME
        {
            get
            {
                if (m_iMEMBER_UNIQUE_NAME >= 0)
                    return GetString(m_iMEMBER_UNIQUE_NAME);
                else
                    return null;
            }
        }

        public string LEVEL_UNIQUE_NAME
        {
            get
            {
                if (m_iLEVEL_UNIQUE_NAME >= 0)
                    return GetString(m_iLEVEL_UNIQUE_NAME);
                else
                    return null;
            }
        }

        public int LEVEL_NUMBER
        {
            get
            {
                // Flatten and BreakHierarchy both report every member at level 0 with no parent
                // level or children, so the hierarchy looks flat.
                if (m_flatten)
                    return 0;
                if (m_breakHierarchy)
                    return 0;
                if (m_iLEVEL_NUMBER >= 0)
                    return GetInt32(m_iLEVEL_NUMBER);
                else
                    return 0;
            }
        }

        public string PARENT_UNIQUE_NAME
        {
            get
            {
                // When flattened, every member gets an empty parent name, while a missing column
                // still gives null.
                if (m_flatten)
                    return "";
                if (m_iPARENT_UNIQUE_NAME >= 0)
                    return GetString(m_iPARENT_UNIQUE_NAME);
                else
                    return null;
            }
        }

        public int PARENT_LEVEL
        {
            get
            {
                if (m_flatten)
                    return 0;
                if (m_breakHierarchy)
                    return 0;
                if (m_iPARENT_LEVEL >= 0)
                    return GetInt32(m_iPARENT_LEVEL);
                else
                    return 0;
            }
        }

        public int CHILDREN_CARDINALITY
        {
            get
            {
                if (m_flatten)
                    return 0;
                if (m_breakHierarchy)
                    return 0;
                if (m_iCHILDREN_CARDINALITY >= 0)
                    return GetInt32(m_iCHILDREN_CARDINALITY);
                else
                    return 0;
            }
        }

        public string DESCRIPTION
        {
            get
            {
                if (m_iDESCRIPTION >= 0)
                    return GetString(m_iDESCRIPTION);
                else
                    return "";
            }
        }

        public MemberType MEMBER_TYPE
        {
            get
            {
                if (m_iMEMBER_TYPE >= 0)
                    return (MemberType)GetInt32(m_iMEMBER_TYPE);
                else
                    return MemberType.Unknown;
            }
        }

        public IEnumerable<string> Columns
        {
            get
            {
                foreach (System.Data.DataColumn column in m_reader.GetSchemaTable().Columns)
                {
                    yield return column.ColumnName;
                }
            }
        }

        /// <remarks>
        ///
        /// To find the true value of a member property we have to interate the same way as
        /// we did when the member properties where asked when creating the MDX command for the
        /// member start set. The idea behind this is to ensure that the property value we return
        /// is the same as if the property object returned by the search has been used.
        ///
        /// Interation order defines "shadowing" of member properties.
        /// 1. Explicitly defined member property
        /// 2. Member properties if existing at higher levels including built-in properties
        ///
        /// </remarks>
        private object GetMemberProperty(string name, ref string stringValue)
        {
            // Lookup order: the property qualified by the member's own level, then by each listed
            // level for that name, then the bare column, then derived values. A value counts as
            // found only when its text form is not empty.
            stringValue = null;
            string member = null;
            object memberValue;
            int ordinal;

            // First give priority to an explicitly defined property for this specific member
            if (name[0] == '[')
            {
                // A bracketed name is appended as is; a plain one is bracketed, e.g. level
                // "[Time].[Year]" and "Color" give "[Time].[Year].[Color]".
                member = LEVEL_UNIQUE_NAME + "." + name;
            }
            else
            {
                member = LEVEL_UNIQUE_NAME + ".[" + name + "]";
            }

            ordinal = GetOrdinal(member);
            if (ordinal >= 0)
            {
                // Does the member exist and do we get a proper property value (not an empty string value)
                memberValue = GetValue(ordinal);

                if (memberValue != null)
                {
                    if (memberValue is string)
                    {
                        stringValue = (string)memberValue;
                    }
                    else if (memberValue is decimal)
                    {
                        stringValue = ((decimal)memberValue).ToString();
                    }
                    else
                    {
                        stringValue = memberValue.ToString();
                    }

                    if (stringValue != null && stringValue.Length > 0)
                    {
                        return memberValue;
                    }
                }
            }

            // Find property iteratively climbing up through hierarchy
            if (m_listPropertiesAndLevels != null && m_listPropertiesAndLevels.Count > 0)
            {
                for (int inx = 0; inx < m_listPropertiesAndLevels.Count; inx++)
                {
                    List<string> itemlist = m_listPropertiesAndLevels[inx];
                    // Each entry holds the property name first, then the level names to try in
                    // order; entries with no levels are skipped.
                    if (itemlist != null && itemlist.Count > 1 && itemlist[0].CompareTo(name) == 0)
                    {
                        for (int i = 1; i < itemlist.Count; i++)
                        {
                            if (name[0] == '[')
                            {
                                member = itemlist[i] + "." + name;
                            }
                            else
                            {
                                member = itemlist[i] + ".[" + name + "]";
                            }

                            ordinal = GetOrdinal(member);

                            if (ordinal >= 0)
                            {
                                // Does the member exist and do we get a proper property value (not an empty string value)
                                memberValue = GetValue(ordinal);

                                if (memberValue != null)
                                {
                                    if (memberValue is string)
                                    {
                                        stringValue = (string)memberValue;
                                    }
                                    else if (memberValue is decimal)
                                    {
                                        stringValue = ((decimal)memberValue).ToString();
                                    }
                                    else
                                    {
                                        stringValue = memberValue.ToString();
                                    }

                                    if (stringValue != null && stringValue.Length > 0)
                                    {
                                        return memberValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            ordinal = GetOrdinal(name);
            if (ordinal < 0)
            {
                // If ordinal is < 0 (not found) we should check if the property is "MEMBER_NAME"
                if (name.CompareTo("MEMBER_NAME") == 0)
                {
                    // Masked member property in some cases. Properly masked when using Sap-Connector Version 60 SP 4247
                    ordinal = GetOrdinal("MEMBER_CAPTION");
                }
            }

            if (ordinal >= 0)
            {
                // Member has property - is it set and have a value
                memberValue = GetValue(ordinal);

                if (memberValue != null)
                {
                    if (memberValue is string)
                    {
                        stringValue = (string)memberValue;
                    }
                    else if (memberValue is decimal)
                    {
                        stringValue = ((decimal)memberValue).ToString();
                    }
                    else
                    {
                        stringValue = memberValue.ToString();
                    }

                    if (stringValue != null && stringValue.Length > 0)
                    {
                        return memberValue;
                    }
                }
            }
            else
            {
                // Member has no property matching "name"
                // But some dimensions allows privides calculation of built-in properties
                if (name.CompareTo("PARENT_LEVEL") == 0)
                {
                    ordinal = GetOrdinal("LEVEL_NUMBER");

                    if (ordinal >= 0)
                    {
                        memberValue = GetValue(ordinal);

                        int level;

                        // A level value that cannot be parsed is ignored, and the method falls
                        // through to return null.
                        try
                        {
                            if (memberValue != null)
                            {
                                // This is a bit overkill - but we just want to be safe
                                if (memberValue is int)
                                {
                                    level = (int)memberValue;
                                }
                                else
                                {
                                    level = int.Parse(memberValue.ToString());
                                }

                                if (level > 0)
                                {
                                    level -= 1;
                                }

                                stringValue = level.ToString();
                                return level;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                else if (name.CompareTo("MEMBER_TYPE") == 0)
                {
                    // Memberproperty not found - if asked form MEMBER_TYPE we can return string.Empty as
                    // there is no such thing like dimesion depending member_type
                    return string.Empty;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a dimension property value. This method is useful if the property is unknown otherwise use the build in
        /// named properties in this class. Normally named properties like MemberName etc. should be used.
        /// </summary>
        /// <param name="name">Name of the DIMENSION_PROPERTY or a build-in property like MEMBER_UNIQUE_NAME.</param>
        /// <returns>Property value.</returns>
        public string DIMENSION_PROPERTY(string name)
        {
            string stringValue = null;

            // Get member property. We do not need the return value - just the matching string value.
            if (GetMemberProperty(name, ref stringValue) != null)
            {
                // Property existed
                return stringValue;
            }
            else
            {
                // Member has no such property
                return null;
            }
        }

        public MemberPropertyValue GetMemberPropertyValue(string name)
        {
            string stringValue = null;

            return new MemberPropertyValue(GetMemberProperty(name, ref stringValue));
        }

        #endregion

        #region bridge implementations

        public override bool Read()
        {
            bool exists = false;

            if (m_reader != null)
            {
                exists = m_reader.Read();

                if (exists && !m_bInitialized)
                {
                    // Ordinals are read once from the first row's schema and reused for all later
                    // rows.
                    m_iMEMBER_CAPTION = m_reader.GetSchemaTable().Columns.IndexOf("MEMBER_CAPTION");
                    m_iMEMBER_UNIQUE_NAME = m_reader.GetSchemaTable().Columns.IndexOf("MEMBER_UNIQUE_NAME");
                    m_iLEVEL_UNIQUE_NAME = m_reader.GetSchemaTable().Columns.IndexOf("LEVEL_UNIQUE_NAME");
                    m_iLEVEL_NUMBER = m_reader.GetSchemaTable().Columns.IndexOf("LEVEL_NUMBER");
                    m_iPARENT_UNIQUE_NAME = m_reader.GetSchemaTable().Columns.IndexOf("PARENT_UNIQUE_NAME");

                    // 730114: EXtend support for level getting from SAP metadata
                    m_iPARENT_LEVEL = m_reader.GetSchemaTable().Columns.IndexOf("PARENT_LEVEL");
                    m_iCHILDREN_CARDINALITY = m_reader.GetSchemaTable().Columns.IndexOf("CHILDREN_CARDINALITY");
                    m_iDESCRIPTION = m_reader.GetSchemaTable().Columns.IndexOf("DESCRIPTION");
                    m_iMEMBER_TYPE = m_reader.GetSchemaTable().Columns.IndexOf("MEMBER_TYPE");

                    m_bInitialized = true;
                }
            }

            return exists;
        }

        public int PageSize
        {
            get
            {
                return -1;
            }
        }

        public int PageCount
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// The ODBO rowset is read forward only, without pages: no seeking.
        /// </summary>
        public bool Seek(long position)
        {
            throw new NotSupportedException();
        }

        #endregion

        private void Close()
        {
            base.Close();
        }
    }

    #endregion

    /// <summary>
    /// Creates the SAP variable objects; subclasses may override the factory methods and supply a
    /// database alias.
    /// </summary>
    public class OlapFactory
    {
        protected internal OlapFactory()
        {
        }

        protected internal virtual SapVariables CreateSapVariables(ICube parent)
        {
            return new SapVariables(parent);
        }

        protected internal virtual SapVariable CreateSapVariable(SapVariables parent)
        {
            return new SapVariable(parent);
        }

        protected internal object GetParentDatabaseAlias(ICube cube)
        {
            // The cast throws if the cube is not an Olap Cube.
            Olap.Cube olapCube = (Cube)cube;
            Guid cubeServer = olapCube.Database.Connection.ID;

            return GetDatabaseAlias(cubeServer);
        }

        protected internal virtual object GetDatabaseAlias(Guid id)
        {
            // By default there is no alias.
            return null;
        }
    }
}
