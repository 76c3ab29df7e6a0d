using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;


namespace FendeZo
{
	/// <summary>
	/// Thrown when there is a general repository error, with an inner 
	/// exception giving further details.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("AEECD49D-E89E-46ec-9358-3CAA3E7639A9")]
    [Serializable]
	public class COMTreeException : ApplicationException
	{
		public COMTreeException(): base()
		{}
		public COMTreeException(string Message): base(Message)
		{}
        /// <summary>
        /// The logging below runs only for exceptions that are neither COMTreeException nor
        /// numbered CommonException (EventId). Those two kinds return early, so they are not logged again when they are
        /// wrapped.
        /// </summary>
        public COMTreeException(string Message, Exception innerException)
            : base(Message, innerException)
        {
            if (innerException != null)
            {
                // The HResult is 0x82000000 plus the error number. For example, EventId 5
                // gives 0x82000005. As an int this is negative, so COM treats it as a failure.
                uint BASE_ERROR = 0x82000000;
                HelpLink = string.Empty;
                Source = innerException.Source;
                // A wrapped COMTreeException keeps its HResult, so wrapping several times does not
                // shift the code.
                if (innerException is COMTreeException)
                {
                    HResult = ((COMTreeException)innerException).HResult2();
                    return;
                }
                else if (innerException is ZalneZa.Common.Exceptions.CommonException)
                {
                    HResult = unchecked((int)(BASE_ERROR + ((ZalneZa.Common.Exceptions.CommonException)innerException).EventId));
                    return;
                }
                else
                {
                    // Any other exception type gets the bare base code, 0x82000000.
                    HResult = unchecked((int)BASE_ERROR);
                }

                // Logging failures are swallowed, so the exception is still constructed even if
                // the log cannot be written.
                try
                {
                    AlnoLix.Tools.Log.LOG.WriteError(Message);
                    Exception ex = innerException;
                    while (ex != null)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError("+inner:" + ex.Message);
                        ex = ex.InnerException;
                    }
                    // Stack traces are normalized to "\n" before splitting, so each frame is
                    // written as its own numbered log line.
                    if ((innerException != null) && (innerException.StackTrace != null))
                    {
                        string[] astack = innerException.StackTrace.Replace("\r\n", "\n").Split('\n');
                        for (int i = 0; i < astack.GetLength(0); i++)
                        {
                            AlnoLix.Tools.Log.LOG.WriteError(string.Format("+innerstack {0}: {1}", i, astack[i]));
                        }
                    }
                    // The current stack is logged as well, because the inner stack only reaches
                    // the point where the inner exception was thrown.
                    string[] a1 = new System.Diagnostics.StackTrace(true).ToString().Replace("\r\n", "\n").Split('\n');
                    for (int i = 0; i < a1.GetLength(0); i++)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(string.Format("+stack {0}: {1}", i, a1[i]));
                    }
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// The message is built from the whole inner chain. Otherwise this constructor behaves like
        /// the one that takes a message and an inner exception.
        /// </summary>
        public COMTreeException(Exception innerException)
            : base(GetCompleteMessage(innerException), innerException)
        {
            if (innerException != null)
            {
                uint BASE_ERROR = 0x82000000;
                HelpLink = string.Empty;
                Source = innerException.Source;
                if (innerException is COMTreeException)
                {
                    HResult = ((COMTreeException)innerException).HResult2();
                    return;
                }
                else if (innerException is ZalneZa.Common.Exceptions.CommonException)
                {
                    HResult = unchecked((int)(BASE_ERROR + ((ZalneZa.Common.Exceptions.CommonException)innerException).EventId));
                    return;
                }
                else
                {
                    HResult = unchecked((int)BASE_ERROR);
                }

                try
                {
                    AlnoLix.Tools.Log.LOG.WriteError(Message);
                    Exception ex = innerException;
                    while (ex != null)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError("+inner:" + ex.Message);
                        ex = ex.InnerException;
                    }
                    if ((innerException != null) && (innerException.StackTrace != null))
                    {
                        string[] astack = innerException.StackTrace.Replace("\r\n", "\n").Split('\n');
                        for (int i = 0; i < astack.GetLength(0); i++)
                        {
                            AlnoLix.Tools.Log.LOG.WriteError(string.Format("+innerstack {0}: {1}", i, astack[i]));
                        }
                    }
                    string[] a1 = new System.Diagnostics.StackTrace(true).ToString().Replace("\r\n", "\n").Split('\n');
                    for (int i = 0; i < a1.GetLength(0); i++)
                    {
                        AlnoLix.Tools.Log.LOG.WriteError(string.Format("+stack {0}: {1}", i, a1[i]));
                    }
                }
                catch
                {
                }
            }
        }
        protected COMTreeException(System.Runtime.Serialization.SerializationInfo Info, System.Runtime.Serialization.StreamingContext Context)
            : base(Info, Context)
        { }

