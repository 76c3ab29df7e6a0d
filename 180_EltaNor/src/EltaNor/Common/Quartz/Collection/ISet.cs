using System.Collections;

namespace EltaNor.Common.Quartz.Collection
{
    // Represents a list that holds each element only once
    public interface ISet : IList
    {
        /// <summary>
        /// Returns false when the element is already present.
        /// </summary>
        bool Add(object obj);
        bool AddAll(ICollection c);
        object First();
    }
}
