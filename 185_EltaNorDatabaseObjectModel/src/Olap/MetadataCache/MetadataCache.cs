/*
 * Caches the OLAP schema rowsets of one catalog (cubes, dimensions, hierarchies, levels,
 * properties) and the Cube objects and per-cube caches built from them. Every public lookup first
 * calls ValidateCubes. That re-reads the cubes rowset when the cached copy is more than 200
 * seconds old, and rebuilds the cubes only when their count or highest input time has changed. A
 * rebuild also drops the other rowsets so they are fetched again on next use. Lookups walk the
 * cube, dimension, hierarchy and level caches, and return a new empty collection, or
 * DateTime.MinValue, as soon as a step is missing.
 */
using System;
using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.DatabaseObjectModel.Olap.MetadataCache
{
    internal class MetadataCache: IMetadataCache
    {
        ISchemaRows m_cubesRows;
        ISchemaRows m_dimensionsRows;
        ISchemaRows m_hierarchiesRows;
        ISchemaRows m_levelsRows;
        ISchemaRows m_propertiesRows;

        OlapDatabase m_database;

        Dictionary<string, CubeCache> m_cubeCaches;
        Cubes m_cubes;
        
        /// <summary>
        /// Highest value of cube column 5 found in the latest cubes rowset read.
        /// </summary>
        DateTime m_currentHighestCubeTimestamp;

        /// <summary>
        /// Time of the last successful cubes read; MinValue makes the next call read again.
        /// </summary>
        DateTime m_lastTimeReadCubes;
        /// <summary>
        /// Highest input time at the last rebuild; when it differs from
        /// m_currentHighestCubeTimestamp, ValidateCubes rebuilds.
        /// </summary>
        DateTime m_lastHighestCubeTimestamp;

        #region Internal data
        internal OlapDatabase Database { get { return m_database; } }
        #endregion

        #region Constructor
        public MetadataCache(OlapDatabase _database)
        {
            m_database = _database;
            m_cubeCaches = new Dictionary<string, CubeCache>();
            m_cubes = null;
            
            ClearCaches();
        }
        #endregion

        #region Cache
        public void ValidateCaches() { ValidateCubes(); }

        /// <summary>
        /// Keeps m_cubes and m_cubeCaches, but resetting the last timestamp to MinValue makes the
        /// next ValidateCubes rebuild whenever any cube row has a later input time.
        /// </summary>
        public void ClearCaches()
        {
            m_lastHighestCubeTimestamp = DateTime.MinValue;
            m_lastTimeReadCubes = DateTime.MinValue;

            ClearSubCaches();

            m_cubesRows = null;
        }

        private ISchemaRows GetMetadataCubes()
        {
            if(m_cubesRows != null)
            {
                // 2,000,000,000 ticks of 100 ns are 200 seconds: a read at 10:00:00 is reused
                // until 10:03:20, and a call after that queries again.
                if(m_lastTimeReadCubes.Ticks + 2000000000 >= DateTime.Now.Ticks) //200 sec
                    return m_cubesRows;
            }

            Restriction database_r = new Restriction(RestrictionColumnName.CATALOG_NAME, m_database.CatalogName);
            Restriction[] r = new[] { database_r };

            ISchemaRows rows;
            // On failure null is returned while the old rowset and read time are kept, so
            // ValidateCubes changes nothing and the next call queries again.
            if(m_database.Connection.GetSchemaMetaData(OlapSchemaType.Cubes, MetadataConsts.cubes_columns, r, out rows))
            {
                m_cubesRows = rows;
                m_lastTimeReadCubes = DateTime.Now;
                // Reset before the scan so the maximum reflects only this read.
                m_currentHighestCubeTimestamp = DateTime.MinValue;

                if(rows == null)
                    return null;
                foreach(ISchemaRow row in rows)
                {
                    DateTime currInputTime = row.Time(5);    //input time column number
                    if(currInputTime > m_currentHighestCubeTimestamp)
                        m_currentHighestCubeTimestamp = currInputTime;

                    string uniqueName = row[0]; //cube name column number
                    CubeCache cc;
                    if(m_cubeCaches.TryGetValue(uniqueName, out cc))
                    {
                        // Data-update times of existing cubes are refreshed on every read, even
                        // when ValidateCubes does not rebuild.
                        cc.LastDataUpdate = row.Time(6); //last data update column number
                    }
                }
                return m_cubesRows;
            }

            return null;
        }

        /// <summary>
        /// Kept until ClearSubCaches runs; a failed read is not stored, so the next call queries
        /// again.
        /// </summary>
        public ISchemaRows GetMetadataDimensions()
        {
            if(m_dimensionsRows != null)
                return m_dimensionsRows;

            Restriction database_r = new Restriction(RestrictionColumnName.CATALOG_NAME, m_database.CatalogName);
            Restriction[] r = new[] { database_r };

            ISchemaRows rows;
            if(m_database.Connection.GetSchemaMetaData(OlapSchemaType.Dimensions, MetadataConsts.dimensions_columns, r, out rows))
            {
                m_dimensionsRows = rows;
                return m_dimensionsRows;
            }
            return null;
        }

        public ISchemaRows GetMetadataHierarchies()
        {
            if(m_hierarchiesRows != null)
                return m_hierarchiesRows;

            Restriction database_r = new Restriction(RestrictionColumnName.CATALOG_NAME, m_database.CatalogName);
            Restriction[] r = new[] { database_r };

            ISchemaRows rows;
            if(m_database.Connection.GetSchemaMetaData(OlapSchemaType.Hierachies, MetadataConsts.hierarchies_columns, r, out rows))
            {
                m_hierarchiesRows = rows;
                return m_hierarchiesRows;
            }
            return null;
        }

        public ISchemaRows GetMetadataLevels()
        {
            if(m_levelsRows != null)
                return m_levelsRows;

            Restriction database_r = new Restriction(RestrictionColumnName.CATALOG_NAME, m_database.CatalogName);
            Restriction[] r = new[] { database_r };

            ISchemaRows rows;
            if(m_database.Connection.GetSchemaMetaData(OlapSchemaType.Levels, MetadataConsts.levels_columns, r, out rows))
            {
                m_levelsRows = rows;
                return m_levelsRows;
            }
            return null;
        }

        public ISchemaRows GetMetadataProperties()
        {
            if(m_propertiesRows != null)
                return m_propertiesRows;

            Restriction database_r = new Restriction(RestrictionColumnName.CATALOG_NAME, m_database.CatalogName);
            Restriction[] r = new[] { database_r };

            ISchemaRows rows;
            if(m_database.Connection.GetSchemaMetaData(OlapSchemaType.Properties, MetadataConsts.properties_columns, r, out rows))
            {
                m_propertiesRows = rows;
                return m_propertiesRows;
            }
            return null;
        }
        
        /// <summary>
        /// The cubes rowset is not touched here, so its 200-second reuse still applies.
        /// </summary>
        private void ClearSubCaches()
        {
            m_dimensionsRows = null;
            m_hierarchiesRows = null;
            m_levelsRows = null;
            m_propertiesRows = null;
        }

        private void ValidateCubes()
        {
            ISchemaRows rows = GetMetadataCubes();
            if(rows == null)
                return;

            bool renew = false;

            // Rebuilds on first use (no cubes yet) or when a cube was added or removed.
            if(rows.Count != m_cubeCaches.Count || m_cubes == null)
                renew = true;

            if(m_lastHighestCubeTimestamp != m_currentHighestCubeTimestamp)
                renew = true;

            if(renew == false)
                return;

            // Old CubeCache objects are replaced, not updated, so anything still holding them
            // keeps the previous metadata.
            ClearSubCaches();

            m_cubeCaches = new Dictionary<string, CubeCache>();
            m_cubes = new Cubes();

            CubeWritableState writeble = CubeWritableState.Unknown;
            CubeType type = CubeType.Unknown;

            foreach(ISchemaRow row in rows)
            {
                string strType = row[2]; //cube type column

                // Column 2 is matched without regard to case; any text not listed maps to Unknown.
                if(String.Compare("VIRTUAL CUBE", strType, true) == 0)
                    type = CubeType.Virtual;
                else if(String.Compare("TAC", strType, true) == 0)
                    type = CubeType.AleaCubeAccess;
                else if(String.Compare("DAC", strType, true) == 0)
                    type = CubeType.AleaDimensionAccess;
                else if (String.Compare("MDAC", strType, true) == 0)
                    type = CubeType.AleaMultiDimensionAccess;
                else if(String.Compare("SYSTEM", strType, true) == 0)
                    type = CubeType.AleaSystem;
                else if(String.Compare("USER", strType, true) == 0)
                    type = CubeType.Data;
                else
                    type = CubeType.Unknown;

                if(row[9] != null) //is write enabled column
                {
                    if(row.Bool(9))
                        writeble = CubeWritableState.Enable;
                    else
                        writeble = CubeWritableState.Disable;
                }
                else
                    writeble = CubeWritableState.Unknown;

                // Column 1 is the caption and falls back to the unique name in column 0 when null.
                Cube cube = new Cube(this, m_database, row[0], row[1] != null ? row[1] : row[0], row[3], type,
                            row.Time(4), row[8], row.Guid(7), writeble);
                m_cubes.Add(cube.UniqueName, cube);

                // m_cubeCaches is a Dictionary, so a repeated cube name in the rowset makes Add
                // throw and stops the rebuild.
                m_cubeCaches.Add(cube.UniqueName, new CubeCache(this, cube, row.Time(5), row.Time(6)));
            }

            // Recorded only after a full rebuild, so an exception above leaves the timestamps
            // unequal and the next call tries again.
            m_lastHighestCubeTimestamp = m_currentHighestCubeTimestamp;

            m_database.Root.ApplicationLog.Info(LogId.MetaDataAccessGeneralInfo, "IOlapDatabase.Cubes : {0} cubes obtained", m_cubes.Count);
        }

        public ICubes GetCubes()
        {
            ValidateCubes();
            return m_cubes;
        }

        public IDimensions GetDimensions(string cube)
        {
            ValidateCubes();

            CubeCache cc = GetCubeCache(cube);
            // An unknown cube gives a new empty collection instead of null, so callers can
            // enumerate the result without a check.
            if(cc == null)
                return new Dimensions();
            return cc.Dimensions;
        }

        public IDimensions GetMeasures(string cube)
        {
            ValidateCubes();

            CubeCache cc = GetCubeCache(cube);
            if(cc == null)
                return new Dimensions();
            return cc.Measures;
        }

        public IHierarchies GetHierarchies(string cube, string dimension)
        {
            ValidateCubes();

            var cc = GetCubeCache(cube);
            if(cc == null)
                return new Hierarchies();

            var dc = cc.GetDimensionCache(dimension);
            if(dc == null)
                return new Hierarchies();

            return dc.Hierarchies;
        }

        public ILevels GetLevels(string cube, string dimension, string hierarchy)
        {
            ValidateCubes();

            var cc = GetCubeCache(cube);
            if(cc == null)
                return new Levels();

            var dc = cc.GetDimensionCache(dimension);
            if(dc == null)
                return new Levels();

            var hc = dc.GetHierarchyCache(hierarchy);
            if(hc == null)
                return new Levels();

            return hc.Levels;
        }

        public IHierarchyProperties GetHierarchyProperties(string cube, string dimension, string hierarchy)
        {
            ValidateCubes();

            var cc = GetCubeCache(cube);
            if(cc == null)
                return new HierarchyProperties();

            var dc = cc.GetDimensionCache(dimension);
            if(dc == null)
                return new HierarchyProperties();

            var hc = dc.GetHierarchyCache(hierarchy);
            if(hc == null)
                return new HierarchyProperties();

            return hc.Properties;
        }

        public IMemberProperties GetLevelProperties(string cube, string dimension, string hierarchy, string level)
        {
            ValidateCubes();

            var cc = GetCubeCache(cube);
            if(cc == null)
                return new MemberProperties();

            var dc = cc.GetDimensionCache(dimension);
            if(dc == null)
                return new MemberProperties();

            var hc = dc.GetHierarchyCache(hierarchy);
            if(hc == null)
                return new MemberProperties();

            var lc = hc.GetLevelCache(level);
            if(lc == null)
                return new MemberProperties();

            return lc.Properties;
        }

        public INamedSets GetNamedSets(string cube, string dimension)
        {
            ValidateCubes();

            var cc = GetCubeCache(cube);
            if(cc == null)
                return new NamedSets();

            var dc = cc.GetDimensionCache(dimension);
            if(dc == null)
                return new NamedSets();

            return dc.NamedSets;
        }

        public INamedSets GetNamedSets(string cube, string dimension, string hierarchy)
        {
            ValidateCubes();

            var cc = GetCubeCache(cube);
            if(cc == null)
                return new NamedSets();

            var dc = cc.GetDimensionCache(dimension);
            if(dc == null)
                return new NamedSets();

            var hc = dc.GetHierarchyCache(hierarchy);
            if(hc == null)
                return new NamedSets();

            return hc.NamedSets;
        }

        /// <summary>
        /// Does not call ValidateCubes; it returns null for a cube missing from the current caches.
        /// </summary>
        internal ISchemaRows GetMetadataSets(string cube)
        {
            CubeCache cc = GetCubeCache(cube);
            if(cc == null)
                return null;
            return cc.GetMetadataSets();
        }

        public DateTime GetSchemaUpdate(string cube)
        {
            ValidateCubes();

            CubeCache cc = GetCubeCache(cube);
            // Unknown cubes report DateTime.MinValue, which is earlier than any real update time.
            if(cc == null)
                return DateTime.MinValue;
            return cc.LastSchemaUpdate;
        }

        public DateTime GetDataUpdate(string cube)
        {
            ValidateCubes();

            CubeCache cc = GetCubeCache(cube);
            if(cc == null)
                return DateTime.MinValue;
            return cc.LastDataUpdate;
        }

        private CubeCache GetCubeCache(string cube)
        {
            CubeCache tmp;
            // The key must match exactly; the default string comparer is ordinal and
            // case-sensitive.
            return m_cubeCaches.TryGetValue(cube, out tmp) ? tmp : null;
        }
        #endregion
    }
}
