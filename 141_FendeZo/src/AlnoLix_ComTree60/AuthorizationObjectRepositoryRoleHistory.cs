#pragma warning disable 1591
using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix_ComTree60
{
	/// <summary>
	/// AuthorizationObjectRepositoryRoleHistory containing an old version of AuthorizationObjectRepositoryRole 
	/// </summary>
	[Guid("37d0c416-73b2-477f-83c4-802f8da3e4d1")]
	[Description("AuthorizationObjectRepositoryRoleHistory containing an old version of AuthorizationObjectRepositoryRole ")]
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class AuthorizationObjectRepositoryRoleHistory:HistoryBase
	{
		#region internal member variables

		private System.Guid m_ID;
		private System.Guid	m_IDRepositoryRole;
		private System.Guid	m_IDAuthorizationObject;

		#endregion internal member variables

		#region contructor

		/// <summary>
		/// 
		/// </summary>
		/// <param name="root"></param>
		/// <param name="Parent"></param>
		internal AuthorizationObjectRepositoryRoleHistory(Root root, DataObjectBase Parent): base(root, Parent)
		{
		}
		#endregion contructor

		#region internal methods

		internal override void RefreshMember(DataRow dr)
		{
			// All three columns go through ToGuid with no DBNull check of their own.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDRepositoryRole = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDRepositoryRole"]);
			m_IDAuthorizationObject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDAuthorizationObject"]);
			
		}
		#endregion internal methods
		#region member properties

		/// <summary>
		/// ID of the object
		/// </summary>
		[DispId(100)]
		[Description("ID of the object")]
		public string ID {
			get {
				try {
					// The row is loaded on the first access to any property. Later reads return
					// the cached values without touching the database.
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}
					return m_ID.ToString();

				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion member properties
		#region IDRepositoryRole reference

		/// <summary>
		/// Memberproperty IDRepositoryRole is the Id of object RepositoryRole
		/// </summary>
		[DispId(110)]
		[Description("Referenced ID of the repository role")]
		public string IDRepositoryRole {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_IDRepositoryRole.ToString();
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion
		#region IDAuthorizationObject reference

		/// <summary>
		/// Memberproperty IDAuthorizationObject is the Id of object AuthorizationObject
		/// </summary>
		[DispId(120)]
		[Description("Referenced ID of the authorization object")]
		public string IDAuthorizationObject {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_IDAuthorizationObject.ToString();
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion


	}
}
