/*
 * Holds one historical row of an authorization setting value and exposes its four columns to COM
 * clients as read-only strings. RefreshMember copies the columns of a DataRow into private fields.
 * Each getter calls GetMembers first when Loaded is false and only then returns the stored field.
 * Any exception raised while loading or reading is rethrown wrapped in a COMTreeException.
 */
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;

namespace FendeZo
{
  /// <summary>
  /// This is the type class of the AuthorizationSettingValueHistory object.
  /// </summary>
  [ComVisible(true)]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  [Guid("3bee6b0f-3398-47b4-a66b-fe377ff43b5f")]
  [Description("AuthorizationSettingValueHistory containing an old version of AuthorizationSettingValue ")]
  public class AuthorizationSettingValueHistory : HistoryBase
  {
    /// <summary>
    /// Only RefreshMember sets these Guid fields, and the getters turn them into text with
    /// Guid.ToString, which gives the 36-character hyphenated form.
    /// </summary>
    private System.Guid m_ID;
    private System.Guid m_IDSetting;
    private System.Guid m_IDAuthorizationObject;
    private string m_Value;

    internal
    AuthorizationSettingValueHistory(Root root, DataObjectBase Parent)
      : base(root, Parent)
    {
    }

    internal override void RefreshMember(DataRow dr)
    {
      //default RefreshMember command
      m_ID = DWConvertion.ToGuid(dr["ID"]);
      m_IDSetting = DWConvertion.ToGuid(dr["IDSetting"]);
      m_IDAuthorizationObject = DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
      // Value is the only column checked for DBNull, which becomes a null string; anything else is
      // cast directly, so a non-string column would throw InvalidCastException here.
      if (!(dr["Value"] is System.DBNull))
        m_Value = (string)dr["Value"];
      else
        m_Value = null;
    }

    #region Interface COM members
    /// <summary>
    /// Returns the ID of the AuthorizationSettingValue
    /// </summary>
    public string ID
    {
      [Description("ID of the authorization setting value")]
      [DispId(100)]
      get
      {
        try
        {
          // When Loaded is false, GetMembers runs before the field is read, so no getter returns
          // the fields without that call having been made.
          if (Loaded == false)
            GetMembers();

          return m_ID.ToString();
        }
        catch (Exception e)
        {
          throw new COMTreeException(e);
        }
      }
    }


    /// <summary>
    /// Returns the ID of the parent setting
    /// </summary>
    public string IDSetting
    {
      [Description("Referenced ID of the parent setting")]
      [DispId(110)]
      get
      {
        try
        {
          if (Loaded == false)
            GetMembers();

          return m_IDSetting.ToString();
        }
        catch (Exception e)
        {
          throw new COMTreeException(e);
        }
      }
    }


    /// <summary>
    /// References the users or groups from the ssoauthenticationobject bases objects
    /// </summary>
    /// <remarks></remarks>
    public string IDAuthorizationObject
    {
      [DispId(120)]
      [Description("Referenced ID of custom or manual authentication object user or group")]
      get
      {
        try
        {
          if (Loaded == false)
            GetMembers();

          return m_IDAuthorizationObject.ToString();
        }
        catch (Exception e)
        {
          throw new COMTreeException(e);
        }
      }
    }

    /// <summary>
    /// Returns the value
    /// </summary>
    public string Value
    {
      [DispId(130)]
      [Description("Value of the setting")]
      get
      {
        try
        {
          if (Loaded == false)
            GetMembers();

          // Unlike the ID getters, this one can return null, which mirrors a DBNull column.
          return m_Value;
        }
        catch (Exception e)
        {
          throw new COMTreeException(e);
        }
      }
    }

    #endregion
  }
  // EO AuthorizationSettingValueHistory
}
