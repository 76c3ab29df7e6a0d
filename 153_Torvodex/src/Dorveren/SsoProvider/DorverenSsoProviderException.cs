using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
using Torvodex.Dorveren.SsoProvider;

namespace Torvodex.Dorveren.SsoProvider {
    /// <summary>
    /// Without this attribute the exception cannot cross serialization boundaries even though it
    /// implements ISerializable.
    /// </summary>
    [Serializable()]
    class DorverenSsoProviderException : System.ApplicationException, ISerializable {

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the DorverenSsoProviderException class.
        /// </summary>
        public DorverenSsoProviderException() {
        }

        /// <summary>
        /// Initializes a new instance of the DorverenSsoProviderException class.
        /// </summary>
        /// <param name="ResManager">The resource manager holding the message texts.</param>
        /// <param name="MessageID">The ID of the message text.</param>
        public DorverenSsoProviderException(EmbeddedStringResourceManager ResManager, string MessageID) : base(TransformMessageIDToText(ResManager, MessageID)) {
        }

        /// <summary>
        /// Initializes a new instance of the DorverenSsoProviderException class.
        /// </summary>
        /// <param name="ResManager">The resource manager holding the message texts.</param>
        /// <param name="MessageID">The ID of the message text.</param>
        /// <param name="innerException">The inner exception.</param>
        public DorverenSsoProviderException(EmbeddedStringResourceManager ResManager, string MessageID, Exception innerException) : base(TransformMessageIDToText(ResManager, MessageID), innerException) {
        }

        /// <summary>
        /// With no values after MessageID, overload resolution picks the two-argument constructor,
        /// so this one only runs when placeholder values are given.
        /// </summary>
        public DorverenSsoProviderException(EmbeddedStringResourceManager ResManager, string MessageID, params string[] MessagerParameters) : base(TransformMessageIDToText(ResManager, MessageID, MessagerParameters)) {
        }

        /// <summary>
        /// Routes both the placeholder values and the inner exception into the message lookup, so a
        /// wrapped error still gets a filled-in text.
        /// </summary>
        public DorverenSsoProviderException(EmbeddedStringResourceManager ResManager, string MessageID, Exception innerException, params string[] MessagerParameters) : base(TransformMessageIDToText(ResManager, MessageID, MessagerParameters), innerException) {
        }
        #endregion


        #region Serialization Constructors
        /// <summary>
        /// Initializes a new instance of the DorverenSsoProviderException class with serialized data.
        /// </summary>
        /// <param name="Info">The serialized object data.</param>
        /// <param name="Context">The contextual information about the source or destination.</param>
        public DorverenSsoProviderException(SerializationInfo Info,
                                       StreamingContext Context) : base(Info, Context) {
        }


        /// <summary>
        /// Raises a SecurityException if the calling code does not have
        /// the required permissions.
        /// </summary>
        /// <param name="Info">The SerializationInfo that holds the serialized 
        /// object data for the exception being thrown.</param>
        /// <param name="Context">The contextual information about the 
        /// source or destination.</param>
        [SecurityPermission(SecurityAction.LinkDemand,
        Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo Info,
                                        StreamingContext Context) {
            // The class adds no fields, so the base data is all that needs to be written for the
            // serialization constructor to restore it.
            base.GetObjectData(Info, Context);
        }
        #endregion

        #region Public Static Functions


        /// <summary>
        /// Runs before the base constructor, so it must be static and cannot touch instance state.
        /// </summary>
        public static string TransformMessageIDToText(EmbeddedStringResourceManager ResManager, string MessageID) {
            string txtMSG = string.Empty;
            // A null ID or resource manager yields an empty message instead of throwing while the
            // exception is being built.
            if (MessageID != null && ResManager != null) {
                txtMSG = ResManager.GetString(MessageID);
            }
            return txtMSG;
        }

        /// <summary>
        /// Unlike the two-argument lookup, this passes the values to GetStringWithReplace, which
        /// fills them into the looked-up text.
        /// </summary>
        public static string TransformMessageIDToText(EmbeddedStringResourceManager ResManager, string MessageID, params string[] MessagerParameters) {
            string txtMSG = string.Empty;
            if (MessageID != null && ResManager != null) {
                txtMSG = ResManager.GetStringWithReplace(MessageID, MessagerParameters);
            }
            return txtMSG;
        }
        #endregion
    }
}
