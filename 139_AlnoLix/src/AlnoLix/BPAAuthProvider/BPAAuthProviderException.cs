/*
 * Defines the exception type this provider throws, whose message text is looked up by message ID
 * in an EmbeddedStringResourceManager rather than passed in directly. Each message-building
 * constructor passes its ID, and any parameters, through TransformMessageIDToText before the base
 * constructor runs. If the manager or the ID is null, the message is an empty string and no lookup
 * is attempted. The serialization constructor and GetObjectData only pass through to the base
 * class, because the type adds no fields of its own.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace AlnoLix.BPAAuthProvider
{
	/// <summary>
	/// Auth-exception class.
	/// </summary>
	[Serializable]
	class BPAAuthProviderException : ApplicationException, ISerializable
	{
		#region "Constructor"

		public BPAAuthProviderException()
			: base()
		{ }

		public BPAAuthProviderException(EmbeddedStringResourceManager ResManager, string MessageID)
			: base(TransformMessageIDToText(ResManager, MessageID))
		{ }

		public BPAAuthProviderException(EmbeddedStringResourceManager ResManager, string MessageID, Exception innerException)
			: base(TransformMessageIDToText(ResManager, MessageID), innerException)
		{ }

		/// <summary>
		/// With only a manager and an ID, the two-argument constructor is chosen over this params
		/// form, so the plain GetString lookup is used and no replacement takes place.
		/// </summary>
		public BPAAuthProviderException(EmbeddedStringResourceManager ResManager, string MessageID, params string[] MessagerParameters)
            : base(TransformMessageIDToText(ResManager, MessageID, MessagerParameters))
		{ }

		public BPAAuthProviderException(EmbeddedStringResourceManager ResManager, string MessageID, Exception innerException, params string[] MessagerParameters)
			: base(TransformMessageIDToText(ResManager, MessageID, MessagerParameters), innerException)
		{ }

		/// <summary>
		/// The serialization constructor restores only the base exception state, since this class
		/// stores nothing extra.
		/// </summary>
		public BPAAuthProviderException(SerializationInfo Info, StreamingContext Context)
			: base(Info, Context)
		{ }

		#endregion "Constructor"

		#region "ISerializable-Implementation"

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo Info, StreamingContext Context)
        {
            // Delegating is enough here, because there are no additional members to write into
            // Info.
            base.GetObjectData(Info, Context);
        }

        #endregion "ISerializable-Implementation"

        #region "MessageID-To-Messagetext"

		public static string TransformMessageIDToText(EmbeddedStringResourceManager ResManager, string MessageID)
		{
			string ResultMessage = String.Empty;
			// Either null leaves ResultMessage as String.Empty instead of throwing, so building
			// the exception cannot fail just because the manager or the ID is missing.
			if ((MessageID != null) && (ResManager != null))
			{
				ResultMessage = ResManager.GetString(MessageID);
			}

			return ResultMessage;
		}

		public static string TransformMessageIDToText(EmbeddedStringResourceManager ResManager, string MessageID, params string[] MessagerParameters)
        {
            string ResultMessage = String.Empty;
            if ((MessageID != null) && (ResManager != null))
            {
                // The parameters are passed on unchanged, and the resource manager decides how
                // they are placed into the looked-up text.
                ResultMessage = ResManager.GetStringWithReplace(MessageID, MessagerParameters);
            }

            return ResultMessage;
        }

        #endregion "MessageID-To-Messagetext"
    }
}
