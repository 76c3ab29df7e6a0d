/*
 * Base exception for data-source management failures; its constructors are protected, so only
 * subclasses raise it, defaulting to error number 2600.
 */
using System;

namespace AlnoLix.Tools
{
    [Serializable()]
    public class DWCoreManageDataSourceException : DWCoreException
    {
        protected DWCoreManageDataSourceException(string message) : base(2600, message) { }
        protected DWCoreManageDataSourceException(int errorNumber, string message) : base(errorNumber, message) { }
    }
}
