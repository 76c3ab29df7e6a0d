/*
 * Wraps an SsoCustomGroup as an SsoObject so a group can be handled like any other SSO entry. Most
 * identity and state properties read straight through to the wrapped group on each access. IsUser,
 * IsBasic and IsLoggedIn are always false, and TypeDisplayName is the fixed text "Group". The icon
 * index and provider are kept from the constructor and returned unchanged. InitProperties builds
 * an empty property list, so a group exposes no properties.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tree;

namespace AlnoLix.Controls
  {
  /// <summary>
  /// Custom Group Sso Object
  /// </summary>
  public class CustomGroupSsoObject : SsoObject
    {
    #region Constructor

    /// <summary>
    /// Custom Group Sso Object
    /// </summary>
    /// <param name="customGroup">The Custom Group</param>
    public CustomGroupSsoObject(SsoCustomGroup customGroup, int smallIconIndex, SsoProviderWrapper provider)
      {
      // The group must not be null: no check is made here, and every forwarding getter below
      // dereferences it on each read.
      this.m_refSsoCustomGroup = customGroup;
      this.m_intSmallIconIndex = smallIconIndex;
      this.m_refSsoProviderWrapper = provider;
      }

    #endregion

    public override bool IsInitial
      {
      get { return this.m_refSsoCustomGroup.IsInitial; }
      }

    public override bool AccountDisabled
      {
      get { return this.m_refSsoCustomGroup.AccountDisabled; }
      }

    public override String Validity
      {
      get { return this.m_refSsoCustomGroup.Validity; }
      }

    public override bool IsStatic
      {
      get { return this.m_refSsoCustomGroup.IsStatic; }
      }

    public override Guid ID
      {
      get { return this.m_refSsoCustomGroup.ID; }
      }

    public override bool IsUser
      {
      // Fixed false, which separates groups from users for any code that branches on IsUser.
      get { return false; }
      }

    public override bool IsBasic
      {
      get { return false; }
      }

    public override String Name
      {
      get { return this.m_refSsoCustomGroup.Name; }
      }

    public override String Description
      {
      // A null description becomes String.Empty, so callers always get a string here; Name has no
      // such mapping and passes a null through.
      get { return this.m_refSsoCustomGroup.Description != null ? this.m_refSsoCustomGroup.Description : String.Empty; }
      }

    public override String TypeDisplayName
      {
      get { return "Group"; }
      }

    public override int SmallIconIndex
      {
      get { return this.m_intSmallIconIndex; }
      }

    public override Object DWCoreTreeNativeObject
      {
      // Returns the wrapped group itself, not a copy, giving callers the underlying object.
      get { return this.m_refSsoCustomGroup; }
      }

    public override bool IsLoggedIn
      {
      // A group is never reported as logged in; the user wrapper instead compares its ID with the
      // root's UserObjectID.
      get { return false; }
      }

    public override SsoProviderWrapper Provider
      {
      get { return this.m_refSsoProviderWrapper; }
      }


    #region Initialize Properties

    /// <summary>
    /// Initializes the Properties
    /// </summary>
    protected override void InitProperties()
      {
      // Build the list
      this.m_Properties = new SortedList<String, SsoProperty>();

      // There are no properties yet on groups in the object model
      }

    #endregion
    }
  }
