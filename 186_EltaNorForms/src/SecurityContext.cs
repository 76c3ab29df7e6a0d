/*
 * Wraps a secured entity and its permission set for a form, and tracks whether those permissions
 * are inherited from a parent object. Adding or removing a permission first turns inherited
 * permissions into the entity's own: a new set from CreateOwnPermissions receives each old
 * permission the object still offers, and the inheritance link is dropped.
 */
using AlnoLix.ObjectModel;
using EltaNor.SecurityObjectModel;

namespace EltaNor.Forms
{
  //Это внутренний класс для формы, который заменяет сложные определения (IRepositoryObject, ISecurityEntity, IEntityPermissions).
  internal abstract class SecurityContext
  {
    protected IObjectPermissions objectPermissions;
    protected IEntityPermissions permissions;
    protected INamedRepositoryObject securityParent;

    public abstract int Icon { get; }
    protected abstract IEntityPermissions CreateOwnPermissions();

    protected SecurityContext(IObjectPermissions op, ISecurityEntity entity, IEntityPermissions perms)
    {
      objectPermissions = op;
      Entity = entity;
      permissions = perms;
    }


    public ISecurityEntity Entity { get; private set; }

    public IEntityPermissions Permissions
    {
      get { return permissions; }
    }

    public bool Inherits
    {
      get { return securityParent != null; }
    }

    public INamedRepositoryObject InheritFrom
    {
      get { return securityParent; }
    }

    /// <summary>The name of the object the permissions are inherited from; empty for own permissions.</summary>
    public string InheritFromName
    {
      get { return securityParent != null ? LVHelper.GetRepositoryObjectName(securityParent) : string.Empty; }
    }

    public bool AddPermission(IPermission permission)
    {
      AssureOwnPermissions();
      return permissions.Add(permission);
    }

    public bool RemovePermission(IPermission permission)
    {
      AssureOwnPermissions();
      return permissions.Delete(permission);
    }

    private void AssureOwnPermissions()
    {
      if (securityParent != null)
      {
        IPermissions oldPerms = permissions.Permissions;
        IPermissions objPerms = objectPermissions.AvailablePermissions;
        permissions = CreateOwnPermissions();
        foreach (IPermission p in oldPerms)
        {
          // Inherited permissions that the object does not offer are left out of the own set.
          if (objPerms[p.ID] != null)
            permissions.Add(p);
        }
        securityParent = null;
      }
      else if (permissions == null)
        permissions = CreateOwnPermissions();
    }
  }
}