		/// <summary>
		/// Joins the messages of the exception chain with " - ", skipping a message equal to the
		/// one just before it. For example, "A" with inner "A" with inner "B" gives "A - B". A null
		/// input gives an empty string.
		/// </summary>
		internal static string GetCompleteMessage(Exception innerException)
		{
			Exception currentException = innerException;
			string LastMessage = string.Empty;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();

			while (currentException != null)
			{
				// Only adjacent duplicates are dropped. "A", "B", "A" stays "A - B - A".
				if (currentException.Message != LastMessage)
				{
					if (sb.Length > 0)
					{
						sb.Append(" - ");
					}
					sb.Append(currentException.Message);
					LastMessage = currentException.Message;
				}
				currentException = currentException.InnerException;
			}
			string Result = sb.ToString();

			return (Result);
		}
		/// <summary>
		/// This exposes the protected HResult of another instance, so a wrapping exception can copy
		/// it.
		/// </summary>
		internal Int32 HResult2()
		{
			return (HResult);
		}
	}

	/// <summary>
	/// Thrown when ATTTTTempBase.Checkout() fails because it is already checked 
	/// out , containing user information.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("015C5FD8-E420-4e64-9A71-2C1B558C6E4E")]
    [Serializable]
    [Description("Exception indicating that the object is checked out by another user.")]
	public class CheckedOutByAnotherUserException : AlnoLix.Tools.DWCoreException
	{
		public CheckedOutByAnotherUserException(string type, Guid id, string user) : 
			base(DWErrorCode.CheckedOutByAnotherUserException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_CheckedOutByAnotherUserException, new object[] { type, id, user }) {}
	}

	/// <summary>
	/// Thrown if Nothing is found when the Family.Item propert is read. This 
	/// happens either if the item has been deleted, or the user does not have 
	/// the appropriate permissions.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("DE1A67B9-C87E-448e-B07D-BFFA9B1DBF3E")]
    [Serializable]
    [Description("Exception indicating that the member does not exist in repository. Or the member is not accessible due to missing permissions.")]
	public class MemberDoesNotExistOrIsNotAccessibleException : AlnoLix.Tools.DWCoreException
	{
		public MemberDoesNotExistOrIsNotAccessibleException(string type, Guid id) : base(DWErrorCode.MemberDoesNotExistOrIsNotAccessibleException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, new object[] { type, id }) {}
		public MemberDoesNotExistOrIsNotAccessibleException(string type, string name) : base(DWErrorCode.MemberDoesNotExistOrIsNotAccessibleException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberDoesNotExistOrIsNotAccessibleException, new object[] { type, name }) {}
	}

	/// <summary>
	/// Once a member gets deleted, it has to be checked in and must not be 
	/// referenced. This exceptions is thrown in case we want to insert a 
	/// deleted member in the tree.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("0A4C1413-1B96-42b7-B098-91C62C83E732")]
    [Serializable]
    [Description("Exception indicating that the member is still referenced and cannot be deleted.")]
	public class DeletedMemberStillReferencedException : AlnoLix.Tools.DWCoreException
	{
		public DeletedMemberStillReferencedException(string type, Guid id) : base(DWErrorCode.DeletedMemberStillReferencedException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_DeletedMemberStillReferencedException, new object[] { type, id }) {}
	}

