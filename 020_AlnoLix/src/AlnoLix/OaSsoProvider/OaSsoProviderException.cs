using System;
using System.Runtime.Serialization;

namespace AlnoLix.OaSsoProvider {

  /// <summary>
  /// An error of the OA Framework provider; its text is the resource string of the message id,
  /// with the parameters filled in.
  /// </summary>
  [Serializable()]
  internal class OaSsoProviderException : ApplicationException {

    internal OaSsoProviderException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException)
      : base(GetText(resourceManager, messageID, null), innerException) {
    }

    internal OaSsoProviderException(EmbeddedStringResourceManager resourceManager, string messageID, params string[] parameters)
      : base(GetText(resourceManager, messageID, parameters)) {
    }

    internal OaSsoProviderException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException, params string[] parameters)
      : base(GetText(resourceManager, messageID, parameters), innerException) {
    }

    protected OaSsoProviderException(SerializationInfo Info, StreamingContext Context) : base(Info, Context) {
    }

    private static string GetText(EmbeddedStringResourceManager resourceManager, string messageID, string[] parameters) {
      if (resourceManager == null || messageID == null)
        return string.Empty;
      return parameters == null ? resourceManager.GetString(messageID) : resourceManager.GetStringWithReplace(messageID, parameters);
    }
  }

  /// <summary>
  /// More than one directory entry answers to a member's identifier.
  /// </summary>
  [Serializable()]
  internal class OaSsoProviderIdentifierIsNotUniqueException : OaSsoProviderException {

    internal OaSsoProviderIdentifierIsNotUniqueException(EmbeddedStringResourceManager resourceManager, string messageID, params string[] parameters)
      : base(resourceManager, messageID, parameters) {
    }
  }

  /// <summary>
  /// The encrypted OA user name of the current user could not be decrypted.
  /// </summary>
  [Serializable()]
  internal class OaSsoProviderOaUserDecryptionException : OaSsoProviderException {

    internal OaSsoProviderOaUserDecryptionException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException)
      : base(resourceManager, messageID, innerException) {
    }
  }
}
