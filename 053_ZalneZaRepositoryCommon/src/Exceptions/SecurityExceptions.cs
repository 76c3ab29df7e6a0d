using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Common.Exceptions
{
    /// <summary>
    /// Collection class that represents a collection of security exceptions.
    /// </summary>
    public class SecurityExceptions : System.Collections.CollectionBase
    {
        #region Public methods

        /// <summary>
        /// Adds security exception to the list.
        /// </summary>
        /// <param name="exception">Security exception to add.</param>
        public virtual void Add(SecurityException exception)
        {
            // Typed Add and the indexer keep the list to SecurityException instances when it is
            // used through these members.
            this.List.Add(exception);
        }


        #endregion


        #region Properties

        /// <summary>
        /// Get particular item by index.
        /// </summary>
        /// <param name="index">Index of the item.</param>
        /// <returns><see cref="SecurityException"/></returns>
        public virtual SecurityException this[int index]
        {
            get
            {
                // The cast throws InvalidCastException if something other than a SecurityException
                // was put in through the untyped IList.
                return (SecurityException)this.List[index];
            }
        }

        #endregion
    }
}
