using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace FendeZo
{
	#region <<-- History class ProjectRegisterredRolePermissionHistory -->>
	/// <summary>
	/// This class defines the assignment of registerred application and the role of the user
	/// </summary>
	[Guid("9af5e920-058f-4210-8158-6f90ecb36b40")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Description("ProjectRegisterredRolePermissionHistory containing an old version of ProjectRegisterredRolePermission ")]
	public class ProjectRegisterredRolePermissionHistory : HistoryBase
  {
    //************************************* OTM ***************************
    //*** this section was created using OTM - please only change between this comment and the custom code section ***
    // <--  backed properties-->
    private Guid m_ID;
    private Guid m_IDRolePerm;
    private Guid m_IDRegisterredApplication;
    // -->

    // constructor
    internal ProjectRegisterredRolePermissionHistory(Root root, DataObjectBase Parent) : base(root, Parent)
    {}

    // internal methods
    internal override void RefreshMember(System.Data.DataRow dr)
    {
      // All three columns go through DWConvertion.ToGuid, so this snapshot holds only ids. The
      // referenced role permission and application are not loaded.
      m_ID=DWConvertion.ToGuid(dr["ID"]);
      m_IDRolePerm=DWConvertion.ToGuid(dr["IDRolePerm"]);
      m_IDRegisterredApplication=DWConvertion.ToGuid(dr["IDRegisterredApplication"]);
    }
    // -- Properties --
    #region properties code 
    /// <summary>
    /// Unique ID of this object 
    /// </summary>
    [Description("ID of the object")]
    [DispId(110)]
    public string ID
    {	
      // Each getter loads the members on first access and wraps any failure in COMTreeException.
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
    /// DispIds here start at 110; COM clients binding by id rely on these numbers, so they must
    /// stay fixed.
    /// </summary>
    [DispId(120)]
    [Description("referenced id of the project or model role permission object")]
    public string IDRolePerm
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          // Returned in the default hyphenated Guid form, 36 characters long.
          return m_IDRolePerm.ToString(); 
        }
        catch (Exception ex)
        {
          throw new COMTreeException(ex);
        }

      }
    }
    /// <summary>
    /// Reference of the registerred application
    /// </summary>
    [DispId(130)]
    [Description("ID of referenced Registerred Application object")]
    public string IDRegisterredApplication
    {	
      get 
      {
        try
        {
          if (!Loaded) 
            GetMembers();
          return m_IDRegisterredApplication.ToString(); 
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
