using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Thrown when trying to checkout member that is checked out by another user already. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class CheckedOutByAnotherUserException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception CheckedOutByAnotherUserException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">object ID</param>
		/// <param name="user">User name ( login )</param>
		public CheckedOutByAnotherUserException(string type, Guid id, string user)
			: base(1400, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_CheckedOutByAnotherUserException, type, id, user)
		{ }
	}

	/// <summary>
	/// Thrown when trying to load member that does not exist or that is not accessible for the user. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class MemberDoesNotExistOrIsNotAccessibleException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception MemberDoesNotExistOrIsNotAccessibleException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">object ID</param>
		public MemberDoesNotExistOrIsNotAccessibleException(string type, Guid id)
			: base(1401, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, type, id)
		{ }

		/// <summary>
		/// Create exception MemberDoesNotExistOrIsNotAccessibleException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="name">object name</param>
		public MemberDoesNotExistOrIsNotAccessibleException(string type, string name)
			: base(1401, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, type, name)
		{ }
	}

	/// <summary>
	/// Thrown when trying to check-out a deleted member and the deleted member is still referenced elsewhere. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class DeletedMemberStillReferencedException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception DeletedMemberStillReferencedException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">object ID</param>
		public DeletedMemberStillReferencedException(string type, Guid id)
			: base(1402, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_DeletedMemberStillReferencedException, type, id)
		{ }
	}

	/// <summary>
	/// Thrown when trying to save, delete or undo checkout member that is not checked out. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class MemberIsNotCheckedOutException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception MemberIsNotCheckedOutException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">object ID</param>
		public MemberIsNotCheckedOutException(string type, Guid id)
			: base(1403, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberIsNotCheckedOutException, type, id)
		{ }
	}

	/// <summary>
	/// Thrown when certain member property does not have expected value. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class InconsistentMemberPropertyException : AlnoLix.Tools.DWCoreException
	{
		///<summary>
		///Specifies which property has inconsistent value. 
		/// </summary>
		public enum Property
		{
			///<summary>
			/// ID 
			///</summary>
			ID,

			///<summary>
			/// Root it.
			///</summary>
			Root,

			///<summary>
			/// Name of the member.
			/// </summary>
			Name
		}

		/// <summary>
		/// Create exception InconsistentMemberPropertyException
		/// </summary>
		/// <param name="property">Propery with wrong value</param>
		/// <param name="type">Type of member</param>
		/// <param name="idExpected">The expected ID</param>
		/// <param name="id">The actual ID</param>
		public InconsistentMemberPropertyException(
																			Property property,
																			string type,
																			Guid idExpected,
																			Guid id)
			: base(1404, GetMessage(property), type, idExpected, id)
		{ }

		/// <summary>
		/// Maps each enum value to its own resource message; a value added to Property without a
		/// case here falls through to the fixed placeholder text.
		/// </summary>
		private static string GetMessage(Property property)
		{
			// The chosen message is formatted with type, expected ID and actual ID, in that order,
			// so each resource text must expect those three arguments.
			switch (property)
			{
				case Property.ID:
					return AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_ID;
				case Property.Root:
					return AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Root;
				case Property.Name:
					return AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Name;
				default:
					// Reached only for values outside the three named members, such as a cast
					// integer.
					return "<wrong property>";
			}
		}
	}

	/// <summary>
	/// Thrown when trying to delete object that is already deleted. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class MemberAlreadyDeletedException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception MemberAlreadyDeletedException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">object ID</param>
		public MemberAlreadyDeletedException(string type, Guid id)
			: base(1405, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberAlreadyDeletedException, type, id)
		{ }
	}

	/// <summary>
	/// Thrown when trying to undelete object that is not deleted. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class MemberIsNotDeletedException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception MemberIsNotDeletedException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">object ID</param>
		public MemberIsNotDeletedException(string type, Guid id)
			: base(1406, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberIsNotDeletedException, type, id)
		{ }
	}

	/// <summary>
	/// Thrown when trying to add new object to the read-only collection 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class CollectionIsReadOnlyException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception CollectionIsReadOnlyException
		/// </summary>
		/// <param name="type">ojbect type</param>
		public CollectionIsReadOnlyException(string type)
			: base(1409, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Add, type)
		{ }

		/// <summary>
		/// Create exception CollectionIsReadOnlyException
		/// </summary>
		/// <param name="type">object type</param>
		/// <param name="id">The object ID</param>
		public CollectionIsReadOnlyException(string type, Guid id)
			: base(1409, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Checkout, type, id)
		{ }
	}

	/// <summary>
	/// Thrown when trying to set another class factory but one has been already set. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class ClassFactoryAlreadySetException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception
		/// </summary>
		/// <param name="factory">The factory already set.</param>
		public ClassFactoryAlreadySetException(Object factory)
			: base(1411, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_ClassFactoryAlreadySetException, factory.GetType().FullName)
		{ }
	}
	/// <summary>
	/// Thrown when trying used the same factory
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class ClassFactoryAlreadyUsedException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception
		/// </summary>
		/// <param name="factory">The factory already used.</param>
		public ClassFactoryAlreadyUsedException(Object factory)
			: base(1412, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_ClassFactoryAlreadyUsedException, factory.GetType().FullName)
		{ }
	}

	/// <summary>
	/// Thrown when trying to make any operation and current user context is not set. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class NotLoggedInException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Creates exception
		/// </summary>
		public NotLoggedInException()
			: base(1414, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_NotLoggedInException)
		{ }
	}

	/// <summary>
	/// Thrown when trying to save  member and some of its properties are not set to propper value
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class EmptyMemberPropertyException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception EmptyMemberPropertyException
		/// </summary>
		/// <param name="type">Type of member</param>
		/// <param name="id">ID of member</param>
		/// <param name="property">Property name</param>
		public EmptyMemberPropertyException(string type,
																		Guid id,
																		string property)
			: base(1415, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_EmptyMemberPropertyException, type, id, property)
		{ }
	}

	/// <summary>
	/// Thrown when trying to save invalid member
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class InvalidMemberException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception InvalidMemberException
		/// </summary>
		/// <param name="type">Tree type</param>
		/// <param name="id">ID of member</param>
		public InvalidMemberException(string type,
																		Guid id)
			: base(1416, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InvalidMemberException, type, id)
		{ }
	}

	/// <summary>
	/// Thrown when trying to clear loaded members and some members have changed state. 
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class MethodClearCannotBeProcessedException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Creates exception.
		/// </summary>
		public MethodClearCannotBeProcessedException()
			: base(1417, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MethodClearCannotBeProcessedException)
		{ }
	}


	/// <summary>
	/// Thrown when trying to save a member that already exists.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
	[Serializable]
	public class MemberAlreadyExistsException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// Create exception MemberAlreadyExistsException
		/// </summary>
		/// <param name="type">Type of member</param>
		/// <param name="id">ID of member</param>
		public MemberAlreadyExistsException(string type,
																				Guid id)
			: base(1418, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberAlreadyExistsException, type, id)
		{ }
	}
}
