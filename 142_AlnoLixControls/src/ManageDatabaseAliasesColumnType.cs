using System;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the different columns of the GridControl
	/// in the ManageDatabaseAliasesControl.
	/// </summary>
	public enum ManageDatabaseAliasesColumnType
	{
	
		/// <summary>
		/// Index of the Connect column.
		/// </summary>
		Connect,

		/// <summary>
		/// Index of the Inherit column.
		/// </summary>
		Inherit,

		/// <summary>
		/// Index of the AuthenticationType column.
		/// </summary>
		AuthenticationType,
		
		/// <summary>
		/// Index of the UserName column.
		/// </summary>
		UserName,

		/// <summary>
		/// Index of the StoreUserName column.
		/// </summary>
		StoreUserName,

		/// <summary>
		/// Index of the Password column.
		/// </summary>
		Password,

		/// <summary>
		/// Index of the StorePassword column.
		/// </summary>
		StorePassword,

		/// <summary>
		/// Index of the Specific column.
		/// </summary>
		Specific,

		/// <summary>
		/// Index of the Error column.
		/// </summary>
		Error
	}
}
