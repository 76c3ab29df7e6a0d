/*
 * Read-only pairing of a display name and an identifier, tagged with the kind of user or group it
 * names; only the constructor sets the properties.
 */
namespace ZalneZa.Repository.Core.Authentication
{
  internal class AuthorizationObject
  {
    public AuthorizationObject(string name, string identifier, AuthorizationObjectType type)
    {
      Name = name;
      Identifier = identifier;
      Type = type;
    }

    public string Name
    {
      get;
      private set;
    }

    public string Identifier
    {
      get;
      private set;
    }

    public AuthorizationObjectType Type
    {
      get;
      private set;
    }
  }
}
