/*
 * Holds one stored older version of an SSO custom user as a read-only COM object with seven
 * values. RefreshMember fills the private fields from a DataRow. Every getter calls the base class
 * GetMembers first while Loaded is false, so the first read triggers the load. Failures in a
 * getter are rethrown wrapped in a COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace FendeZo
{
	#region <<-- History class SsoCustomUserHistory -->>
	/// <summary>
	/// This class defines the custom user.
	/// </summary>
	[Guid("066f31dd-8499-4878-8fef-2f1c11b5ee92")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("SsoCustomUserHistory containing an old version of SsoCustomUser ")]
	public class SsoCustomUserHistory : HistoryBase
  {
    //************************************* OTM ***************************
    //*** this section was created using OTM - please only change between this comment and the custom code section ***
    // <--  backed properties-->
    private Guid m_ID;
    /// <summary>
    /// SSOType is kept as a Guid and handed out by its getter as a string. Name, Description,
    /// Identifier and Validity stay strings, and AccountDisabled stays a bool.
    /// </summary>
    private Guid m_SSOType;
    private string m_Name;
    private string m_Description;
    private string m_Identifier;
    private bool m_AccountDisabled;
    private string m_Validity;
    // -->

    // constructor
    internal SsoCustomUserHistory(Root root, DataObjectBase Parent) : base(root, Parent)
    {}

    // internal methods
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      m_ID=DWConvertion.ToGuid(dr["ID"]);
      m_SSOType=DWConvertion.ToGuid(dr["SSOType"]);
      // Name and Identifier are cast straight to string, so these columns must hold a value: a
      // DBNull there makes the cast throw InvalidCastException.
      m_Name=(string) dr["Name"];
      // Description and Validity may be DBNull; that case is stored as null, so their getters
      // return null instead of throwing.
      if (dr["Description"] is System.DBNull)
        m_Description=null;
      else 
        m_Description= (string) dr["Description"];
      m_Identifier=(string) dr["Identifier"];
      // The flag goes through DWConvertion.ToBoolean instead of a direct cast, like the Guid
      // columns.
      m_AccountDisabled=DWConvertion.ToBoolean(dr["AccountDisabled"]);
      if (dr["Validity"] is System.DBNull)
        m_Validity=null;
      else 
        m_Validity= (string) dr["Validity"];
    }
    // -- Properties --
    #region properties code 
    [DispId(100)]
    [Description("ID of the custom user")]
    public string ID
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_ID.ToString(); 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    /// <summary>
    /// COM clients bind by dispatch id, not by declaration order, so SSOType keeps 140 even though
    /// it is declared second.
    /// </summary>
    [DispId(140)]
    [Description("type of the custom SSO provider")]
    public string SSOType
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_SSOType.ToString(); 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    [DispId(110)]
    [Description("Unique Name of the custom user")]
    public string Name
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_Name; 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    [DispId(120)]
    [Description("Description of the custom user")]
    public string Description
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_Description; 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    [DispId(130)]
    [Description("String identifier delivered by the sso provider")]
    public string Identifier
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_Identifier; 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    [DispId(150)]
    [Description("If set to true, the account is disabled.")]
    public bool AccountDisabled
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_AccountDisabled; 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    /// <summary>
    /// The value is returned as the raw stored text; no XML is parsed or checked on this path, and
    /// null means the row had no Validity.
    /// </summary>
    [DispId(160)]
    [Description("Contains Xml structure defining the validity of the object, otherwise null.")]
    public string Validity
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_Validity; 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    #endregion
  }
	#endregion
}
