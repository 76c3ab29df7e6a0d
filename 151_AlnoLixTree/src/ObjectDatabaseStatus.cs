using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different database stati of objects
	/// </summary>	
	public enum ObjectDatabaseStatus
	{
		/// <summary>
		/// DatabaseNormal is zero and thus the default status; keep the order, as no identification
		/// attributes are present.
		/// </summary>
		DatabaseNormal,
		DatabaseCheckedoutByCurrentUser,
		DatabaseCheckedoutByOtherUser,
		DatabaseMarkedDeletedByCurrentUser,
		DatabaseMarkedDeletedByOtherUser,
		DatabaseNewByCurrentUser,
		DatabaseNewByOtherUser,
		DatabaseUnknown,
        LocalNew,
        LocalDeleted,
		Invalid,
		// The states 180's DWCoreObjectUpdater (EltaNor.Common) tests.
		NewMustSpecify,
		CheckedoutInsert,
		CheckedoutDelete,
		DeletedMustSpecify,
		Loaded,
		CheckedOut,
		CheckedoutHeld,
		CheckedoutUpdated,
		Closed,
	}
}
