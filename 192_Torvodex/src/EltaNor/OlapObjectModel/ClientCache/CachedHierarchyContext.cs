/*
 * Adds cube and hierarchy names to the dimension cache context, for cache entries keyed one level
 * deeper.
 */
namespace EltaNor.OlapObjectModel.ClientCache
{
    public class CachedHierarchyContext : CachedDimensionContext
    {
        #region Properties
        public string Cube { get; set; }
        public string Hierarchy { get; set; }
        #endregion
    }
}
