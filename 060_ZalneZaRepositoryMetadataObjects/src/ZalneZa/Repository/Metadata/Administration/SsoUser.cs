/*
 * Represents an SSO member that is a user: all constructor values go to SsoMember unchanged, and
 * IsUser always reports true.
 */
using System;
using ZalneZa.Common;


namespace ZalneZa.Repository.Metadata.Administration
{
  public sealed class SsoUser : SsoMember
  {
    #region Constructor

    public SsoUser(ObjectId providerType, String identifier, String name, String description) : base(providerType, identifier, name, description)
    {
    }

    #endregion

    #region SsoMember implementation

    public override bool IsUser
    {
      get { return true; }
    }

    #endregion
  }
}
