/*
 * Wraps database errors raised by reporting operations into typed exceptions, with one sealed
 * class per error number. Each subclass constructor takes only the DWCoreDatabaseException and
 * passes a fixed number from 1421 to 1429 to the protected base constructor. That constructor
 * forwards the number, the database exception and its message to DWCoreException. Callers
 * therefore pick the error by choosing the exception type rather than by passing a number.
 */
using System;

using AlnoLix.Tools;
using AlnoLix.Resource;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Reporting exception.
    /// </summary>
    [System.Serializable]
    public class DWCoreReportingException : DWCoreException
    {
        /// <summary>
        /// Protected, so it is reached only through subclasses. The message is read from dbex, so a
        /// null dbex throws NullReferenceException while the base arguments are evaluated.
        /// </summary>
        protected DWCoreReportingException(int errorNumber, DWCoreDatabaseException dbex) :
            base(errorNumber, dbex, dbex.Message)
        { }
    }

    /// <summary>
    /// The nine sealed subclasses use distinct numbers 1421 to 1429 in declaration order, so each
    /// type maps to exactly one number.
    /// </summary>
    public sealed class DWCoreWrongCatalogReferenceException : DWCoreReportingException
    {
        public DWCoreWrongCatalogReferenceException(DWCoreDatabaseException dbex) :
            base(1421, dbex)
        { }
    }

    public sealed class DWCoreObjectTypeNotAllowedInCatalogException : DWCoreReportingException
    {
        public DWCoreObjectTypeNotAllowedInCatalogException(DWCoreDatabaseException dbex) :
            base(1422, dbex)
        { }
    }

    public sealed class DWCoreObjectTypeNotUniqueException : DWCoreReportingException
    {
        public DWCoreObjectTypeNotUniqueException(DWCoreDatabaseException dbex) :
            base(1423, dbex)
        { }
    }

    public sealed class DWCoreChildObjectTypeNotCompatibleException : DWCoreReportingException
    {
        public DWCoreChildObjectTypeNotCompatibleException(DWCoreDatabaseException dbex) :
            base(1424, dbex)
        { }
    }

    public sealed class DWCoreReferenceRequiredException : DWCoreReportingException
    {
        public DWCoreReferenceRequiredException(DWCoreDatabaseException dbex) :
            base(1425, dbex)
        { }
    }

    public sealed class DWCoreReferenceNotAllowedException : DWCoreReportingException
    {
        public DWCoreReferenceNotAllowedException(DWCoreDatabaseException dbex) :
            base(1426, dbex)
        { }
    }

    public sealed class DWCoreReferencedObjectWrongTypeException : DWCoreReportingException
    {
        public DWCoreReferencedObjectWrongTypeException(DWCoreDatabaseException dbex) :
            base(1427, dbex)
        { }
    }

    public sealed class DWCoreFieldRequiredForObjectTypeException : DWCoreReportingException
    {
        public DWCoreFieldRequiredForObjectTypeException(DWCoreDatabaseException dbex) :
            base(1428, dbex)
        { }
    }

    public sealed class DWCoreFieldNotAllowedForObjectTypeException : DWCoreReportingException
    {
        public DWCoreFieldNotAllowedForObjectTypeException(DWCoreDatabaseException dbex) :
            base(1429, dbex)
        { }
    }


}
