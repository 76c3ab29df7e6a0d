/*
 * Internal exception carrying only a message, thrown when an enumerated list's item count changes.
 */
namespace EltaNor.DatabaseInterfaces
{
    #region Using Statements

    using System;

    #endregion

    internal class CollectionChangedException: Exception
    {
        #region Constructor

        public CollectionChangedException(string message):
            base(message)
        {}

        #endregion
    }
}
