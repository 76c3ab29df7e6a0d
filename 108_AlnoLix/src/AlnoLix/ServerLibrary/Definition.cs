namespace AlnoLix.ServerLibrary
{
	//
	// Class that contains all SP definitions that are related to a specific database.
	//
	internal sealed class Definition
	{
		/// <summary>
		/// OLE DB provider prefix for a connection string.
		/// </summary>
		internal const string NameSqlDriver = "Provider=SQLOLEDB;";

		//
		// Return the SP code name of a specific type.
		//
		// Do not change the definition values.
		//
		public static string SpCode (EnumSelectSpCode code)
		{
			// Any value not listed returns an empty string, so callers must check for it before
			// building a procedure name.
			switch (code)
			{
				// Select one object based on the surrogate key.
				case EnumSelectSpCode.SelectId :
					return DefSelectId;

				// Select all objects based on a where expression.
				case EnumSelectSpCode.SelectWhere :
					return DefSelectWhere;

				// Select all checked out object.
				case EnumSelectSpCode.SelectStatus :
					return DefSelectStatus;

				// Select all extended objects
				case EnumSelectSpCode.SelectExtended :
					return DefSelectExtended;

				// Select history of an object.
				case EnumSelectSpCode.SelectHistory :
					return DefSelectHistory;

				// Select extended history object.
				case EnumSelectSpCode.SelectExtendedHistory :
					return DefSelectHistoryExtended;

				case EnumSelectSpCode.SelectBlanco :
					return DefSelectBlanco;

				default :
					return string.Empty;
			}
		}
		//
		// Return the SP code name of a specific type.
		//
		// Do not change the definition values.
		//
		public static string SpCode (EnumActionSpCode code)
		{
			// An unlisted action returns an empty string, just like the select overload.
			switch (code)
			{
				// Everybody could check in a locked object.
				case EnumActionSpCode.Checkin :
					return DefCheckin;

				// Everybody could check in a locked objects. Within a transaction all or nothing.
				case EnumActionSpCode.CheckinAll :
					return DefCheckinAll;

				// Only one person at a time could get an object. Locked with StampStatus
				case EnumActionSpCode.Checkout :
					return DefCheckout;

				// Only one person at a time could get a list of object. Locked with StampStatus. Within transaction
				// all or nothing.
				case EnumActionSpCode.CheckoutAll :
					return DefCheckoutAll;

				// Everybody could release the look. ( reset StampStatus to null. )
				case EnumActionSpCode.UndoCheckout :
					return DefUndoCheckout;

				// Everyboday could release the lock all or nothing within a transatcion, reset StampStatus to null.
				case EnumActionSpCode.UndoCheckoutAll :
					return DefUndoCheckoutAll;

				// Create a new locked object.
				case EnumActionSpCode.Insert :
					return DefInsert;

				// Update an existing locked object.
				case EnumActionSpCode.Update :
					return DefUpdate;

				// Update the content and the status of an existing locked object.
				case EnumActionSpCode.UpdateProperty :
					return DefUpdateProperty;

				// Mark an object as deleted.
				case EnumActionSpCode.Delete :
					// Delete and UnDelete both return "sd", and DeleteAll and UnDeleteAll both
					// return "sg".
					return DefUnDelete;

				// Mark a list of objects as deleted. Within a transaction all or nothing.
				case EnumActionSpCode.DeleteAll :
					return DefUnDeleteAll;

				case EnumActionSpCode.UnDelete :
					return DefUnDelete;

				case EnumActionSpCode.UnDeleteAll :
					return DefUnDeleteAll;

				default:
					return string.Empty;
			}
		}
	
		//
		// Names of the available colums in a database table.
		//
		internal const string DefSelectId           = "sl";
		/// <summary>
		/// Each code is a two-letter lower-case string that SpCode returns. The values must stay
		/// stable, because callers depend on them exactly.
		/// </summary>
		internal const string DefSelectWhere        = "sw";
		internal const string DefSelectStatus       = "ss";
		internal const string DefSelectExtended     = "se";
		internal const string DefSelectHistory      = "sh";
		internal const string DefSelectHistoryExtended = "sy";
		internal const string DefSelectBlanco       = "sb";
		internal const string DefInsert             = "sa";
		internal const string DefUpdate             = "sc";
		/// <summary>
		/// DefDelete and DefUnDelete hold the same value, as do DefDeleteAll and DefUnDeleteAll, so
		/// a code alone cannot tell these actions apart.
		/// </summary>
		internal const string DefDelete             = "sd";
		internal const string DefDeleteAll          = "sg";
		internal const string DefUnDelete           = "sd";
		internal const string DefUnDeleteAll        = "sg";
		internal const string DefUpdateProperty     = "sx";
		internal const string DefCheckout           = "so";
		internal const string DefCheckoutAll        = "sp";
		internal const string DefCheckin            = "si";
		internal const string DefCheckinAll         = "sj";
		internal const string DefUndoCheckout       = "su";
		internal const string DefUndoCheckoutAll    = "st";
		/// <summary>
		/// Column name that DataRowToString leaves out of the value list. It is compared in upper
		/// case.
		/// </summary>
		internal const string NameStampTime         = "STAMPTIME";
	}
}
