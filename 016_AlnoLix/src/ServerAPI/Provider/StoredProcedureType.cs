using AlnoLix.Tools.Configuration;
namespace AlnoLix.ServerAPI.Provider
{
	/// <summary>
	/// Defines the type of a stored procedure to use to ensure referential integrity throughout the database.
	/// </summary>
	public enum StoredProcedureType
	{	
		/// <summary>
		/// Enum order defines the numeric values, so add new members only at the end.
		/// </summary>
		Unknown, // No referential-integrity
		Checkin,
		CheckinAll,
		Checkout,
		CheckoutAll,
		UndoCheckout,
		UndoCheckoutAll,
		Delete,
		DeleteAll,
		UnDelete,
		UnDeleteAll,
		SelectBlanco,
		SelectID,
		SelectExtended,
		SelectWhere,
		SelectHistoryIDs,
		SelectHistory,
		SelectExtendedHistory,
		UpdateProperty,
		// the SQL Server connector's object procedures (149)
		GetObjectByID,
		GetObjectAndChildsByID,
		GetObjectHierarchyUpByID,
		GetObjectHistoryByID,
		GetObjectVersion,
		GetObjectsByQueryDef,
		GetIDPath,
		GetNamePath,
		CheckinObject,
		CheckoutObject,
		CopyObject,
		CopyObjectsByQueryDef,
		DeleteObjectSilent,
		DeleteObjectsByQueryDef,
		DeleteObjectsByQueryDefSilent,
		DestroyObject,
		DestroyObjectsByQueryDef,
		DestroyUndoDeletedObject,
		DestroyUndoDeletedObjectsByQueryDef,
		UpdateObjectStampStatus,
		// the Oracle connector's procedures (145)
		GetObject,
		GetObjectWithHistory,
		GetObjectWithRollback,
		GetObjectForDetailQuery,
		GetObjectForPropDetailQuery,
		DeleteHard,
		DeleteSoft,
		DeleteSearch,
		DeleteSearchEx,
		DeleteSearchParent,
		UndeleteSearchParent,
		DestroySearch,
		DeleteExtended,
		DeleteExtendedParent,
		UndeleteExtendedParent,
		DestroyExtended,
		SetProperty
	}
}
