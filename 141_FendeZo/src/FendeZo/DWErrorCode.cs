namespace FendeZo
{
	/// <summary>
	/// The error numbers of the tree's exceptions (the COM HResult adds them to 0x82000000).
	/// </summary>
	internal static class DWErrorCode
	{
		internal const int CheckedOutByAnotherUserException = 1400;
		internal const int MemberDoesNotExistOrIsNotAccessibleException = 1401;
		internal const int DeletedMemberStillReferencedException = 1402;
		internal const int MemberIsNotCheckedOutException = 1403;
		internal const int InconsistentMemberPropertyException = 1404;
		internal const int MemberAlreadyDeletedException = 1405;
		internal const int CollectionIsReadOnlyException = 1409;
		internal const int ClassFactoryAlreadySetException = 1411;
		internal const int ClassFactoryAlreadyUsedException = 1412;
		internal const int NotLoggedInException = 1414;
		internal const int EmptyMemberPropertyException = 1415;
	}
}
