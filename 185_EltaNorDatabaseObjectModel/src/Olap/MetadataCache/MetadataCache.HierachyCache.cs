/*
 * Lazily builds and keeps the levels, per-level caches, named sets and property summary of one
 * hierarchy, from catalog-wide schema rowsets fetched through the owning MetadataCache. Each
 * accessor fills its field on first read and returns the stored object afterwards. Reading Levels
 * also fills the per-level caches, so GetLevelCache finds nothing until Levels has been read.
 * Properties reads Levels itself and then merges the per-level property lists into one entry per
 * property name.
 */
using System;
using System.Collections.Generic;

using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
    internal class HierarchyCache
    {
        MetadataCache m_cache;
        Hierarchy m_hierarchy;

        Levels m_levels;
        /// <summary>
        /// Keyed by level unique name and filled only by PopulateLevels, alongside m_levels.
        /// </summary>
        Dictionary<string, LevelCache> m_levelCaches;

        IHierarchyProperties m_properties;
        NamedSets m_sets;

        public HierarchyCache(MetadataCache _cache, Hierarchy _hierarchy)
        {
            m_properties = null;
            m_levels = null;
            m_levelCaches = new Dictionary<string, LevelCache>();

            m_hierarchy = _hierarchy;
            m_cache = _cache;

            m_sets = null;
        }

        #region Levels
            private void PopulateLevels()
            {
                // The levels rowset covers the whole catalog; the loop keeps only the rows of this
                // cube, dimension and hierarchy.
                ISchemaRows rows = m_cache.GetMetadataLevels();
                // The empty collection is stored before the null check, so a missing rowset still
                // leaves Levels empty and non-null, and the getter does not retry.
                m_levels = new Levels();

                string cubeName = m_hierarchy.Dimension.Cube.UniqueName;
                string dimName = m_hierarchy.Dimension.UniqueName;
                string hierName = m_hierarchy.UniqueName;

                if(rows == null)
                    return;

                foreach(ISchemaRow row in rows)
                {
                    // Columns 0 to 2 hold the cube, dimension and hierarchy names; all three must
                    // equal this hierarchy's names.
                    if(row[0] == cubeName && row[1] == dimName && row[2] == hierName)
                    {
                        // Columns 5 and 6 are read as integers, column 7 is cast to LevelType and
                        // column 9 is read as a Guid, in the order the Level constructor takes
                        // them.
                        var l = new Level(m_hierarchy, row[3], row[4], row.Int32(5), row.Int32(6), row[8],
                                        (LevelType)row.Int32(7), row.Guid(9));
                        m_levels.Add(l.UniqueName, l);

                        var lc = new LevelCache(m_cache, l);
                        // m_levelCaches is a Dictionary, so two rows with the same level unique
                        // name make Add throw.
                        m_levelCaches.Add(l.UniqueName, lc);
                    }
                }
            }

            public Levels Levels
            {
                get
                {
                    if(m_levels == null)
                        PopulateLevels();
                    return m_levels;
                }
            }
        #endregion

        #region Sets
            public NamedSets NamedSets
            {
                get
                {
                    if(m_sets == null)
                        PopulateSets();
                    return m_sets;
                }
            }

            private void PopulateSets()
            {
                NamedSets result = new NamedSets();
                // The empty result is stored before any early return, so the Palo, Text and
                // null-rowset cases stay empty and are not queried again.
                m_sets = result;

                if(m_hierarchy.Dimension.Cube.Database.Descriptor.Provider == ProviderType.Palo || m_hierarchy.Dimension.Cube.Database.Descriptor.Provider == ProviderType.Text)
                    return;

                ISchemaRows rows = m_cache.GetMetadataSets(m_hierarchy.Dimension.Cube.UniqueName);
                if(rows == null)
                    return;

                string cubeName = m_hierarchy.Dimension.Cube.UniqueName;

                foreach(ISchemaRow row in rows)
                {
                    if(row[0] == cubeName)
                    {
                        var target = row[3];  //is a dimension if empty
                        if(!string.IsNullOrEmpty(target))
                        {
                            if(!target.StartsWith("[")) //hierarchy unique names for Global Calculated Fields are missing the [ ] now and then.
                                target = "[" + target + "]";

                            // Compares the target without regard to case in the invariant culture;
                            // a target of "Product" becomes "[Product]" and matches a hierarchy
                            // named "[product]".
                            if(String.Compare(target, m_hierarchy.UniqueName, StringComparison.InvariantCultureIgnoreCase) == 0)
                            {
                                string name = row[1];
                                // The unique name is the name from column 1 in square brackets;
                                // "Top10" becomes "[Top10]".
                                var ns = new NamedSet(name, "[" + name + "]", m_hierarchy);
                                result.Add(ns.UniqueName, ns);
                            }
                        }
                    }
                }
            }
        #endregion

        #region LevelCache
            public LevelCache GetLevelCache(string level)
            {
                LevelCache result = null;
                // Returns null both for an unknown level and when Levels has not been read yet,
                // since only PopulateLevels fills the dictionary.
                if(m_levelCaches.TryGetValue(level, out result))
                    return result;
                return null;
            }
        #endregion

        #region LevelPropeties
            public IMemberProperties GetLevelProperties(string level)
            {
                var lc = GetLevelCache(level);
                if(lc != null)
                    return lc.Properties;
                return null;
            }
        #endregion

        #region Properties
            private void PopulateProperties()
            {
                HierarchyProperties result = new HierarchyProperties();

                string[] defaultNames = { "ID", "KEY", "NAME" };
                // The default string comparer is ordinal, so "Name" would not match "NAME".
                HashSet<string> defaultNamesHashSet = new HashSet<string>();

                foreach(string s in defaultNames)
                    defaultNamesHashSet.Add(s);

                // Reading through the property, not the field, fills the level caches that
                // GetLevelProperties relies on.
                Levels levels = Levels;
                if(levels == null)
                {
                    m_properties = result;
                    return;
                }

                foreach(Level level in levels.Values)
                {
                    if(level == null)
                        continue;

                    IMemberProperties memberProperties = GetLevelProperties(level.UniqueName);
                    if(memberProperties == null)
                        continue;

                    foreach(IMemberProperty mp in memberProperties)
                    {
                        bool addToShortList = false;
                        if(mp != null)
                        {
                            // A property is kept if it is user-defined or its unique name is one
                            // of ID, KEY or NAME; all others are skipped.
                            if(mp.PropertyType == MemberPropertyType.UserDefined)
                                addToShortList = true;
                            else if(defaultNamesHashSet.Contains(mp.UniqueName))
                                addToShortList = true;
                        }

                        if(addToShortList)
                        {
                            // A property found on several levels becomes one entry whose level
                            // list grows: a user-defined "Color" on levels A and B gives one entry
                            // with levels A and B.
                            if(result.ContainsKey(mp.UniqueName))
                            {
                                Levels list = result[mp.UniqueName].Levels as Levels;
                                list.Add(level.UniqueName, level);                                
                            }
                            else
                            {
                                Levels list = new Levels();
                                list.Add(level.UniqueName, level);
                                result.Add(mp.UniqueName, new HierarchyProperty(list, mp));
                            }
                        }
                    }
                }

                // Assigned only at the end, so if anything above throws the field stays null and
                // the next read of Properties tries again.
                m_properties = result;
            }

            public IHierarchyProperties Properties
            {
                get
                {
                    if(m_properties == null)
                        PopulateProperties();
                    return m_properties;
                }
            }
        #endregion
    }
}
