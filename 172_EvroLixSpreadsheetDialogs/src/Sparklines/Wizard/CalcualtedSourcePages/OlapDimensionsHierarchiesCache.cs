/*
 * Caches OLAP dimensions and hierarchies fetched from Cube, keyed by lower-cased unique name so
 * lookups ignore case. Dimension lookups try Cube.Dimensions and then Cube.Measures. Hierarchy
 * lookups either go through a named dimension or scan every hierarchy of the cube, and names a
 * scan cannot resolve go into a negative cache so they are not scanned again. Setting Cube does
 * not empty any cache, so entries from an earlier cube and earlier failures stay until ClearCaches
 * runs.
 */
using System.Collections.Generic;
using QuateTo.Tools;
using Torvodex.Olap.ObjectModel;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Wizard.CalcualtedSourcePages
{
    internal class OlapDimensionsHierarchiesCache
    {
        private readonly IDictionary<string, IDimension> _dimensionsCache
                = new Dictionary<string, IDimension>();
        private readonly IDictionary<string, IHierarchy> _hierarchiesCache
                = new Dictionary<string, IHierarchy>();
        /// <summary>
        /// Holds names whose scan in GetHierarchy(string) found nothing; only key presence is read,
        /// never the bool value.
        /// </summary>
        private readonly IDictionary<string, bool> _nonExistingHierarchiesCache
                = new Dictionary<string, bool>();

        private ICube _cube;
        internal ICube Cube
        {
            get { return _cube; }
            set { _cube = value; }
        }
        
        /// <summary>
        /// Returns the cached entry if there is one, otherwise looks the name up in Dimensions and
        /// then Measures and caches a hit. A miss or a null Cube returns null without being
        /// remembered, so the name is retried next time. A null name throws at ToLower.
        /// </summary>
        internal IDimension GetDimension(string uniqeName)
        {
            var dimensionCacheKey = uniqeName.ToLower();
            if (_dimensionsCache.ContainsKey(dimensionCacheKey))
                return _dimensionsCache[dimensionCacheKey];

            if (_cube == null)
                return null;

            IDimension dimension = _cube.Dimensions[uniqeName];
            if (dimension != null)
            {
                _dimensionsCache.Add(dimensionCacheKey, dimension);
                return dimension;
            }

            IDimension measure = _cube.Measures[uniqeName];
            if (measure != null)
            {
                _dimensionsCache.Add(dimensionCacheKey, measure);
                return measure;
            }
            
            return null;
        }

        internal void AddDimension(string uniqeName)
        {
            var dimensionCacheKey = uniqeName.ToLower();
            if (_dimensionsCache.ContainsKey(dimensionCacheKey))
                return;
            
            // Same lookup as GetDimension but without returning the result; a name that is not
            // found adds nothing.
            AddDimension(GetIDimension(uniqeName));
        }

        internal void AddDimension(IDimension dimension)
        {
            if (dimension == null)
                return;

            var dimensionCacheKey = dimension.UniqueName.ToLower();
            if (!_dimensionsCache.ContainsKey(dimensionCacheKey))
                _dimensionsCache.Add(dimensionCacheKey, dimension);
        }
        
        /// <summary>
        /// Keys the new entry by the requested hierarchy name. Unlike the single-name overload, it
        /// neither reads nor fills the negative cache.
        /// </summary>
        internal IHierarchy GetHierarchy(string dimensionUniqename, string hierarchyUniqeName)
        {
            IHierarchy hierarchy = GetHierarchyFromCache(hierarchyUniqeName);
            if (hierarchy != null)
                return hierarchy;

            IDimension dimension = GetDimension(dimensionUniqename);
            if (dimension == null)
                return null;

            hierarchy = dimension.Hierarchies[hierarchyUniqeName];

            if (hierarchy != null)
            {
                var hierarchyCacheKey = hierarchyUniqeName.ToLower();
                _hierarchiesCache.Add(hierarchyCacheKey, hierarchy);
                return hierarchy;
            }

            return null;
        }

        internal IHierarchy GetHierarchy(string uniqeName)
        {
            IHierarchy hierarchy = GetHierarchyFromCache(uniqeName);
            if (hierarchy != null)
                return hierarchy;

            // A name that failed before returns null here without scanning the cube again.
            if (HierarchyWasntFound(uniqeName))
                return null;

            // With no cube the name is recorded as missing, so it stays unresolved after a cube is
            // assigned until ClearCaches runs.
            if (_cube == null)
            {
                AddIntoNonexistingHierarchies(uniqeName);
                return null;
            }

            // Scans every hierarchy of every dimension, then of every measure, comparing unique
            // names without regard to case. The first match is cached under its own unique name.
            hierarchy = TryToFindHierarchy(uniqeName, _cube.Dimensions);
            if (hierarchy != null)
            {
                AddHierarchy(hierarchy);
                return hierarchy;
            }

            hierarchy = TryToFindHierarchy(uniqeName, _cube.Measures);
            if (hierarchy != null)
            {
                AddHierarchy(hierarchy);
                return hierarchy;
            }

            AddIntoNonexistingHierarchies(uniqeName);
            return null;
        }

        private void AddIntoNonexistingHierarchies(string uniqeName)
        {
            string hierarchyCacheKey = uniqeName.ToLower();
            if (!_nonExistingHierarchiesCache.ContainsKey(hierarchyCacheKey))
                _nonExistingHierarchiesCache.Add(hierarchyCacheKey, true);
        }

        private bool HierarchyWasntFound(string uniqeName)
        {
            string hierarchyCacheKey = uniqeName.ToLower();
            return _nonExistingHierarchiesCache.ContainsKey(hierarchyCacheKey);
        }

        private IHierarchy TryToFindHierarchy(string uniqeName, IDimensions dimensions)
        {
            foreach (IDimension dim in dimensions)
                foreach (IHierarchy hier in dim.Hierarchies)
                    if (string.Compare(hier.UniqueName, uniqeName, true) == 0)
                        return hier;

            return null;
        }

        private IHierarchy GetHierarchyFromCache(string uniqeName)
        {
            string hierarchyCacheKey = uniqeName.ToLower();
            if (_hierarchiesCache.ContainsKey(hierarchyCacheKey))
                return _hierarchiesCache[hierarchyCacheKey];

            return null;
        }

        internal void AddHierarchy(IHierarchy hierarchy)
        {
            if (hierarchy == null)
                return;

            // Keyed by the hierarchy's own unique name, so an existing entry under the same name
            // in any letter case is kept.
            if (!_hierarchiesCache.ContainsKey(hierarchy.UniqueName.ToLower()))
                _hierarchiesCache.Add(hierarchy.UniqueName.ToLower(), hierarchy);
        }

        /// <summary>
        /// Resolves the dimension through GetDimension, so the dimension gets cached as well; a
        /// missing dimension or hierarchy adds nothing.
        /// </summary>
        internal void AddHierarchy(string dimensionUniqename, string hierarchyUniqename)
        {
            IDimension dimension = GetDimension(dimensionUniqename);
            if (dimension == null)
                return;

            IHierarchy hierarchy = dimension.Hierarchies[hierarchyUniqename];
            AddHierarchy(hierarchy);
        }

        internal void ClearCaches()
        {
            _dimensionsCache.Clear();
            _hierarchiesCache.Clear();
            _nonExistingHierarchiesCache.Clear();
        }

        private IDimension GetIDimension(string uniqeName)
        {
            if (_cube == null)
                return null;
        
            IDimension dimension = _cube.Dimensions[uniqeName];
        
            if( dimension == null)
                dimension = _cube.Measures[uniqeName];
        
            return dimension;
        }
    }
}
