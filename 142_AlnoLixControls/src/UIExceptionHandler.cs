/*
 * Shows an exception to the user as a critical message box. The class cannot be instantiated, so
 * its one static method is the entry point, and the constants hold resource string keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuateTo.Controls;
using QuateTo.Resources;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Controls 
{
	/// <summary>
	/// Summary description for UIExceptionHandler.
	/// </summary>
	public class UIExceptionHandler
	{
		// ResourceStrings to be used
		private const string Res_Ex_CheckedOutByAnotherUserException = "Res_Ex_CheckedOutByAnotherUserException";
		private const string Res_Ex_CollectionIsReadOnlyException = "Res_Ex_CollectionIsReadOnlyException";
		private const string Res_Ex_DeletedMemberStillReferencedException = "Res_Ex_DeletedMemberStillReferencedException";
		private const string Res_Ex_DWCoreInvalidCastException = "Res_Ex_DWCoreInvalidCastException";
		private const string Res_Ex_InconsistentMemberPropertyException = "Res_Ex_InconsistentMemberPropertyException";
		private const string Res_Ex_LoginUserNameÍsEmptyException = "Res_Ex_LoginUserNameÍsEmptyException";
		private const string Res_Ex_MemberAlreadyDeletedException = "Res_Ex_MemberAlreadyDeletedException";
		private const string Res_Ex_MemberDoesNotExistException = "Res_Ex_MemberDoesNotExistException";
		private const string Res_Ex_MemberIDAlreadyExistsException = "Res_Ex_MemberIDAlreadyExistsException";
		private const string Res_Ex_MemberIsNotCheckedOutException = "Res_Ex_MemberIsNotCheckedOutException";
		private const string Res_Ex_UnknownException = "Res_Ex_UnknownException";

		#region Private Constructor
		/// <summary>
		/// Private so that no instances can be created and only the static members are used.
		/// </summary>
		private UIExceptionHandler()
		{
		}
		#endregion

		#region Public Methods
	
		public static void ShowMessageBox(Exception ex, System.Drawing.Icon titleBarIcon)
		{
			// The caption is a single space and the text is the exception's own Message, with the
			// exception and icon passed along too; a null ex throws NullReferenceException before
			// any box appears.
			QuateTo.Controls.CommonBox.ShowCritical(" ", ex.Message,ex,titleBarIcon);
		}

		#endregion
	} 
} // namespace AlnoLix.Controls
