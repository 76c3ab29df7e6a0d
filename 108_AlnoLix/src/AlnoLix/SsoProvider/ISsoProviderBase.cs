using System;
using System.Runtime.InteropServices;

namespace AlnoLix.SsoProvider
{
  /// <summary>
  /// Common identification, configuration and lifetime members for every sign-on provider.
  /// </summary>
  [ComVisible(false)]
  public interface ISsoProviderBase
  {
    /// <summary>
    /// Returns GUID of Provider type. The same provider type should return the same GUID.
    /// Used for provider identification purposes
    /// </summary>
    Guid ProviderType { get; }

    /// <summary>
    /// Returns GUID of Users managed by the Provider. (All users managed by the same provider return same GUIDs.)
    /// Used for parameter checking purposes.
    /// </summary>
    Guid ProviderUserType { get; }

    /// <summary>
    /// Returns GUID of Groups managed by the Provider. (All groups managed by the same provider return same GUIDs.)
    /// Used for parameter checking only.
    /// </summary>
    Guid ProviderGroupType { get; }

    /// <summary>
    /// Provider can request additional provider parameters. Method returns definition in pairs Name,Configurationtype of additional parameters in array.
    /// More pairs are separated by colon. For example:
    /// "User,string:UserIdSource,list:Priority,int"
    /// Pair ":" should be treated as "Code Injection" code and should not be allowed in valid configurations.
    /// List represents IList interface (for example "Computer list" of Domain provider or "Address list" of Exchange provider).
    /// </summary>
    string AdditionalParameterDefinition();

    /// <summary>
    /// Provider initialization.
    /// If username and password are not required, those parameters will be null.
    /// </summary>
    bool Init(string Parameters, string UserName, string Password, string[] AdditionalParameters);

    /// <summary>
    /// Release resources. Allows active connections to close.
    /// </summary>
    void Close();
  }
}
