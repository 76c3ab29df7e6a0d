using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ZalneZa.Repository.Sso;

namespace AlnoLix.OaSsoProvider {

  /// <summary>
  /// <para>
  /// Represents a Invalid Provider Type Exception
  /// </para>
  /// </summary>
  [Serializable()]
  internal class InvalidProviderTypeException : OaSsoProviderException {

    /// <summary>
    /// Initializes a new instance of the InvalidProviderTypeException class.
    /// </summary>
    /// <param name="resourceManager">The resource manager instance to localize this exception.</param>
    /// <param name="messageID">Message ID of the error message</param>
    /// <param name="innerException">A nested exception</param>
    internal InvalidProviderTypeException(EmbeddedStringResourceManager resourceManager, string messageID, Exception innerException) : base(resourceManager, messageID, innerException) {

    }

    /// <summary>
    /// Initializes a new instance of the InvalidProviderTypeException class. This is protected constructor.
    /// </summary>
    /// <param name="Info">A SerializationInfo.</param>
    /// <param name="Context">A StreamingContext that contains contextual information about the source or destination.</param>
    protected InvalidProviderTypeException(SerializationInfo Info, StreamingContext Context) : base(Info, Context) {

    }

    /// <summary>
    /// <para>
    /// Populates a SerializationInfo instance with the data needed to serialize the target object.
    /// </para>
    /// </summary>
    /// <param name="Info">The SerializationInfo instance to populate with data.</param>
    /// <param name="Context">The destination for this serialization.</param>
    [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
    public override void GetObjectData(SerializationInfo Info, StreamingContext Context) {
      // This type adds no state, so it only forwards to the base, and the protected constructor
      // reads back exactly what the base wrote. The LinkDemand requires the immediate caller to
      // hold the serialization formatter permission.
      base.GetObjectData(Info, Context);
    }
  }
}
