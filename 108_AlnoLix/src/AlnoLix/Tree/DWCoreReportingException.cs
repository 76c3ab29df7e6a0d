using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// An exception indicating a database error came from reporting a problem in the SAP catalog.
	/// </summary>
	[Serializable()]
	public class DWCoreReportingException : DWCoreException
	{ 
		/// <summary>
		/// Constructs a DWCoreReportingException instance
		/// </summary>
		/// <param name="errorNumber">The integer number that represents the error</param>
		/// <param name="dbex">The database exception that caused the error</param>
		protected DWCoreReportingException(int errorNumber, DWCoreDatabaseException dbex) :
			base(errorNumber, dbex, dbex.Message)
		{ }	
	}

	/// <summary>
	/// An exception indicating a record has not been found in the SAP catalog.
	/// </summary>
	public sealed class DWCoreWrongCatalogReferenceException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreWrongCatalogReferenceException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreWrongCatalogReferenceException(DWCoreDatabaseException dbex) :
			base(1421, dbex)
		{ }
	}	
	
	/// <summary>
	/// An exception indicating that the Member object type is not allowed by the HN catalog.
	/// </summary>
	public sealed class DWCoreObjectTypeNotAllowedInCatalogException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreObjectTypeNotAllowedInCatalogException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreObjectTypeNotAllowedInCatalogException(DWCoreDatabaseException dbex) :
			base(1422, dbex)
		{ }
	}

	/// <summary>
	/// An exception indicating that the Member has an object type to the HN catalog.
	/// </summary>
	public sealed class DWCoreObjectTypeNotUniqueException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreObjectTypeNotUniqueException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreObjectTypeNotUniqueException(DWCoreDatabaseException dbex) :
			base(1423, dbex)
		{ }
	}	

	/// <summary>
	/// An exception indicating that the Member child object type is not allowed by the HN catalog.
	/// </summary>
	public sealed class DWCoreChildObjectTypeNotCompatibleException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreChildObjectTypeNotCompatibleException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreChildObjectTypeNotCompatibleException(DWCoreDatabaseException dbex) :
			base(1424, dbex)
		{ }
	}

	/// <summary>
	/// An exception indicating that an association is not found in the SAP catalog.
	/// </summary>
	public sealed class DWCoreReferenceRequiredException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreReferenceRequiredException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreReferenceRequiredException(DWCoreDatabaseException dbex) :
			base(1425, dbex)
		{ }
	}	
	
	/// <summary>
	/// An exception indicating that an association is not found in the SAP catalog.
	/// </summary>
	public sealed class DWCoreReferenceNotAllowedException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreReferenceNotAllowedException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreReferenceNotAllowedException(DWCoreDatabaseException dbex) :
			base(1426, dbex)
		{ }
	}

	/// <summary>
	/// An exception indicating that the referenced object has the wrong type to the HN catalog.
	/// </summary>
	public sealed class DWCoreReferencedObjectWrongTypeException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreReferencedObjectWrongTypeException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreReferencedObjectWrongTypeException(DWCoreDatabaseException dbex) :
			base(1427, dbex)
		{ }
	}

	/// <summary>
	/// An exception indicating that a field required for an OBject Type is not present in the HN catalog.
	/// </summary>
	public sealed class DWCoreFieldRequiredForObjectTypeException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreFieldRequiredForObjectTypeException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreFieldRequiredForObjectTypeException(DWCoreDatabaseException dbex) :
			base(1428, dbex)
		{ }
	}

	/// <summary>
	/// An exception indicating that a field not allowed for an OBject Type is present in the HN catalog.
	/// </summary>
	public sealed class DWCoreFieldNotAllowedForObjectTypeException : DWCoreReportingException
	{
		/// <summary>
		/// Constructs a DWCoreFieldNotAllowedForObjectTypeException instance
		/// </summary>
		/// <param name="dbex">The database exception that caused the error</param>
		public DWCoreFieldNotAllowedForObjectTypeException(DWCoreDatabaseException dbex) :
			base(1429, dbex)
		{ }
	}
}
