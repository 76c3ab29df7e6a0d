/*
 * Raises ERR_PROPERTYISEMPTY and passes the property's name as the only argument of the resource
 * message.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCorePropertyIsEmptyException : DWCoreException
    {
        public DWCorePropertyIsEmptyException(string property) :
            base((int)(Errors.ERR_PROPERTYISEMPTY), Strings_Exceptions.Exp_PropertyLengthIsEmpty, property)
        {
        }
    }
}
