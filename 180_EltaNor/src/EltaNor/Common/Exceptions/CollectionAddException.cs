/*
 * Signals a failure to add an object to a collection, passing the root, the inner exception and
 * the object type to the base together with the adding-object message.
 */
using System;
using EltaNor.Common.Resources;

namespace EltaNor.Common.Exceptions
{
    public class CollectionAddException : ReportingException
    {
        #region Constructors

        public CollectionAddException(IObjectModelRoot root, Exception inner, String objectType)
            : base(root, inner, Strings.Exception_AddingObject, objectType)
        {

        }
        #endregion
    }
}
