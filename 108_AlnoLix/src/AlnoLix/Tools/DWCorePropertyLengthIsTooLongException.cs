/*
 * Raises ERR_PROPERTYISTOOLONG and passes the property name and then its maximum length as the
 * message arguments.
 */
using System;
using AlnoLix.Resource;

namespace AlnoLix.Tools
{
    [Serializable]
    public class DWCorePropertyLengthIsTooLongException : DWCoreException
    {
        public DWCorePropertyLengthIsTooLongException(string property, int maxLength) :
            base((int)(Errors.ERR_PROPERTYISTOOLONG), Strings_Exceptions.Exp_PropertyLengthIsTooLong, property, maxLength)
        {
        }
    }
}
