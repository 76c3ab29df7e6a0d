using System;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Administration
{
  /// <summary>
  /// A user or group of an SSO provider: the provider type it belongs to, its identifier within the
  /// provider, and its name and description.
  /// </summary>
  public abstract class SsoMember
  {
    #region Constructor

    protected SsoMember(ObjectId providerType, String identifier, String name, String description)
    {
      ProviderType = providerType;
      Identifier = identifier;
      Name = name;
      Description = description;
    }

    #endregion

    #region Properties

    public ObjectId ProviderType { get; private set; }

    public String Identifier { get; private set; }

    public String Name { get; private set; }

    public String Description { get; private set; }

    /// <summary>
    /// Gets whether the member is a user (true) or a group (false).
    /// </summary>
    public abstract bool IsUser { get; }

    #endregion

    public override string ToString()
    {
      return Name ?? Identifier;
    }
  }

  /// <summary>
  /// A member whose IsUser is always false.
  /// </summary>
  public sealed class SsoGroup : SsoMember
  {
    public SsoGroup(ObjectId providerType, String identifier, String name, String description) : base(providerType, identifier, name, description)
    {
    }

    public override bool IsUser
    {
      get { return false; }
    }
  }
}
