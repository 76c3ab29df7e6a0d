/*
 * Builds and caches the hierarchies and named sets of one dimension from metadata schema rows
 * supplied by a shared MetadataCache. Both lists are created on the first read of the Hierarchies
 * or NamedSets property, while the field is still null. PopulateHierarchies keeps the rows whose
 * cube and dimension names match, and creates a Hierarchy and a HierarchyCache under the same
 * unique name. Because of this, GetHierarchyCache finds entries only after Hierarchies has been
 * read. PopulateSets attaches each set row to the first of the dimension's hierarchies whose
 * unique name matches case-insensitively.
 */
using System;
using System.Collections.Generic;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
    internal class DimensionCache
    {
        private MetadataCache m_cache;
        private Dimension m_dimension;
 
        private Hierarchies m_hierarchies;
        private NamedSets m_sets;
        /// <summary>
        /// The keys match those of m_hierarchies, and entries are added only by
        /// PopulateHierarchies.
        /// </summary>
        private Dictionary<string, HierarchyCache> m_hierarchyCaches;

        public DimensionCache(MetadataCache _cache, Dimension _dimension)
        {
            m_cache = _cache;
            m_dimension = _dimension;
            m_hierarchyCaches = new Dictionary<string, HierarchyCache>();
            // A null field means the list has not been loaded yet; the properties test for null to
            // decide whether to load it.
            m_hierarchies = null;
            m_sets = null;
        }


        //
        // Define the available hierarchies. This function
        // retrieves all available hierarchies, creates a
        // Hierarchy object and insert it into the hierarchy
        // list.
        //
        private void PopulateHierarchies()
        {
            ISchemaRows theData = m_cache.GetMetadataHierarchies();
            // When the cache supplies no rows, m_hierarchies stays null. The Hierarchies property
            // then returns null, and the next read tries again.
            if (null == theData) return;
            m_hierarchies = new Hierarchies();

            string dimension = m_dimension.UniqueName;
            // The dimension must belong to a cube, because the cube is dereferenced here and again
            // for the provider check.
            string cube = m_dimension.Cube.UniqueName;

            // Column 12 is interpreted only when the provider is msOLAP and the descriptor is
            // compatible with ServerVersion.Cataia.
            bool isSSASremote =
                m_dimension.Cube.Database.Descriptor.Provider == ProviderType.msOLAP
                && m_dimension.Cube.Database.Descriptor.IsCompatible(ServerVersion.Cataia);

            foreach (ISchemaRow row in theData)
            {
                // String == compares ordinally and is case-sensitive, unlike the case-insensitive
                // hierarchy match in PopulateSets.
                if (row[0] == cube && row[1] == dimension)
                {
                    HierarchyType theTyp = HierarchyType.Unknown;
                    // A null column 6 leaves Unknown; otherwise its Int32 value is cast straight
                    // to HierarchyType.
                    if (row[6] != null) theTyp = (HierarchyType)row.Int32(6);

                    // UserHierarchy stays as the origin when column 12 is null, when the server is
                    // not the remote msOLAP kind, or when neither low bit is set.
                    HierarchyOrigin origin = HierarchyOrigin.UserHierarchy;
                    // AS2005
                    if (row[12] != null)
                    {
                        if (isSSASremote)
                        {
                            int iPCHierarchy = row.Int32(12);
                            // 0x3 is tested first because a value of 3 would also pass the 0x1
                            // test. Traced: 3 or 7 gives ParentChildHierarchy, 1 or 5 gives
                            // UserHierarchy, 2 gives AttributeHierarchy, and 4 keeps the default.
                            if ((iPCHierarchy & 0x3) == 0x3)
                                origin = HierarchyOrigin.ParentChildHierarchy;
                            else if ((iPCHierarchy & 0x1) == 0x1)
                                origin = HierarchyOrigin.UserHierarchy;
                            else if ((iPCHierarchy & 0x2) == 0x2)
                                origin = HierarchyOrigin.AttributeHierarchy;
                        }
                    }

                    // Create a hierarchy object and insert it
                    // into the hierarchies list.
                    Hierarchy hier = new Hierarchy(m_dimension,
                                                   row[2],
                                                   row[3],
                                                   row.Int32(4),
                                                   row[5],
                                                   theTyp, false, row[7], row[8], row.Guid(9), row[10], row[11], origin);

                    // Dictionary.Add throws ArgumentException if two matching rows share a unique
                    // name, and the exception leaves the Hierarchies getter.
                    m_hierarchies.Add(hier.UniqueName, hier);
                    // The cache is created in the same pass as the hierarchy, so both dictionaries
                    // hold the same keys.
                    HierarchyCache hierCache = new HierarchyCache(m_cache, hier);
                    m_hierarchyCaches.Add(hier.UniqueName, hierCache);
                }
            }
        }


        //
        // This function places all available named
        // sets on the m_sets list.
        //
        private void PopulateSets()
        {
            // m_sets is assigned before the provider check and the row scan, so a later read never
            // repopulates it, even when no sets were added.
            m_sets = new NamedSets();

            // For these two providers, no set rows are read and the collection stays empty.
            if (m_dimension.Cube.Database.Descriptor.Provider == ProviderType.SQLServer2000AS
                || m_dimension.Cube.Database.Descriptor.Provider == ProviderType.SQLServer2005SSAS)
                return;

            string cubeName = m_dimension.Cube.UniqueName;
            IHierarchies hierarchies = m_dimension.Hierarchies;
            ISchemaRows theFilteredData = m_cache.GetMetadataSets(m_dimension.Cube.UniqueName);
            if (null != theFilteredData)
            {
                foreach (ISchemaRow row in theFilteredData)
                {
                    // our rows are only setnames of cube [cubeName]
                    if (row[0] == cubeName)
                    {
                        string theHierarchy = row[3]; // "HIERARCHY_UNIQUE_NAME"
                        if (String.IsNullOrEmpty(theHierarchy)) continue;
                        // A bare name is wrapped in brackets. For example, Time becomes [Time],
                        // while [Time].[Year] already starts with a bracket and stays as it is.
                        if (!theHierarchy.StartsWith("[")) theHierarchy = "[" + theHierarchy + "]";

                        string theSetName = row[1]; // "SET_NAME"
                        if (String.IsNullOrEmpty(theSetName)) continue;

                        // find hierarchy.uniqueName==hierarchName
                        foreach (Hierarchy hierarchy in hierarchies)
                        {
                            // The comparison ignores case, and break keeps only the first matching
                            // hierarchy. The set's unique name is its bracketed name, so Top10
                            // becomes [Top10].
                            if (String.Compare(hierarchy.UniqueName, theHierarchy, true) == 0)
                            {
                                NamedSet ns = new NamedSet(theSetName,
                                                           "[" + theSetName + "]",
                                                           hierarchy);
                                // Two rows with the same set name would make Dictionary.Add throw
                                // an ArgumentException.
                                m_sets.Add(ns.UniqueName, ns);
                                break;
                            }
                        }
                    }
                }
            }
        }


        #region Access item by key (strange order for cleanness of intellisense)

        /// <summary>
        /// Returns null for an unknown name and for every name until the Hierarchies property has
        /// populated the dictionary. Keys are compared case-sensitively.
        /// </summary>
        public HierarchyCache GetHierarchyCache(string hierarchy)
        {
            HierarchyCache hc;
            if (m_hierarchyCaches.TryGetValue(hierarchy, out hc)) return hc;
            return null;
        }

        #endregion
		
        #region Access to sub object by properties

        public Hierarchies Hierarchies
        {
            get
            {
                if (m_hierarchies == null)
                    PopulateHierarchies();

                return m_hierarchies;
            }
        }

        public NamedSets NamedSets
        {
            get
            {
                if (m_sets == null) PopulateSets();
                return m_sets;
            }
        }
 
        #endregion
    }
}
