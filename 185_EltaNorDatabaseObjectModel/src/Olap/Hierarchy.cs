/*
 * Represents one hierarchy of an OLAP dimension and answers member and metadata questions about it
 * by building MDX text or schema-rowset restrictions and handing them to the owning cube's
 * database. Every query walks m_parentDim to its Cube and Database, so the parent dimension must
 * be set, through the constructor or SetDimension, before any query or the Root log is used.
 * Member fetches build an MDX SELECT whose columns axis holds the wanted set and its dimension
 * properties, then run it through Database.ExecuteQuery; on DWCoreException they log through
 * Root.ApplicationLog and return null. GetMembersAndAttributes turns attribute names into a
 * property list and a CalcProperties column table, then routes to the children, descendants, roots
 * or all-members builders. Levels, properties and named sets come from the cube's metadata cache,
 * while single-value lookups use the MDSCHEMA rowsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.DatabaseObjectModel.Olap.MetadataCache;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Keeps the metadata passed at construction and exposes it through read-only properties; the
    /// query methods use no instance state other than m_parentDim and UniqueName, so every result
    /// comes fresh from the database or the metadata cache.
    /// </summary>
    internal class Hierarchy : OlapObject, IHierarchy
    {
        #region fields

        /// <summary>
        /// Owning dimension, and the only route to Cube, Database, metadata cache and log; every
        /// query and every failure log dereferences it, so it must be non-null before any of them
        /// runs.
        /// </summary>
        protected Dimension m_parentDim;
        /// <summary>
        /// Cardinality exactly as supplied to the constructor; it is never re-read from the server,
        /// and the int argument is widened to long here.
        /// </summary>
        protected long m_cardinality;
        protected bool m_isAttribute;
        /// <summary>
        /// True only when the parent dimension's DimensionType is Time; it is recomputed whenever a
        /// parent is set, and stays false if the constructor receives a null parent.
        /// </summary>
        protected bool m_isTime;
        /// <summary>
        /// Default-member and all-member strings are stored as given and only returned by their
        /// properties; no query in this class reads them.
        /// </summary>
        protected string m_defaultMember;
        protected string m_allMember;
        protected Guid m_guid;
        protected string m_annotations;
        /// <summary>
        /// Private, unlike the other fields, so derived types can only read it through
        /// HierarchyType.
        /// </summary>
        private HierarchyType m_type;
        protected string m_displayFolder;
        protected HierarchyOrigin m_hierarchyOrigin;

        #endregion

        #region constructor

        /// <summary>
        /// Copies each argument into its field; the time flag is not an argument but is derived
        /// from the parent dimension.
        /// </summary>
        public Hierarchy(Dimension ParentDim, string _uniqueName, string _caption, int Cardinality,
            string _description, HierarchyType type,
            bool IsAttribute, string defaultMember, string allMember, Guid guid, string annotations, string displayFolder,
            HierarchyOrigin hierarchyOrigin
            )
            : base(_uniqueName, _caption, _description)
        {
            m_cardinality = Cardinality;
            m_type = type;
            m_isAttribute = IsAttribute;
            m_parentDim = ParentDim;
            // A null parent is accepted here, leaving m_isTime false until SetDimension supplies a
            // dimension.
            if (m_parentDim != null)
            {
                if (m_parentDim.DimensionType == DimensionType.Time)
                {
                    m_isTime = true;
                }
                else
                {
                    m_isTime = false;
                }
            }
            m_defaultMember = defaultMember;
            m_allMember = allMember;
            m_guid = guid;
            m_annotations = annotations;
            m_displayFolder = displayFolder;
            m_hierarchyOrigin = hierarchyOrigin;
        }

        #endregion

        #region methods
        #region public methods

        /// <summary>
        /// Re-parents the hierarchy and recomputes the time flag from the new parent; ParentDim
        /// must be non-null here, because its DimensionType is read at once.
        /// </summary>
        public void SetDimension(Dimension ParentDim)
        {
            m_parentDim = ParentDim;
            if (m_parentDim.DimensionType == DimensionType.Time)
            {
                m_isTime = true;
            }
            else
            {
                m_isTime = false;
            }
        }

        #endregion
        #region private methods
        /// <summary>
        /// Asks the cube's metadata cache for the named sets keyed by cube, dimension and hierarchy
        /// unique names; nothing is kept on this object, so each call goes to the cache again.
        /// </summary>
        protected INamedSets GetNamedSets()
        {
            return this.Dimension.Cube.MetadataCache.GetNamedSets(this.Dimension.Cube.UniqueName, this.Dimension.UniqueName,
                   this.UniqueName);
        }
        #endregion
        #endregion

        #region properties

        /// <summary>
        /// Always reports Hierarchy, whatever the constructor arguments were.
        /// </summary>
        public override OlapObjectType Type
        {
            get
            {
                return OlapObjectType.Hierarchy;
            }
        }

        #region IHierarchy Members

        /// <summary>
        /// Returns the members of allChildrenOf that also lie at or below collapsedMember, by
        /// intersecting the given list with the descendants of collapsedMember from its own level
        /// downward.
        /// </summary>
        public IMemberDataReader GetDescendantsOfCollapsedMember(string collapsedMember, List<string> allChildrenOf)
        {
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                // Asked with the cube name before the bracketing below; the caller has no say
                // here, whether calculated members are added depends only on the database answer.
                bool bAddCalculatedMembers = m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName);
                // Wraps a bare cube name for the FROM clause: Sales becomes [Sales]; a name
                // holding a bracket anywhere, such as [Sales], is left unchanged.
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }
                string cmdText = "Select {Intersect({";
                // An empty list leaves an empty set literal, so the intersection, and therefore
                // the returned reader, holds no members.
                if (allChildrenOf.Count > 0)
                {
                    cmdText += allChildrenOf[0];
                }
                for (int i = 1; i < allChildrenOf.Count; ++i)
                {
                    cmdText += ",";
                    cmdText += allChildrenOf[i];
                }
                cmdText += "},";
                if (bAddCalculatedMembers)
                {
                    cmdText += "AddCalculatedMembers(";
                }
                cmdText += "Descendants(";
                cmdText += collapsedMember;
                cmdText += ",";
                cmdText += collapsedMember;
                cmdText += ".Level,Self_and_after)";
                if (bAddCalculatedMembers)
                {
                    cmdText += ")";
                }
                // Trace with list [A].[x],[A].[y], member [A].[p] and calculated members allowed:
                // Select
                // {Intersect({[A].[x],[A].[y]},AddCalculatedMembers(Descendants([A].[p],[A].[p].Level,Self_and_after)))}
                // ON columns, {} ON rows FROM [Sales].
                cmdText += ")}  ON columns, {} ON rows FROM " + cubeName;
                return m_parentDim.Cube.Database.ExecuteQuery(cmdText);
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                // Only DWCoreException is caught; it is logged at debug level and the method falls
                // through to return null, so callers must test the reader for null.
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetDescendantsOfCollapsedMember of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }

        /// <summary>
        /// Returns expandedMember and every descendant of it that is not a leaf, each with its
        /// CHILDREN_CARDINALITY property, so callers get only the members that could be expanded
        /// further.
        /// </summary>
        public IMemberDataReader GetDescendantsOfExpandedMember(string expandedMember)
        {
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                bool bAddCalculatedMembers = m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName);
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }
                string cmdText = "Select {Filter(";
                if (bAddCalculatedMembers)
                {
                    cmdText += "AddCalculatedMembers(";
                }
                cmdText += "Descendants(";
                cmdText += expandedMember;
                cmdText += ",";
                cmdText += expandedMember;
                cmdText += ".Level,Self_and_after)";
                if (bAddCalculatedMembers)
                {
                    cmdText += ")";
                }
                // Inside Filter, CurrentMember of the member's own hierarchy steps through each
                // descendant in turn, so Not IsLeaf keeps exactly those that have children.
                cmdText += ",Not IsLeaf(";
                cmdText += expandedMember;
                cmdText += ".Hierarchy.CurrentMember))";
                cmdText += "} DIMENSION PROPERTIES CHILDREN_CARDINALITY ON columns, {} ON rows FROM " + cubeName;

                // No attribute table is passed, so the reader carries only the fixed properties
                // requested in the query text.
                CalcProperties prop = new CalcProperties(this.Dimension.Cube.Database.Name, this.Dimension.Cube.UniqueName, true, false, null);
                return m_parentDim.Cube.Database.ExecuteQuery(cmdText,prop);
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetDescendantsOfExpandedMember of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }

        /// <summary>
        /// Selects the grandparent of the given member through .Parent.Parent; for
        /// [Time].[2020].[Q1].[Jan] the query asks for [Time].[2020].
        /// </summary>
        public IMemberDataReader GetGetParentOfParentOfMember(string member)
        {
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                // This flag is fetched but the query text below never uses it, so calculated
                // members play no part in the result.
                bool bAddCalculatedMembers = m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName);
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }
                string cmdText = "Select {";
                cmdText += member;
                cmdText += ".Parent.Parent} ON columns, {} ON rows FROM " + cubeName;
                return m_parentDim.Cube.Database.ExecuteQuery(cmdText);
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetGetParentOfParentOfMember of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }

        /// <summary>
        /// Convenience form that leaves empty elements in the result.
        /// </summary>
        public IMemberDataReader GetMembersAndAttributes(string parentName, bool fRoots, bool addCalculatedMembers, List<string> attributes)
        {
            return GetMembersAndAttributes(parentName, fRoots, addCalculatedMembers, attributes, false);
        }

        /// <summary>
        /// Central member fetch: builds the property list and CalcProperties from attributes, then
        /// picks a query by whether a parent is given and by fRoots; supressEmptyElements only
        /// reaches the children and roots paths.
        /// </summary>
        public IMemberDataReader GetMembersAndAttributes(string parentName, bool fRoots, bool addCalculatedMembers, List<string> attributes,bool supressEmptyElements)
        {
            IMemberDataReader rdr;
            CalcProperties prop;
            // Stays empty when no attributes are given, so the query text carries only the fixed
            // property names after Dimension Properties.
            string strAttributes = "";

            // create datatable for CalcProperties
            if (attributes != null && attributes.Count > 0)
            {
                // Each requested attribute becomes a column named exactly as the caller passed it,
                // which is how CalcProperties learns which property values to read back.
                DataTable dt = new DataTable();
                string strAttr;
                string strPrefix;
                string strAttrName;
                bool isMemberProperties;

                foreach (string cstrAttr in attributes)
                {
                    //add '[Dimension].[hierarchy].' prefix before attribute name
                    //except for attributes of ODBO specification
                    if (this.Dimension.Cube.Database.Descriptor.Provider != ProviderType.MPC)
                    {
                        isMemberProperties = false;
                        // The prefix is the dimension unique name for ProviderType.Torvodex3 and
                        // the hierarchy unique name for every other provider except MPC.
                        if (this.Dimension.Cube.Database.Descriptor.Provider != ProviderType.Torvodex3)
                        {
                            strPrefix = UniqueName;
                        }
                        else
                        {
                            strPrefix = Dimension.UniqueName;
                        }
                        // Upper-casing makes the match case-insensitive, so member_caption and
                        // MEMBER_CAPTION are both treated as standard member properties and passed
                        // without a prefix.
                        strAttrName = cstrAttr.ToUpper();

                        if (strAttrName == "MEMBER_NAME"
                            || strAttrName == "LEVEL_UNIQUE_NAME"
                            || strAttrName == "MEMBER_UNIQUE_NAME"
                            || strAttrName == "MEMBER_CAPTION"
                            || strAttrName == "PARENT_UNIQUE_NAME"
                            || strAttrName == "LEVEL_NUMBER"
                            || strAttrName == "CHILDREN_CARDINALITY"
                            || strAttrName == "DESCRIPTION"
                            || strAttrName == "MEMBER_TYPE"
                            || strAttrName == "PARENT_LEVEL"
                            || strAttrName == "ELEMENT_TYPE")
                        {
                            isMemberProperties = true;
                        }

                        if (isMemberProperties)
                        {
                            strAttr = cstrAttr;
                        }
                        else
                        {
                            // An already bracketed name only gains the prefix and a dot; a bare
                            // name is also bracketed. With prefix [Geo].[City], [Population] and
                            // Population both become [Geo].[City].[Population].
                            if (cstrAttr[0] == '[')
                            {
                                strAttr = strPrefix + "." + cstrAttr;
                            }
                            else
                            {
                                strAttr = strPrefix + ".[" + cstrAttr + "]";
                            }
                        }
                        
                    }
                    else
                    {
                        // For ProviderType.MPC every attribute goes into the query text exactly as
                        // given.
                        strAttr = cstrAttr;
                    }
                    
                    // Each entry ends with a comma so the list fits straight before the fixed
                    // names: Population then MEMBER_CAPTION under [Geo].[City] gives
                    // [Geo].[City].[Population],MEMBER_CAPTION, ahead of Children_Cardinality.
                    strAttributes += strAttr + ",";
                    dt.Columns.Add(cstrAttr);
                }
                prop = new CalcProperties(this.Dimension.Cube.Database.Name, this.Dimension.Cube.UniqueName, true, false, dt);
            }
            else
            {
                // With no attributes a default CalcProperties is used and no column table is
                // built.
                prop = new CalcProperties();
            }
    
            // Routing: parent with fRoots gives its children; parent without fRoots gives all its
            // descendants below its level; no parent with fRoots gives the top-level members; no
            // parent without fRoots gives every member.
            if (parentName != null)
            {
                if (fRoots)
                {
                    rdr = GetChildrenOfParent(parentName, addCalculatedMembers, prop, strAttributes, supressEmptyElements);
                }
                else
                {
                    // This path ignores supressEmptyElements and always keeps empty members.
                    rdr = GetAncestorsOfParent(parentName, addCalculatedMembers, prop, strAttributes);
                }
            }
            else
            {
                if (fRoots)
                {
                    rdr = GetRoots(addCalculatedMembers, prop, strAttributes, supressEmptyElements);
                }
                else
                {
                    // Calculated members need the MDX path; otherwise the MDSCHEMA_MEMBERS rowset
                    // is read, which ignores the attribute list, the CalcProperties and
                    // suppression.
                    if (addCalculatedMembers)
                    {
                        rdr = GetMembers(addCalculatedMembers, prop, strAttributes);
                    }
                    else
                    {
                        rdr = Members;
                    }
                }
            }

            // Both outcomes are logged under the GetMembers name, whichever builder actually ran;
            // a null reader here means that builder caught a DWCoreException.
            if (rdr != null)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetMembers() succeeeded");
            }
            else
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetMembers() failed");
            }

            return rdr;
        }

        /// <summary>
        /// Member fetch without extra attributes; empty members are kept.
        /// </summary>
        public IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers)
        {
            return GetMembersAndAttributes(parentName, fRoots, addCalculatedMembers, null);
        }

         /// <summary>
         /// Member fetch without extra attributes, passing the suppression choice through.
         /// </summary>
         public IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers, bool supressEmptyElements)
        {
            return GetMembersAndAttributes(parentName, fRoots, addCalculatedMembers, null, supressEmptyElements);
        }

        /// <summary>
        /// Siblings with empty members kept.
        /// </summary>
        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers)
        {
            return GetSiblings(memberName, addCalculatedMembers, false);
        }

        /// <summary>
        /// Returns the member and its siblings, with children cardinality and member type,
        /// optionally with calculated members and with empty ones removed; no attribute list or
        /// CalcProperties is used.
        /// </summary>
        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers, bool supressEmptyElements)
        {
            string cmdText;
            IMemberDataReader rdr;

            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                // Calculated members are added only when the caller asks and the database allows
                // it for the unbracketed cube name.
                addCalculatedMembers = (addCalculatedMembers && m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName));
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }

                cmdText = null;
                bool isMeasureDimension = (this.Dimension.DimensionType == DimensionType.Measure);
                // With suppression on, the rows axis holds one default member so NON EMPTY has
                // cells to test; index 1 is used when this hierarchy belongs to the measure
                // dimension, index 0 otherwise. With suppression off the rows axis is an empty
                // set.
                string defaultMemberFilter = (supressEmptyElements ? (isMeasureDimension ? "{Dimensions(1).DefaultMember}" : "{Dimensions(0).DefaultMember}") : "{}");
                if (!addCalculatedMembers)
                {
                    // Trace for [Geo].[Oslo], suppression off, cube Sales: SELECT
                    // {[Geo].[Oslo].siblings} Dimension Properties Children_Cardinality,
                    // MEMBER_TYPE ON columns, {} ON rows FROM [Sales].
                    cmdText = "SELECT" + (supressEmptyElements ? " NON EMPTY " : " ") + "{" + memberName + ".siblings} Dimension Properties Children_Cardinality, MEMBER_TYPE ON columns, " + defaultMemberFilter + " ON rows FROM " + cubeName;
                }
                else
                {
                    // Same query with the siblings set wrapped in AddCalculatedMembers.
                    cmdText = cmdText = "SELECT" + (supressEmptyElements ? " NON EMPTY " : " ") + "{AddCalculatedMembers(" + memberName + ".siblings)} Dimension Properties Children_Cardinality, MEMBER_TYPE ON columns, " + defaultMemberFilter + " ON rows FROM " + cubeName;
                }
                rdr = m_parentDim.Cube.Database.ExecuteQuery(cmdText);

                return rdr;
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetSiblings of member {0} failed", memberName);
            }

            return null;
        }

        #region Members

        /// <summary>
        /// Reads the MDSCHEMA_MEMBERS rowset for this catalog, cube, dimension and hierarchy plus a
        /// TreeOp restriction, and wraps the raw reader in an OlapMemberDataReader; no MDX is built
        /// and no exception is caught here.
        /// </summary>
        protected IMemberDataReader GetRoots()
        {
            // The column table the database requires for member readers, shared by every
            // rowset-based member read in this class.
            var t = m_parentDim.Cube.Database.MemberReaderMandatoryDataTable;

            Restriction cat = new Restriction(RestrictionColumnName.CatalogName, m_parentDim.Cube.Database.CatalogName);
            Restriction cu = new Restriction(RestrictionColumnName.CubeName, m_parentDim.Cube.UniqueName);
            Restriction dim = new Restriction(RestrictionColumnName.DimensionUniqueName, m_parentDim.UniqueName);
            Restriction hier = new Restriction(RestrictionColumnName.HierarchyUniqueName, UniqueName);
            Restriction treeOp = new Restriction(RestrictionColumnName.TreeOp, "0");
            Restriction[] restrictions = new Restriction[] { cat, cu, dim, hier, treeOp };

            return new OlapMemberDataReader(
                m_parentDim.Cube.Database.Connection.GetDataReader(OlapSchemaType.MDSCHEMA_MEMBERS, t,
                restrictions, m_parentDim.Cube.Database.RowsetGranularity));
        }

        /// <summary>
        /// Returns the top-level members through MDX, with the given attributes and CalcProperties,
        /// optionally adding calculated members and removing empty ones.
        /// </summary>
        protected IMemberDataReader GetRoots(bool addCalculatedMembers, CalcProperties prop, string sAttributes, bool supressEmptyElements)
        {
            string cmdText;
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                addCalculatedMembers = (addCalculatedMembers && m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName));
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }
                cmdText = (supressEmptyElements ? "SELECT NON EMPTY {" : "SELECT {");
                // ProviderType.Mondrian and ProviderType.MPC get .RootMembers, wrapped in
                // AddCalculatedMembers when allowed; every other provider is asked for the members
                // of level 0.
                if (m_parentDim.Cube.Database.Descriptor.Provider == ProviderType.Mondrian || m_parentDim.Cube.Database.Descriptor.Provider == ProviderType.MPC)
                {
                    if (addCalculatedMembers)
                    {
                        cmdText += "AddCalculatedMembers(";
                    }
                    cmdText += UniqueName;
                    cmdText += ".RootMembers";
                    if (addCalculatedMembers)
                    {
                        cmdText += ")";
                    }
                }
                else
                {
                    cmdText += UniqueName;
                    if (addCalculatedMembers)
                    {
                        // For other providers AllMembers stands in for the AddCalculatedMembers
                        // wrapper, so calculated members on the first level are included.
                        cmdText += ".Levels(0).AllMembers";
                    }
                    else
                    {
                        cmdText += ".Levels(0).Members";
                    }
                }
                bool isMeasureDimension = (this.Dimension.DimensionType == DimensionType.Measure);
                string defaultMemberFilter = (supressEmptyElements ? (isMeasureDimension ? "{Dimensions(1).DefaultMember}" : "{Dimensions(0).DefaultMember}") : "{}");
                string strQuery = cmdText;
                // Trace for [Time] on another provider, calculated members on, no attributes, no
                // suppression: SELECT {[Time].Levels(0).AllMembers} Dimension Properties
                // Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM [Sales].
                cmdText = strQuery + "} Dimension Properties " + sAttributes + " Children_Cardinality, MEMBER_TYPE ON columns, " + defaultMemberFilter + " ON rows FROM " + cubeName;
                IMemberDataReader rdr = m_parentDim.Cube.Database.ExecuteQuery(cmdText, prop);
                return rdr;
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetRoots of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }

        /// <summary>
        /// Returns the direct children of parentName with the given attributes and CalcProperties,
        /// optionally with calculated members and with empty ones removed.
        /// </summary>
        protected IMemberDataReader GetChildrenOfParent(string parentName, bool addCalculatedMembers, CalcProperties prop, string sAttributes, bool supressEmptyElements)
        {
            string cmdText;
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                addCalculatedMembers = (addCalculatedMembers && m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName));
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }

                cmdText = null;
                bool isMeasureDimension = (this.Dimension.DimensionType == DimensionType.Measure);
                string defaultMemberFilter = (supressEmptyElements ? (isMeasureDimension ? "{Dimensions(1).DefaultMember}" : "{Dimensions(0).DefaultMember}") : "{}");
                if (!addCalculatedMembers)
                {
                    // Trace for [Time].[2020], no attributes, no suppression: SELECT
                    // {[Time].[2020].children} Dimension Properties  Children_Cardinality,
                    // MEMBER_TYPE ON columns, {} ON rows FROM [Sales].
                    cmdText = "SELECT" + (supressEmptyElements ? " NON EMPTY " : " ") + "{" + parentName + ".children} Dimension Properties " + sAttributes + " Children_Cardinality, MEMBER_TYPE ON columns, " + defaultMemberFilter + " ON rows FROM " + cubeName;
                }
                else
                {
                    // AddCalculatedMembers already yields a set, so no braces are added; this path
                    // also requests Parent_Unique_Name and Parent_Level, which the plain path does
                    // not.
                    cmdText = "SELECT" + (supressEmptyElements ? " NON EMPTY " : " ") + "AddCalculatedMembers(" + parentName + ".children) Dimension Properties " + sAttributes + " Parent_Unique_Name, Parent_Level, Children_Cardinality, MEMBER_TYPE ON columns, " + defaultMemberFilter + " ON rows FROM " + cubeName;
                }
                IMemberDataReader rdr = m_parentDim.Cube.Database.ExecuteQuery(cmdText, prop);
                return rdr;
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetChildern of parent {0} failed", parentName);
            }

            return null;
        }

        /// <summary>
        /// Selects every member below parentName on the levels after its own through Descendants
        /// with AFTER, so a year yields its quarters, months and any deeper members; the rows axis
        /// is always empty and no suppression applies.
        /// </summary>
        protected IMemberDataReader GetAncestorsOfParent(string parentName, bool addCalculatedMembers, CalcProperties prop, string sAttributes)
        {
            string cmdText;
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                addCalculatedMembers = (addCalculatedMembers && m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName));
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }

                cmdText = null;
                if (!addCalculatedMembers)
                {
                    // Only MEMBER_TYPE follows the attribute list here; Children_Cardinality is
                    // not requested on this path.
                    cmdText = "SELECT Descendants(" + parentName + ", " + parentName + ".Level , AFTER) Dimension Properties " + sAttributes + " MEMBER_TYPE ON columns, {} ON rows FROM " + cubeName;
                }
                else
                {
                    cmdText = "SELECT AddCalculatedMembers(Descendants(" + parentName + ", " + parentName + ".Level , AFTER))Dimension Properties " + sAttributes + " MEMBER_TYPE ON columns, {} ON rows FROM " + cubeName;
                }
                IMemberDataReader rdr = m_parentDim.Cube.Database.ExecuteQuery(cmdText, prop);
                return rdr;
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetAncestorsOfParent {0} failed", parentName);
            }

            return null;
        }

         /// <summary>
         /// Selects every member of the hierarchy through .Members, wrapped in AddCalculatedMembers
         /// when the caller asks and the database allows it; the rows axis is always an empty set.
         /// </summary>
         protected IMemberDataReader GetMembers(bool addCalculatedMembers, CalcProperties prop, string sAttributes)
        {
            string cmdText;
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                addCalculatedMembers = (addCalculatedMembers && m_parentDim.Cube.Database.CanAddCalculatedMembers(cubeName));
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }
                cmdText = "SELECT {";
                if (addCalculatedMembers)
                {
                    cmdText += "AddCalculatedMembers(";
                }
                cmdText += UniqueName + ".Members";
                if (addCalculatedMembers)
                {
                    cmdText += ")";
                }
                string strQuery = cmdText;
                cmdText = strQuery + "} Dimension Properties " + sAttributes + " Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM " + cubeName;
                IMemberDataReader rdr = m_parentDim.Cube.Database.ExecuteQuery(cmdText, prop);
                return rdr;
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetMembers of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }

        /// <summary>
        /// Each read of this property issues a new MDSCHEMA_MEMBERS read restricted only to
        /// catalog, cube, dimension and hierarchy, so without a TreeOp restriction it returns every
        /// member of the hierarchy.
        /// </summary>
        public IMemberDataReader Members
        {
            get
            {
                var t = m_parentDim.Cube.Database.MemberReaderMandatoryDataTable;

                Restriction cat = new Restriction(RestrictionColumnName.CatalogName, m_parentDim.Cube.Database.CatalogName);
                Restriction cu = new Restriction(RestrictionColumnName.CubeName, m_parentDim.Cube.UniqueName);
                Restriction dim = new Restriction(RestrictionColumnName.DimensionUniqueName, m_parentDim.UniqueName);
                Restriction hier = new Restriction(RestrictionColumnName.HierarchyUniqueName, UniqueName);
                Restriction[] restrictions = new Restriction[] { cat, cu, dim, hier };

                return new OlapMemberDataReader(
                    m_parentDim.Cube.Database.Connection.GetDataReader(OlapSchemaType.MDSCHEMA_MEMBERS, t,
                    restrictions, m_parentDim.Cube.Database.RowsetGranularity));
            }
        }

        /// <summary>
        /// Runs the caller's MDX unchanged; the hierarchy only supplies the database and the log,
        /// and a DWCoreException yields null.
        /// </summary>
        public IMemberDataReader GetMembers(string mdx)
        {
            try
            {
                return m_parentDim.Cube.Database.ExecuteQuery(mdx);
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetMembers of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }

        public IMemberDataReader GetMembers(List<string> memberNames)
        {
            // A null or empty list returns null without querying, the same value a failed query
            // gives.
            if (memberNames == null || memberNames.Count == 0)
            {
                return null;
            }
            try
            {
                string cubeName = m_parentDim.Cube.UniqueName;
                if (cubeName.IndexOf("[") < 0)
                {
                    cubeName = "[" + cubeName + "]";
                }
                string cmdText = "SELECT {";
                // Members are joined with commas: [Geo].[Oslo] and [Geo].[Bergen] give SELECT
                // {[Geo].[Oslo],[Geo].[Bergen]} Dimension Properties  Parent_Unique_Name,
                // Parent_Level, Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM
                // [Sales].
                cmdText += memberNames[0];
                for (int i = 1; i < memberNames.Count; ++i)
                {
                    cmdText += ",";
                    cmdText += memberNames[i];
                }
                cmdText += "} Dimension Properties " 
                        +  " Parent_Unique_Name, Parent_Level, Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM " + cubeName;
                // No CalcProperties and no calculated-member check are used, so only the members
                // named in the list come back.
                return m_parentDim.Cube.Database.ExecuteQuery(cmdText);
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetMembers of dimension {0} failed", m_parentDim.UniqueName);
            }

            return null;
        }
        #endregion
        #region Data

        /// <summary>
        /// The count given at construction, not a live figure from the server.
        /// </summary>
        public long Cardinality
        {
            get
            {
                return m_cardinality;
            }
        }

        /// <summary>
        /// Each read asks the cube's metadata cache again, keyed by cube, dimension and hierarchy
        /// unique names.
        /// </summary>
        public ILevels Levels
        {
            get
            {
                Cube cube = m_parentDim.Cube;
                IMetadataCache mdCache = cube.MetadataCache;
                return mdCache.GetLevels(cube.UniqueName, m_parentDim.UniqueName, UniqueName);
            }
        }

        /// <summary>
        /// Served from the cube's metadata cache under the same three keys as Levels.
        /// </summary>
        public IHierarchyProperties HierarchyProperties
        {
            get
            {
                Cube cube = m_parentDim.Cube;
                IMetadataCache mdCache = cube.MetadataCache;
                return mdCache.GetHierarchyProperties(cube.UniqueName,
                    m_parentDim.UniqueName, UniqueName);
            }
        }

        public INamedSets NamedSets
        {
            get
            {
                return GetNamedSets();
            }
        }

        public bool IsAttributeHierarchy
        {
            get
            {
                return m_isAttribute;
            }
        }

        /// <summary>
        /// Reflects the parent dimension as it was when last set, not its current state if that
        /// dimension changes later.
        /// </summary>
        public bool IsTimeHierarchy
        {
            get
            {
                return m_isTime;
            }
        }

        public HierarchyOrigin HierarchyOrigin
        {
            get { return m_hierarchyOrigin; }
        }

        public HierarchyType HierarchyType
        {
            get
            {
                return m_type;
            }
        }

        public string DefaultMember
        {
            get
            {
                return m_defaultMember;
            }
        }

        public string AllMember
        {
            get
            {
                return m_allMember;
            }
        }

        /// <summary>
        /// The Guid passed to the constructor, exposed under the interface name ID.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_guid;
            }
        }

        public string Annotations
        {
            get { return m_annotations; }
        }

        public string DisplayFolder
        {
            get { return m_displayFolder; }
        }
        #endregion

        #endregion

        /// <summary>
        /// Borrowed from the parent dimension; every catch block logs through it, so failure
        /// logging also depends on m_parentDim being set.
        /// </summary>
        public IObjectModelRoot Root
        {
            get
            {
                return m_parentDim.Root;
            }
        }

        public Dimension Dimension
        {
            get { return m_parentDim; }
        }

        /// <summary>
        /// Runs one Ascendants query per requested member and stores each result row under that
        /// member's unique name, linking each row to the next as its parent.
        /// </summary>
        private IAscendants GetAscendantsForMPC(string[] members)
        {
            Ascendants hashMembers = new Ascendants();

            string cmdText;
            IMemberDataReader rdr;
            string mbrUniqueName;
            AscendantInfo mbrPreviousInfo;
            AscendantInfo parent;
            bool fFirstFound;
            // A single builder is reused; setting Length to zero at the top of each pass clears
            // the previous member's query.
            StringBuilder builder = new StringBuilder(4096);
            string cubeName = m_parentDim.Cube.UniqueName;
            if (cubeName.IndexOf("[") < 0)
            {
                cubeName = "[" + cubeName + "]";
            }
            foreach (string mbr in members)
            {
                builder.Length = 0;
                builder.Append("Select Ascendants(");
                builder.Append(mbr);
                builder.Append(")");
                // Trace for [Time].[Jan]: Select Ascendants([Time].[Jan]) Dimension Properties
                // Parent_Unique_Name, Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows
                // FROM [Sales].
                builder.Append(" Dimension Properties Parent_Unique_Name, Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM ");
                builder.Append(cubeName);

                cmdText = builder.ToString();
                try
                {
                    // Any exception for one member is caught below, so that member is skipped and
                    // the loop goes on with the rest.
                    rdr = m_parentDim.Cube.Database.ExecuteQuery(cmdText);
                    try
                    {
                        fFirstFound = false;
                        mbrUniqueName = null;
                        mbrPreviousInfo = null;
                        parent = null;
                        while (rdr != null)
                        {
                            if (!rdr.Read())
                                break;
                            // The first row is taken as the requested member itself; its unique
                            // name becomes the key under which every row of this query is stored.
                            if (!fFirstFound)
                            {
                                mbrUniqueName = rdr.MEMBER_UNIQUE_NAME;
                                fFirstFound = true;
                                // When the same member was already gathered, for instance because
                                // it was passed twice, reading stops and the earlier chain is
                                // kept.
                                if (hashMembers.ContainsKey(mbrUniqueName))
                                {
                                    break;
                                }

                            }
                            // Each row gets a fresh Guid and no parent yet; the parent link is
                            // filled in when the next row is read.
                            mbrPreviousInfo = new AscendantInfo(Guid.NewGuid(), rdr.MEMBER_UNIQUE_NAME, rdr.MEMBER_CAPTION,
                                rdr.DESCRIPTION, rdr.LEVEL_NUMBER, rdr.LEVEL_UNIQUE_NAME, null,
                                rdr.CHILDREN_CARDINALITY, rdr.MEMBER_TYPE);
                            // Rows arrive from the member upward, so each new row becomes the
                            // parent of the previous one: Jan, Q1, 2020 give Jan.Parent as Q1 and
                            // Q1.Parent as 2020, all under the key Jan.
                            if (parent != null)
                            {
                                parent.Parent = mbrPreviousInfo;
                            }
                            hashMembers.AddAscendantMember(mbrUniqueName, mbrPreviousInfo);
                            parent = mbrPreviousInfo;
                        }
                    }
                    finally
                    {
                        // Runs on normal end, on break and on exceptions, so each per-member
                        // reader is disposed before the next query.
                        if (rdr != null)
                            rdr.Dispose();
                    }
                }
                catch (System.Exception)
                {
                    Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetAscendants for MPC failed");
                }
            }

            // Never null; members whose query failed are simply absent from the collection.
            return hashMembers;
        }

        /// <summary>
        /// Gathers the ascendants of all members in one query: the members go into a named set,
        /// Generate emits each one's ascendants followed by a marker member, and the read loop
        /// splits the rows into groups at each marker.
        /// </summary>
        private IAscendants GetAscendantsForOLAP(string[] members)
        {
            StringBuilder builder = new StringBuilder(4096);
            // Brackets are stripped from the hierarchy name to form the set name:
            // [Time].[Calendar] gives [__Time.Calendar_PickedMembers].
            string setName = "[__" + UniqueName.Replace("[", "").Replace("]", "") + "_PickedMembers]"; //For Mondrian must be identified as Set

            //Building:
            //with member [Calendar].[TORVODEX_NEXT_MEMBER] as '0' --Used to place zero results for each B.O. member
            //set [__Calendar_PickedMembers] as '{
            //[BO_Calendar_Monthly_Ledger_Budget05].[DEC 2002], [BO_Calendar_Monthly_Ledger_Budget05].[DEC 2001],
            //...,[BO_Calendar_Monthly_Ledger_Budget05].[NOV 2002]}' --All designated B.O. members
            //set [__Calendar_Ascendants] as '
            //Generate([__Calendar_PickedMembers],{Ascendants([Calendar].CurrentMember),[Calendar].[TORVODEX_NEXT_MEMBER]},all
            //)'--Return each B.O. member and its ascendants until the next member zero result member--

            builder.Append("With ");
            builder.Append("member ");
            builder.Append(UniqueName);
            // The marker's unique name contains [TORVODEX_NEXT_MEMBER], which is the substring the
            // read loop below searches for.
            builder.Append(".[TORVODEX_NEXT_MEMBER] as '0'"); //For perfomance gain with Microsoft OLAP:
            // including dummy member that should come after
            // a member whose ascendants are requested to make easy to gather the ascendats of each one
            //Without that member it would be exceptions or more complex/slow algorithm.

            builder.Append("Set ");
            builder.Append(setName);
            builder.Append(" As   '");
            builder.Append("{");
            // When the first entry is null the set stays as {} and the remaining entries are not
            // appended either.
            if (members.Length > 0 && members[0] != null)
            {
                // Single quotes are doubled because the set body sits inside a single-quoted
                // string: [Geo].[O'Hara] becomes [Geo].[O''Hara].
                builder.Append(members[0].Replace("'", "''"));
                for (int i = 1; i < members.Length; ++i)
                {
                    builder.Append(", ");
                    builder.Append(members[i].Replace("'", "''"));
                }
            }
            builder.Append("}' ");

            //Micosoft OLAP: For Ancestors you must include a function Ancestor per level excepting the top-most and bottom-most levels.
            string setNameAscenants = "[__" + UniqueName.Replace("[", "").Replace("]", "") + "_Ascendants]"; //For Mondrian must be identified as Set
            // The second set holds the output: for each picked member, its ascendants followed by
            // the marker.
            builder.Append("  SET ");
            builder.Append(setNameAscenants);
            builder.Append(" As   '");
            builder.Append("Generate(");
            builder.Append(setName);
            builder.Append(",{");
            // Only ProviderType.Torvodex3 gets the per-level Ancestor form; every other provider
            // uses Ascendants.
            bool isOLEDBCompliant = m_parentDim.Cube.Database.Descriptor.Provider == ProviderType.Torvodex3;
            if (isOLEDBCompliant)
            {
                // One Ancestor call is emitted per level in the order Levels returns them,
                // separated by commas, so each picked member yields one row per level.
                ILevels levels = this.Levels;
                bool fAncestorFunctions = false;
                if (levels != null)
                {
                    foreach (ILevel level in levels)
                    {
                        if (level != null)
                        {
                            if (fAncestorFunctions)
                            {
                                builder.Append(",");
                            }

                            builder.Append("Ancestor(");
                            builder.Append(UniqueName);
                            builder.Append(".CurrentMember,");
                            builder.Append(level.UniqueName);
                            builder.Append(")");

                            fAncestorFunctions = true;
                        }
                    }
                }

                // Also taken when Levels is null or holds only null entries.
                if (!fAncestorFunctions)
                {
                    //If hierarchy only has one level, then return the member and its parent.
                    //This condition is for preserve u centric behavior:
                    //Every member must have at least two results with its ascendants, one
                    //the member mesolf and the other that is its parent or any ascendant.
                    builder.Append("{");
                    builder.Append(UniqueName);
                    builder.Append(".CurrentMember,");
                    builder.Append(UniqueName);
                    builder.Append(".CurrentMember.Parent}");
                }
            }
            else
            {
                // Ascendants yields the member first and then each ancestor upward, which is why
                // the read loop keys these groups on their first row.
                builder.Append("Ascendants(");
                builder.Append(UniqueName);
                builder.Append(".CurrentMember)");
            }

            // The marker closes every group; Generate with all keeps duplicate rows, so members
            // that share ancestors still each get their complete group.
            builder.Append(",");
            builder.Append(UniqueName);
            builder.Append(".[TORVODEX_NEXT_MEMBER]");
            builder.Append("},all)'");

            //Execution:
            //Select [__Calendar_Ascendants] Dimension Properties  Parent_Unique_Name, Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM [DimTime]

            builder.Append("Select ");
            // The query selects the second set, so the rows arrive as consecutive groups, each
            // ended by a marker row.
            builder.Append(setNameAscenants);
            builder.Append(" Dimension Properties Parent_Unique_Name, Children_Cardinality, MEMBER_TYPE ON columns, {} ON rows FROM ");
            string cubeName = m_parentDim.Cube.UniqueName;
            if (cubeName.IndexOf("[") < 0)
            {
                cubeName = "[" + cubeName + "]";
            }
            builder.Append(cubeName);

            // Created before the try so that groups gathered before a failure are still returned.
            Ascendants ascendants = new Ascendants();
            try
            {
                // The using block disposes the reader even when the loop throws; a null reader
                // skips both the loop and the dispose.
                using (IMemberDataReader rdr = m_parentDim.Cube.Database.ExecuteQuery(builder.ToString()))
                {
                    // Buffers the rows of the current group until its marker arrives.
                    List<AscendantInfo> ascs = new List<AscendantInfo>();
                    string firstUniqueNameAscendant;
                    AscendantInfo previousAscendant;

                    while (rdr != null && rdr.Read())
                    {
                        // A row whose unique name contains the marker name ends the current group;
                        // marker rows themselves are never stored.
                        if (rdr.MEMBER_UNIQUE_NAME.IndexOf("[TORVODEX_NEXT_MEMBER]") > -1) //Detects the last member of each member ascendats
                        {
                            // An empty buffer, such as a marker directly after another marker,
                            // adds nothing.
                            if (ascs.Count > 0) //Adds the member
                            {
                                // In the per-level Ancestor form the picked member is expected
                                // last in its group, so the last row becomes the key and the list
                                // is reversed to run from that member upward.
                                if (isOLEDBCompliant)
                                {
                                    //For OLEDB compliant, the order of hierarchy members is from user's leaf to root so we need
                                    //the last ascendats (user's ascendant) is the first member where adding the members beggining
                                    //on this member, 
                                    firstUniqueNameAscendant = ascs.Last().UniqueName;
                                    ascs.Reverse();
                                }
                                else
                                {
                                    // In the Ascendants form the picked member is already first,
                                    // so the list is used in its received order.
                                    firstUniqueNameAscendant = ascs.First().UniqueName;
                                }

                                previousAscendant = null;
                                // Every entry is filed under the key, and each entry's Parent is
                                // set to the entry after it: Jan, Q1, 2020 link Jan to Q1 and Q1
                                // to 2020.
                                foreach (AscendantInfo ascendant in ascs)
                                {
                                    ascendants.AddAscendantMember(firstUniqueNameAscendant, ascendant);
                                    if (previousAscendant != null)
                                    {
                                        previousAscendant.Parent = ascendant;
                                    }
                                    previousAscendant = ascendant;
                                }
                                // Cleared so the next group starts empty; rows after the final
                                // marker, if any, are never stored.
                                ascs.Clear();
                            }
                        }
                        else
                        {
                            // A non-marker row is buffered with a fresh Guid and no parent until
                            // its group is complete.
                            ascs.Add(new AscendantInfo(Guid.NewGuid(), rdr.MEMBER_UNIQUE_NAME, rdr.MEMBER_CAPTION,
                                rdr.DESCRIPTION, rdr.LEVEL_NUMBER, rdr.LEVEL_UNIQUE_NAME, null,
                                rdr.CHILDREN_CARDINALITY, rdr.MEMBER_TYPE));
                        }
                    }
                }

                return ascendants;
            }
            catch (AlnoLix.Tools.DWCoreException)
            {
                // Only DWCoreException is caught; the groups filled before the failure are still
                // returned, so the result is never null.
                Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "IHierarchy.GetAscendants failed");
            }

            return ascendants;
        }

        /// <summary>
        /// A null or empty array yields an empty collection without any query; ProviderType.MPC
        /// runs one query per member, every other provider one batched query.
        /// </summary>
        public IAscendants GetAscendants(string[] members)
        {
            if (members == null || members.Length == 0)
            {
                return new Ascendants();
            }
            else
            {
                if (this.Dimension.Cube.Database.Descriptor.Provider == ProviderType.MPC)
                {
                    return GetAscendantsForMPC(members);
                }
                else
                {
                    return GetAscendantsForOLAP(members);
                }
            }
        }

        /// <summary>
        /// Reads one column, named by propertyName, from the MDSCHEMA_HIERARCHIES row of this
        /// hierarchy and returns the first row's value; null when the metadata call reports failure
        /// or returns no rows.
        /// </summary>
        public string GetHierarchyProperty(string propertyName)
        {
            string[] rowSetProps = {propertyName};

            Restriction cat = new Restriction(RestrictionColumnName.CatalogName, m_parentDim.Cube.Database.CatalogName);
            Restriction cu = new Restriction(RestrictionColumnName.CubeName, m_parentDim.Cube.UniqueName);
            Restriction dim = new Restriction(RestrictionColumnName.DimensionUniqueName, m_parentDim.UniqueName);
            Restriction hier = new Restriction(RestrictionColumnName.HierarchyUniqueName, this.UniqueName);
            Restriction[] restrictions = new Restriction[] { cat, cu, dim, hier };

            ISchemaRows rows;
            if (m_parentDim.Cube.Database.Connection.GetSchemaMetaData(OlapSchemaType.MDSCHEMA_HIERARCHIES, rowSetProps,
                restrictions, out rows))
            {
                if (rows.Count >0)
                {
                    // Only the first row is read; any further rows are ignored.
                    string strValue = rows[0][0];
                    Root.ApplicationLog.Debug(LogId.QueryProcessorErrors,
                        "IDimension.GetHierarchyProperty : property '{0}' obtained, value: '{1}'", propertyName, strValue);

                    return strValue;

                }

            }
            return null;
            
        }


        /// <summary>
        /// Looks up a member unique name in the MDSCHEMA_MEMBERS rowset by caption when bCaption is
        /// true, otherwise by member name, within this catalog, cube, dimension and hierarchy.
        /// </summary>
        public string GetMemberUniqueName(string sName, bool bCaption)
        {
            Hierarchies hierarchies = new Hierarchies();

            string[] rowSetProps = { "MEMBER_UNIQUE_NAME" };

            Restriction cat = new Restriction(RestrictionColumnName.CatalogName, m_parentDim.Cube.Database.CatalogName);
            Restriction cu = new Restriction(RestrictionColumnName.CubeName, m_parentDim.Cube.UniqueName);
            Restriction dim = new Restriction(RestrictionColumnName.DimensionUniqueName, m_parentDim.UniqueName);
            Restriction hier = new Restriction(RestrictionColumnName.HierarchyUniqueName, this.UniqueName);
            Restriction memberRestriction = null;

            if (bCaption)
            {
                memberRestriction = new Restriction(RestrictionColumnName.MemberCaption, sName);
            }
            else
            {
                memberRestriction = new Restriction(RestrictionColumnName.MemberName, sName);
            }

            Restriction[] restrictions = new Restriction[] { cat, cu, dim, hier, memberRestriction };


            ISchemaRows rows;
            if (m_parentDim.Cube.Database.Connection.GetSchemaMetaData(OlapSchemaType.MDSCHEMA_MEMBERS, rowSetProps,
                        restrictions, out rows))
            {
                // One match returns its value; several matches are logged and the first row wins;
                // none is logged and gives null; a failed metadata call also gives null but is not
                // logged.
                if (rows.Count == 1)
                {
                    return rows[0][0];
                }
                else if (rows.Count > 0)
                {
                    Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "Multiple member unique names found for caption/name {0} in hierarchy {1}.", sName, UniqueName);
                    return rows[0][0];
                }
                else if (rows.Count == 0)
                {
                    Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "Not found member unique name for caption/name {0} in hierarchy {1}.", sName, UniqueName);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns LEVEL_UNIQUE_NAME for a member found by caption when bCaption is true, otherwise
        /// by member unique name, so the argument is a caption in one mode and a unique name in the
        /// other.
        /// </summary>
        public string GetMemberLevel(string uniqueName, bool bCaption)
        {
            Hierarchies hierarchies = new Hierarchies();

            string[] rowSetProps = { "LEVEL_UNIQUE_NAME" };

            Restriction cat = new Restriction(RestrictionColumnName.CatalogName, m_parentDim.Cube.Database.CatalogName);
            Restriction cu = new Restriction(RestrictionColumnName.CubeName, m_parentDim.Cube.UniqueName);
            Restriction dim = new Restriction(RestrictionColumnName.DimensionUniqueName, m_parentDim.UniqueName);
            Restriction hier = new Restriction(RestrictionColumnName.HierarchyUniqueName, this.UniqueName);
            Restriction memberRestriction = null;

            if (bCaption)
            {
                memberRestriction = new Restriction(RestrictionColumnName.MemberCaption, uniqueName);
            }
            else
            {
                memberRestriction = new Restriction(RestrictionColumnName.MemberUniqueName, uniqueName);
            }

            Restriction[] restrictions = new Restriction[] { cat, cu, dim, hier, memberRestriction };


            ISchemaRows rows;
            if (m_parentDim.Cube.Database.Connection.GetSchemaMetaData(OlapSchemaType.MDSCHEMA_MEMBERS, rowSetProps,
                        restrictions, out rows))
            {
                // Same outcome rules as GetMemberUniqueName: one row returns it, several log and
                // return the first, none logs and gives null.
                if (rows.Count == 1)
                {
                    return rows[0][0];
                }
                else if (rows.Count > 0)
                {
                    Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "Multiple member unique names found for caption/name {0} in hierarchy {1}.", uniqueName, UniqueName);
                    return rows[0][0];
                }
                else if (rows.Count == 0)
                {
                    Root.ApplicationLog.Debug(LogId.QueryProcessorErrors, "Not found member unique name for caption/name {0} in hierarchy {1}.", uniqueName, UniqueName);
                }
            }
            return null;
             
        }

        #endregion
    }
}
