/*
 * Declares what the transfer wizard moves, TransferObjectType with explicit values 0 to 3, and how
 * it moves it, TransferType: Copy, Export or Import.
 */
#region Using Directives


#endregion // Using Directives

namespace AlnoLix.Admin.SnapIn.TransferWizard
{
	#region public enum TransferObjectType

	/// <summary>
	/// Kind of object that is transferred.
	/// </summary>
	public enum TransferObjectType
	{
		Project		= 0,
		AleaPerm	= 1,
		COS			= 2,
		SSO			= 3,
	}
	#endregion // public enum TransferObjectType

	#region internal enum TransferType
	
	internal enum TransferType
	{
		Copy,
		Export,
		Import
	}
	#endregion // internal enum TransferType


}
