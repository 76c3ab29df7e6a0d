namespace EltaNor.Common.Quartz.Collection
{
    // Represents a set whose elements are kept in order
    public interface ISortedSet : ISet
    {
        /// <summary>
        /// Returns the elements at or after limit, in order.
        /// </summary>
        ISortedSet TailSet(object limit);
    }
}
