/*
 * Presents a hierarchy with fixed metadata and fetches its members and ascendants through the
 * owning dimension's database connection. The constructor stores the dimension and the values the
 * metadata properties return. Member queries send the dimension's cube name (or none), dimension
 * name, hierarchy name and an optional parent to the connection, and wrap the returned schema rows
 * in an AleaMemberDataReader. GetAscendants queries once per requested member and links the
 * returned rows into parent chains. AleaHierarchies is a dictionary keyed by unique name that
 * enumerates and indexes its hierarchy values rather than key/value pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel.Olap;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
    ///
    /// Class which represents a hierarchy object
    ///	
    internal class AleaHierarchy : OlapObject, IHierarchy
    {
        #region " Constructors "

        ///
        /// Constructor of AleaHierarchy
        ///	
        public AleaHierarchy(AleaDimension _dimension, string _uniqueName, string _caption,
            string _description, long _cardinality, string _defaultMember,
            string _allMember) :
            base(_uniqueName, _caption, _description)
        {
            // The dimension is dereferenced by every member query, by GetAscendants and by Root,
            // so it must not be null for those calls to work.
            dimension = _dimension;
            cardinality = _cardinality;
            defaultMember = _defaultMember;
            allMember = _allMember;
        }

        #endregion // End of constructor for AleaHierarchy

        #region IOlapObject members

        ///
        /// Property that represents the type of the olap object
        ///
        public override OlapObjectType Type
        {
            get { return OlapObjectType.Hierarchy; }
        }

        #endregion // End of IOlapObject group

        public Guid ID
        {
            get { return Guid.Empty; }
        }

        public string Annotations
        {
            get { return null; }
        }

        public string AllMember
        {
            get { return allMember; }
        }

        private AleaDimension dimension;

        public string DefaultMember
        {
            get { return defaultMember; }
        }

        private long cardinality;

        public long Cardinality
        {
            get { return cardinality; }
        }

        public string DisplayFolder
        {
            get { return null; }
        }

        public HierarchyOrigin HierarchyOrigin
        {
            get { return HierarchyOrigin.ParentChildHierarchy; }
        }

        public HierarchyType HierarchyType
        {
            get { return HierarchyType.Unknown; }
        }

        public bool IsAttributeHierarchy
        {
            get { return false; }
        }

        public bool IsTimeHierarchy
        {
            get { return false; }
        }

        public ILevels Levels
        {
            // Each read creates a new AleaLevels instance, so two reads never return the same
            // collection object.
            get { return new AleaLevels(); }
        }

        private string defaultMember;
        private string allMember;

        public IHierarchyProperties HierarchyProperties
        {
            get { return null; }
        }

        public INamedSets NamedSets
        {
            get { return null; }
        }

        #region IHierarchy Members

        public IMemberDataReader Members
        {
            get
            {
                // The connection's GetMembers is called with a null parent here. This is the same
                // request that GetMembers(null, ...) sends.
                EltaNor.DatabaseInterfaces.ODBO.ISchemaRows schemaRows = null;
                // The cube's unique name is passed only when the dimension belongs to a cube;
                // otherwise null goes in its place.
                if (dimension.Cube != null)
                {
                    if (!dimension.Database.Connection.GetMembers(dimension.Cube.UniqueName, dimension.UniqueName, UniqueName,
                                                              null, out schemaRows))
                        return null;

                }
                else
                {
                    if (!dimension.Database.Connection.GetMembers(null, dimension.UniqueName, UniqueName, null,
                                                              out schemaRows))
                        return null;
                }
                // The connection can report success and still leave schemaRows null. That case
                // returns null rather than a reader over nothing.
                if (null == schemaRows)
                    return null;
                AleaMemberDataReader reader = new AleaMemberDataReader(schemaRows);
                return reader;
            }
        }

        public IMemberDataReader GetMembers(string mdx)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IMemberDataReader GetMembers(List<string> memberNames)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public IMemberDataReader GetDescendantsOfCollapsedMember(string collapsedMember, List<string> allChildrenOf)
        {
            return null;
        }

        public IMemberDataReader GetDescendantsOfExpandedMember(string expandedMember)
        {
            return null;
        }

        public IMemberDataReader GetGetParentOfParentOfMember(string member)
        {
            return null;
        }

        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers, bool supressEmptyElements)
        {
            // Siblings are not provided by this native hierarchy, so no reader is returned.
            return null;
        }

        public IMemberDataReader GetSiblings(string memberName, bool addCalculatedMembers)
        {
            // Forwards with supressEmptyElements set to false, so both overloads end in the same
            // three-flag method.
            return GetSiblings(memberName, addCalculatedMembers, false);
        }

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly,
                                                         bool addCalculated, List<string> attributes,
                                                         bool supressEmptyElements)
        {
            // The attribute list is not forwarded. The call goes through the four-argument
            // GetMembers, which then reaches the three-argument overload.
            return GetMembers(parentUniqueName, rootMembersOnly, addCalculated, supressEmptyElements);
        }

        public IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers, bool supressEmptyElements)
        {
            // supressEmptyElements is not passed on, so this result matches the three-argument
            // overload with the same names and flags.
            return this.GetMembers(parentName, fRoots, addCalculatedMembers);
        }

        public IMemberDataReader GetMembersAndAttributes(string parentUniqueName, bool rootMembersOnly, bool addCalculated,
            List<string> attributes)
        {
            // The attribute list is dropped, and the call goes straight to the parent-based member
            // query.
            return GetMembers(parentUniqueName, rootMembersOnly, addCalculated);
        }

        /// <summary>
        /// Sends the same request as the Members property, but with parentName where Members passes
        /// null. A failed call or null rows gives null instead of a reader.
        /// </summary>
        public IMemberDataReader GetMembers(string parentName, bool fRoots, bool addCalculatedMembers)
        {
            EltaNor.DatabaseInterfaces.ODBO.ISchemaRows schemaRows = null;
            if (dimension.Cube != null)
            {
                if (!dimension.Database.Connection.GetMembers(dimension.Cube.UniqueName, dimension.UniqueName, UniqueName,
                                                              parentName, out schemaRows))
                    return null;

            }
            else
            {
                if (!dimension.Database.Connection.GetMembers(null, dimension.UniqueName, UniqueName, parentName,
                                                           out schemaRows))
                    return null;
            }
            if (null == schemaRows)
                return null;
            AleaMemberDataReader reader = new AleaMemberDataReader(schemaRows);
            return reader;

        }

        /// <summary>
        /// Always returns an Ascendants object, empty for null or empty input. Members whose
        /// connection call returns false add nothing, and the loop moves on to the next member.
        /// </summary>
        public IAscendants GetAscendants(string[] members)
        {
            Ascendants ascendants = new Ascendants();

            // sanity checks, what's the point we're asking parents for empty sets of members?
            if ((null == members) || ((null != members) && (members.Length == 0)))
                return ascendants;
            foreach (string mber in members)
            {
                EltaNor.DatabaseInterfaces.ODBO.ISchemaRows schemaRows = null;
                // When the dimension has no cube, String.Empty is passed as the cube name here,
                // whereas the member queries pass null.
                string cube = String.Empty;
                if (dimension.Cube != null)
                {
                    cube = dimension.Cube.UniqueName;
                }
                if (dimension.Database.Connection.GetAscendants(cube, dimension.UniqueName, mber,
                                                     out schemaRows))
                {

                    AleaMemberDataReader reader = new AleaMemberDataReader(schemaRows);
                    try
                    {
                        // The chain follows row order. For rows A, B and C, A.Parent becomes B and
                        // B.Parent becomes C, while C keeps no parent set by this loop. Each
                        // AscendantInfo gets a fresh Guid, so IDs differ from call to call.
                        AscendantInfo prevInfo = null;
                        AscendantInfo anceInfo = null;
                        // reader is going to be a list with just a but of data for unbalanced
                        // hierarchies, but a lot of data for a well formed hierarchy.
                        while (reader.Read())
                        {
                            // create the ascendant. it saves all the content of the reader.
                            anceInfo = new AscendantInfo(Guid.NewGuid(),
                                                         reader.MEMBER_UNIQUE_NAME,
                                                         reader.MEMBER_CAPTION,
                                                         reader.DESCRIPTION,
                                                         reader.LEVEL_NUMBER,
                                                         reader.LEVEL_UNIQUE_NAME,
                                                         null,
                                                         reader.CHILDREN_CARDINALITY,
                                                         reader.MEMBER_TYPE);
                            if (null != prevInfo)
                                prevInfo.Parent = anceInfo;
                            // Every row is stored under the requested member's name, so one key
                            // collects that member's whole chain.
                            ascendants.AddAscendantMember(mber, anceInfo);
                            prevInfo = anceInfo;
                        }
                    }
                    finally
                    {
                        // The finally block disposes the reader even if Read or the AscendantInfo
                        // constructor throws partway through the rows.
                        if (null != reader) reader.Dispose();
                    }
                }
            }
            return ascendants;
        }

        /// <summary>
        /// Root is resolved through the dimension rather than stored on the hierarchy.
        /// </summary>
        public EltaNor.Common.IObjectModelRoot Root { get { return dimension.Root; } }

        #endregion

        public AleaDimension Dimension { get { return dimension; } }

        public string GetHierarchyProperty(string propertyName)
        {
            return null;
        }

        public string GetMemberUniqueName(string sName, bool bCaption)
        {
            return null;
        }

        public string GetMemberLevel(string uniqueName, bool bCaption)
        {
            return null;
        }

    } // End of class AleaHierarchy

    /// <summary>
    /// Both enumerators return Values, so foreach over this collection as IHierarchyBase yields
    /// hierarchies, not key/value pairs.
    /// </summary>
    internal class AleaHierarchies :
        Dictionary<string, AleaHierarchy>, IHierarchies
    {
        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return (Values.GetEnumerator());
        }

        #endregion

        #region IEnumerable<IHierarchyBase> Members

        IEnumerator<IHierarchyBase> IEnumerable<IHierarchyBase>.GetEnumerator()
        {
            return (Values.GetEnumerator());
        }

        #endregion

        #region Associative access (strange order for cleanness of intellisense)

        /// <summary>
        /// This indexer returns IHierarchyBase and goes through the Get extension method instead of
        /// the dictionary's own indexer.
        /// </summary>
        public IHierarchyBase this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }

        #endregion
    }
} // namespace EltaNor.DatabaseObjectModel.AleaNative