	/// <summary>
	/// Thrown if IDataObject.Update() fails because the user doesn't have 
	/// checked out the database object
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("EC83AB3C-D3F6-48cd-B82A-236C1A2A3487")]
    [Serializable]
    [Description("Exception indicating that the member isn't checked out by the user.")]
	public class MemberIsNotCheckedOutException : AlnoLix.Tools.DWCoreException
	{
		public MemberIsNotCheckedOutException(string type, Guid id) : base(DWErrorCode.MemberIsNotCheckedOutException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberIsNotCheckedOutException, new object[] { type, id }) {}
	}

	/// <summary>
	/// Thrown if a member property is inconsistent with respect to other 
	/// information. For instance, if the property Root doesn't match the root 
	/// of the VCS you will get this exception.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("F7046745-BC6A-43d7-82EA-DCA6B547B948")]
    [Serializable]
    [Description("Exception indicating that a member property is inconsistent.")]
	public class InconsistentMemberPropertyException : AlnoLix.Tools.DWCoreException
	{
		public enum Property
		{
			ID = 0,
			Root,
			Name
		}

		private static String GetMessage (Property property)
		{
			switch (property)
			{
				case Property.ID:
					return AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_ID;
				case Property.Root:
					return AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Root;
				case Property.Name:
					return AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InconsistentMemberPropertyException_Name;
				default:
					// An unknown enum value still yields a message instead of throwing inside the
					// constructor.
					return "<wrong property>";
			}
		}
		/// <summary>
		/// The message arguments are the type, the expected ID and the actual ID, in that order.
		/// The Root case passes the two CosIDs.
		/// </summary>
		public InconsistentMemberPropertyException(Property property, string type, Guid idExpected, Guid id) : base(DWErrorCode.InconsistentMemberPropertyException, GetMessage(property), new object[] { type, idExpected, id }) {}
	}

	/// <summary>
	/// This exception is thrown if an already deleted member is deleted or 
	/// checked in. Since the ATT objects are referenced by a pointer this can 
	/// lead to serious effects within the program.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("A4911EA8-C1BA-468f-9C1B-DED7F503553B")]
    [Serializable]
    [Description("Exception indicating that the member was already deleted.")]
	public class MemberAlreadyDeletedException : AlnoLix.Tools.DWCoreException
	{
		public MemberAlreadyDeletedException(string type, Guid id) : base(DWErrorCode.MemberAlreadyDeletedException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_MemberAlreadyDeletedException, new object[] { type, id }) {}
	}
	/// <summary>
	/// Updating or inserting to a read-only collection is no longer allowed. 
	/// This feature is used for collections which contain a lot of members 
	/// which are only usefull for queries. With this exception we save 
	/// processing time.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("27B1DD90-A741-4295-B428-179169D88067")]
    [Serializable]
    [Description("Exception indicating that the collection is read-only.")]
	public class CollectionIsReadOnlyException : AlnoLix.Tools.DWCoreException
	{
		public CollectionIsReadOnlyException(string type) : base(DWErrorCode.CollectionIsReadOnlyException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Add, new object[] { type }) {}
		/// <summary>
		/// The overload with an ID selects the checkout message. The overload with only a type
		/// selects the add message.
		/// </summary>
		public CollectionIsReadOnlyException(string type, Guid id) : base(DWErrorCode.CollectionIsReadOnlyException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_CollectionIsReadOnlyException_Checkout, new object[] { type, id }) {}
	}
	/// <summary>
	/// Once a class factory has been set, it cannot be overwritten.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("07D1822B-8608-4bbf-AE12-46F021860001")]
    [Serializable]
    [Description("Exception indicating that a new class factory is already set")]
	public class ClassFactoryAlreadySetException : AlnoLix.Tools.DWCoreException
	{
		/// <summary>
		/// The type name of the factory becomes the message argument, so factory must not be null.
		/// </summary>
		public ClassFactoryAlreadySetException(Object factory) : base(DWErrorCode.ClassFactoryAlreadySetException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_ClassFactoryAlreadySetException, new object[] { factory.GetType().FullName }) {}
	}

	/// <summary>
	/// Once a class factory has been used by the very ATT Objects, it is not 
	/// allowed to change that class factory. 
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("95A78A50-6970-4ec1-A7FE-BE9805DFE515")]
    [Serializable]
    [Description("Exception indicating that the class factory we want to set cannot be changed, bacause the internal one has been already used.")]
	public class ClassFactoryAlreadyUsedException : AlnoLix.Tools.DWCoreException
	{
		public ClassFactoryAlreadyUsedException(Object factory) : base(DWErrorCode.ClassFactoryAlreadyUsedException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_ClassFactoryAlreadyUsedException, new object[] { factory.GetType().FullName }) {}
	}

	/// <summary>
	/// You have to log in first, before accessing any ATT objects in the tree.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("8972F3C1-4896-4ad9-8518-4A96654DAA5A")]
    [Serializable]
    [Description("Exception indicating that the user is not logged in to the tree.")]
	public class NotLoggedInException : AlnoLix.Tools.DWCoreException
	{
		public NotLoggedInException() : base(DWErrorCode.NotLoggedInException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_NotLoggedInException) {}
	}
	
    /// <summary>
	/// You are trying to Update but the parameter you want to update is empty
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("CA1E31EE-CCC4-4f27-9136-6B015B5B3D43")]
    [Serializable]
	public class EmptyMemberPropertyException : AlnoLix.Tools.DWCoreException
	{
		public EmptyMemberPropertyException(string type, Guid id, string property) : base(DWErrorCode.EmptyMemberPropertyException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_EmptyMemberPropertyException, new object[] { type, id, property }) { }
	}

	/// <summary>
	/// Thrown when the database provider type is invalid.
	/// </summary>
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("1790BDDA-9E48-4484-81F2-0BBC689E4320")]
    [Serializable]
	public class InvalidDatabaseProviderType : AlnoLix.Tools.DWCoreException
	{
        public InvalidDatabaseProviderType() : base(DWErrorCode.EmptyMemberPropertyException, AlnoLix.Resource.Strings_Exceptions.Exp_Tree_InvalidDatabaseProviderTypeException) { }
	}
}
