/*
 * Represents an OLAP level whose number, cardinality, type and ID come from the constructor. Two
 * msOLAP-only settings are loaded through schema rowset queries on first read and then cached.
 * Those queries and the member query all reach the connection through the parent hierarchy, its
 * dimension, cube and database. Members builds one of three MDX SELECT strings and runs it on the
 * database. Levels is a dictionary keyed by unique name that enumerates and indexes its Level
 * values.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.Common.Extenders;

using AlnoLix.Tools;

using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;


namespace EltaNor.DatabaseObjectModel.Olap
{
    //
    //
    // Class which represents an Level object
    //
    //
    internal class Level : OlapObject, ILevel
    {
        /// <summary>
        /// This field is the only route to the dimension, cube and database, and every lazy
        /// property depends on it.
        /// </summary>
        protected Hierarchy m_parentHierarchy;
        protected Int64 m_levelNumber;
        protected Int64 m_levelCardinality;
        protected LevelType m_type;
        protected Guid m_guid;

        /// <summary>
        /// The constructor sets this to -1 to mean "not loaded"; any other value is the cached
        /// result.
        /// </summary>
        protected Int32 m_customRollupSettings;
        public int CustomRollupSettings
        {
            get
            {
                // Only the first read runs a query. A failed query or a non-msOLAP provider stores
                // 0, which is then returned on every later read without retrying.
                if (m_customRollupSettings == -1) // First time ?
                {
                    if (Hierarchy.Dimension.Cube.Database.Descriptor.Provider == ProviderType.msOLAP)
                    {
                        String[] columns = new String[] { "CUSTOM_ROLLUP_SETTINGS" };
                        Restriction rCatalog = new Restriction(RestrictionColumnName.CATALOG_NAME,
                            Hierarchy.Dimension.Cube.Database.CatalogName);
                        Restriction rCube = new Restriction(RestrictionColumnName.CUBE_NAME,
                            Hierarchy.Dimension.Cube.UniqueName);
                        Restriction rDim = new Restriction(RestrictionColumnName.DIMENSION_UNIQUE_NAME,
                            Hierarchy.Dimension.UniqueName);
                        Restriction rHierarchy = new Restriction(RestrictionColumnName.HIERARCHY_NAME,
                            Hierarchy.UniqueName);

                        // The level's unique name is matched against the LEVEL_UNIQUE_NAME
                        // restriction column.
                        Restriction rLevel = new Restriction(RestrictionColumnName.LEVEL_UNIQUE_NAME,
                            UniqueName);

                        // The five restrictions narrow the LEVELS rowset to this one level. The
                        // HIERARCHY_NAME restriction receives the hierarchy's unique name.
                        Restriction[] restrictions = new Restriction[] { rCatalog, rCube, rDim, rHierarchy, rLevel };

                        ISchemaRows theData;

                        // On success only the first row's first column is read; a successful call
                        // that returns no rows yields 0.
                        if (Hierarchy.Dimension.Cube.Database.Connection.GetSchemaMetaData(OlapSchemaType.LEVELS,
                            columns, restrictions, out theData))
                        {
                            m_customRollupSettings = 0;
                            foreach (ISchemaRow row in theData)
                            {
                                m_customRollupSettings = row.Int32(0);
                                break;
                            }
                        }
                        else
                            m_customRollupSettings = 0;
                    }
                    else
                        m_customRollupSettings = 0;
                }

                return m_customRollupSettings;
            }
        }
        /// <summary>
        /// Uses the same -1 sentinel as m_customRollupSettings: -1 means not loaded, 1 means true
        /// and 0 means false.
        /// </summary>
        protected Int32 m_hasUnaryOperator;
        public bool HasUnaryOperator
        {
            get
            {
                if (m_hasUnaryOperator == -1) // First time ?
                {
                    // Setting 0 before the query means a failed call, a non-msOLAP provider or no
                    // matching property row all cache false.
                    m_hasUnaryOperator = 0;
                    if (Hierarchy.Dimension.Cube.Database.Descriptor.Provider == ProviderType.msOLAP)
                    {
                        String[] columns = new String[] { "PROPERTY_NAME" };
                        Restriction rCatalog = new Restriction(RestrictionColumnName.CATALOG_NAME,
                            Hierarchy.Dimension.Cube.Database.CatalogName);
                        Restriction rCube = new Restriction(RestrictionColumnName.CUBE_NAME,
                            Hierarchy.Dimension.Cube.UniqueName);
                        Restriction rDim = new Restriction(RestrictionColumnName.DIMENSION_UNIQUE_NAME,
                            Hierarchy.Dimension.UniqueName);
                        Restriction rHierarchy = new Restriction(RestrictionColumnName.HIERARCHY_NAME,
                            Hierarchy.UniqueName);

                        Restriction rLevel = new Restriction(RestrictionColumnName.LEVEL_UNIQUE_NAME,
                            UniqueName);

                        Restriction[] restrictions = new Restriction[] { rCatalog, rCube, rDim, rHierarchy, rLevel };

                        ISchemaRows theData;

                        if (Hierarchy.Dimension.Cube.Database.Connection.GetSchemaMetaData(OlapSchemaType.LEVEL_PROPERTIES,
                            columns, restrictions, out theData))
                        {
                            // found ?
                            foreach (ISchemaRow row in theData)
                            {
                                // Unary Operator ?
                                if (String.Compare(row[0], "UNARY_OPERATOR", true) == 0)
                                {
                                    // The property name is compared case-insensitively, so a row
                                    // reading unary_operator also counts, and the first match
                                    // stops the scan.
                                    m_hasUnaryOperator = 1;
                                    break;
                                }
                            }
                        }
                    }
                }

                return (m_hasUnaryOperator == 1);
            }
        }
        public Hierarchy Hierarchy { get { return m_parentHierarchy; } }

        #region "ILevel Members"
        public IObjectModelRoot Root { get { return m_parentHierarchy.Root; } }
        public override OlapObjectType Type { get { return OlapObjectType.Level; } }
        public Int64 Number { get { return m_levelNumber; } }
        public Int64 Cardinality { get { return m_levelCardinality; } }
        public LevelType LevelType { get { return m_type; } }
        public Guid ID { get { return m_guid; } }

        public IMemberProperties MemberProperties
        {
            get
            {
                Dimension dim = m_parentHierarchy.Dimension;
                Cube cube = dim.Cube;
                // The lookup goes to the cube's MetadataCache using the cube, dimension, hierarchy
                // and level unique names.
                return cube.MetadataCache.GetLevelProperties(
                    cube.UniqueName, dim.UniqueName, m_parentHierarchy.UniqueName, UniqueName);
            }
        }

        public IMemberDataReader Members
        {
            get
            {
                try
                {
                    string cube = m_parentHierarchy.Dimension.Cube.UniqueName;
                    // IndexOf looks for a bracket anywhere in the name. For example, Sales becomes
                    // [Sales], while [Sales] or any name containing a bracket stays as it is.
                    if (cube.IndexOf("[") < 0) cube = "[" + cube + "]";
                    String strMdx;
                    // There are three query forms. The first uses AddCalculatedMembers when the
                    // database allows it for this cube. Otherwise, providers other than Ral get
                    // member properties, and Ral gets plain members. Traced for level
                    // [Time].[Year] in cube [Sales] on Ral: SELECT [Time].[Year].members ON
                    // columns, {} ON rows FROM [Sales].
                    if (m_parentHierarchy.Dimension.Cube.Database.CanAddCalculatedMembers(cube))
                    {
                        // Add the calculated members to the level members.
                        strMdx = "SELECT AddCalculatedMembers(" + UniqueName
                                 + ".members) Dimension Properties Parent_Unique_Name, Parent_Level, "
                                 + "Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM " + cube;
                    }
                    else if (m_parentHierarchy.Dimension.Cube.Database.Descriptor.Provider != ProviderType.Ral)
                        strMdx = "SELECT " + UniqueName
                                 + ".members Dimension Properties Parent_Unique_Name, Parent_Level, " +
                                 "Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM " + cube;
                    else
                        strMdx = "SELECT " + UniqueName + ".members ON columns, {} ON rows FROM " + cube;

                    return m_parentHierarchy.Dimension.Cube.Database.ExecuteQuery(strMdx);
                }
                catch (DWCoreException)
                {
                    // Only DWCoreException is caught, logged at debug level and turned into null;
                    // any other exception propagates to the caller.
                    Root.ApplicationLog.Debug(LogId.e_30103, "ILevel.Members of level {0} failed", UniqueName);
                    return null;
                }
            }
        }

        #endregion

        /// <summary>
        /// The Int32 level number and cardinality are widened to Int64 when stored.
        /// </summary>
        public Level(Hierarchy hier, string _uniqueName, string _caption, int LevelNumber, int LevelCardinality,
                     string _description, LevelType LevelType, Guid guid)
            : base(_uniqueName, _caption, _description)
        {
            m_parentHierarchy = hier;
            m_levelNumber = LevelNumber;
            m_levelCardinality = LevelCardinality;
            m_type = LevelType;
            m_guid = guid;

            // These -1 values mark both lazy properties as not yet loaded, so each runs its query
            // on first read.
            m_customRollupSettings = -1;
            m_hasUnaryOperator = -1;
        }

    }


    //
    //
    // Class which represents a collection of Level objects
    //
    //
    internal class Levels : Dictionary<string, Level>, ILevels
    {
        #region System.Collections.IEnumerable Members

        /// <summary>
        /// Enumeration yields the Level values rather than key/value pairs.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return Values.GetEnumerator(); }

        #endregion

        #region System.Collections.Generic.IEnumerable<ILevel> Members

        System.Collections.Generic.IEnumerator<ILevel> System.Collections.Generic.IEnumerable<ILevel>.GetEnumerator()
        {
            return (Values.GetEnumerator());
        }

        #endregion

        #region Associative access (strange order for cleanness of intellisense)

        /// <summary>
        /// This indexer returns ILevel through the Get extension method instead of the dictionary's
        /// own indexer.
        /// </summary>
        public ILevel this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }

        #endregion
    }
}
