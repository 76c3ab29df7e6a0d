/*
 * Wraps an SsoCustomUser as an SsoObject. Identity and state properties read through to the
 * wrapped user, IsUser is fixed true and TypeDisplayName is "User". IsLoggedIn compares this
 * user's ID with the UserObjectID of the object tree's root. InitProperties builds a name-sorted
 * list with one SsoProperty for each definition in the "User Property" definition set, pairing it
 * with the user's stored value for that definition, or with null when there is none.
 */
using System;
using System.Collections.Generic;
using AlnoLix.Tree;

namespace AlnoLix.Controls
  {
  /// <summary>
  /// Custom User Sso Object
  /// </summary>
  public class CustomUserSsoObject : SsoObject
    {
    #region Constructor

    /// <summary>
    /// Custom User Sso Object
    /// </summary>
    /// <param name="customUser">The Custom User</param>
    public CustomUserSsoObject(SsoCustomUser customUser, int smallIconIndex, SsoProviderWrapper provider)
      {
      // The user must not be null for the forwarding getters, which dereference it on every read.
      this.m_refSsoCustomUser = customUser;
      this.m_intSmallIconIndex = smallIconIndex;
      this.m_refSsoProviderWrapper = provider;
      }

    #endregion

    public override bool IsStatic
      {
      get { return this.m_refSsoCustomUser.IsStatic; }
      }

    public override bool IsInitial
      {
      get { return this.m_refSsoCustomUser.IsInitial; }
      }

    public override bool AccountDisabled
      {
      get { return this.m_refSsoCustomUser.AccountDisabled; }
      }

    public override String Validity
      {
      get { return this.m_refSsoCustomUser.Validity; }
      }

    public override Guid ID
      {
      get { return this.m_refSsoCustomUser.ID; }
      }

    public override bool IsUser
      {
      get { return true; }
      }

    public override bool IsBasic
      {
      get { return false; }
      }

    public override String Name
      {
      get { return this.m_refSsoCustomUser.Name; }
      }

    public override String Description
      {
      get { return this.m_refSsoCustomUser.Description != null ? this.m_refSsoCustomUser.Description : String.Empty; }
      }

    public override String TypeDisplayName
      {
      get { return "User"; }
      }

    public override int SmallIconIndex
      {
      get { return this.m_intSmallIconIndex; }
      }

    public override Object DWCoreTreeNativeObject
      {
      get { return this.m_refSsoCustomUser; }
      }

    public override bool IsLoggedIn
      {
      // Casts the wrapped user to DataObjectBase to reach Root(); the cast throws if the native
      // object is not one. The result is true only when the root's UserObjectID equals this user's
      // ID.
      get { return ((DataObjectBase)this.DWCoreTreeNativeObject).Root().UserObjectID == ID ? true : false; }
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
      // Extract property parameters
      if (this.m_refSsoCustomUser != null)
        {
        // Get the definition sets
        SsoPropertyDefinitionSets refSsoPropertyDefinitionSets = this.m_refSsoCustomUser.Root().SsoManagement.SsoPropertyDefinitionSets;
        // Check presence
        if (refSsoPropertyDefinitionSets.ContainsName("User Property") == true)
          {
          // Get definitions
          SsoPropertyDefinitions refSsoPropertyDefinitions = refSsoPropertyDefinitionSets["User Property"].SsoPropertyDefinitions;
          // One property is added per definition, whether or not the user has a value. Example:
          // three definitions and values for two of them give three properties, one holding null.
          for (int intDefIndex = 0; intDefIndex < refSsoPropertyDefinitions.Count; intDefIndex++)
            {
            // Get the definition
            SsoPropertyDefinition refSsoPropertyDefinition = refSsoPropertyDefinitions[intDefIndex];
            // Build the value
            Object objPropValue = null;
            // The value scan does not stop at the first match, so if several values share this
            // definition ID, the last matching one wins.
            for (int intValIndex = 0; intValIndex < this.m_refSsoCustomUser.SsoCustomUserPropertyValues.Count; intValIndex++)
              {
              // Values are matched to definitions by definition ID, not by name; the property is
              // then keyed by the definition's name.
              if (this.m_refSsoCustomUser.SsoCustomUserPropertyValues[intValIndex].SsoPropertyDefinitionID == refSsoPropertyDefinition.ID)
                {
                // Handle the types
                switch (refSsoPropertyDefinition.SsoPropertyDataTypeEnum)
                  {
                  // The definition's data type, not the value, decides which field is read:
                  // StringValue, XmlValue or BinaryValue.
                  case ESsoPropertyDataType.String:
                    objPropValue = this.m_refSsoCustomUser.SsoCustomUserPropertyValues[intValIndex].StringValue;
                    break;
                  case ESsoPropertyDataType.Xml:
                    objPropValue = this.m_refSsoCustomUser.SsoCustomUserPropertyValues[intValIndex].XmlValue;
                    break;
                  case ESsoPropertyDataType.Binary:
                    objPropValue = this.m_refSsoCustomUser.SsoCustomUserPropertyValues[intValIndex].BinaryValue;
                    break;
                  default:
                    // Inside a switch in a loop, continue moves to the next value, leaving
                    // objPropValue at its earlier match or null.
                    continue;
                  }
                }
              }
            // Add sso property
            this.m_Properties.Add(refSsoPropertyDefinition.Name, new SsoProperty(refSsoPropertyDefinition, objPropValue));
            }
          }
        }
      }

    #endregion
    }
  }
