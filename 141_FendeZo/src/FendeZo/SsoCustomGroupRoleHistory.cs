/*
 * Exposes one stored older version of a group-role assignment as a read-only COM object.
 * RefreshMember copies the three Guid columns of a DataRow into private fields. Each getter first
 * loads through the base class GetMembers while Loaded is false, then returns its field as a
 * string.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace FendeZo
{
	#region <<-- History class SsoCustomGroupRoleHistory -->>
	/// <summary>
	/// This object defines a permission set for a Sso User
	/// </summary>
	[Guid("42178e75-3455-4d01-9f5e-a4f9c1c4ffd2")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("SsoCustomGroupRoleHistory containing an old version of SsoCustomGroupRole ")]
	public class SsoCustomGroupRoleHistory : HistoryBase
  {
    //************************************* OTM ***************************
    //*** this section was created using OTM - please only change between this comment and the custom code section ***
    // <--  backed properties-->
    private Guid m_ID;
    private Guid m_IDCombAuthObj;
    private Guid m_IDRole;
    // -->

    // constructor
    internal SsoCustomGroupRoleHistory(Root root, DataObjectBase Parent) : base(root, Parent)
    {}

    // internal methods
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      // Each column goes through DWConvertion.ToGuid, so the fields stay Guid values and are only
      // turned into text when a getter is read.
      m_ID=DWConvertion.ToGuid(dr["ID"]);
      m_IDCombAuthObj=DWConvertion.ToGuid(dr["IDCombAuthObj"]);
      m_IDRole=DWConvertion.ToGuid(dr["IDRole"]);
    }
    // -- Properties --
    #region properties code 
    [Description("ID of the object")]
    [DispId(100)]
    public string ID
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          // Guid.ToString gives the hyphenated 36-character form, so callers compare these ids as
          // strings in that form.
          return m_ID.ToString(); 
        }
        catch (Exception ex)
        {
          // Any failure, including one raised while loading, reaches the COM caller wrapped in a
          // COMTreeException.
          throw new COMTreeException(ex);
        }

      }
    }
    [DispId(110)]
    [Description("Referenced ID of the authentication objects")]
    public string IDCombAuthObj
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_IDCombAuthObj.ToString(); 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    [DispId(120)]
    [Description("Referenced ID of the role")]
    public string IDRole
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_IDRole.ToString(); 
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
