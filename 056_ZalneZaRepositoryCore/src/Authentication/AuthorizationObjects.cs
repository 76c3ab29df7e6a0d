/*
 * An ArrayList whose indexer casts each element to AuthorizationObject, with typed Add and Remove
 * overloads for use inside the assembly alongside ArrayList's own methods.
 */
using System.Collections;

namespace ZalneZa.Repository.Core.Authentication
{
  internal class AuthorizationObjects : ArrayList
  {
    public new AuthorizationObject this[int index]
    {
      get { return (AuthorizationObject)base[index]; }
    }

    internal void Add(AuthorizationObject authoObject)
    {
      base.Add(authoObject);
    }

    internal void Remove(AuthorizationObject authoObject)
    {
      base.Remove(authoObject);
    }
  }
}
