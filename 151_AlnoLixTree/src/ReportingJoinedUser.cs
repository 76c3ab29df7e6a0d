using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools.Log;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Member of collection of parent <see cref="Reporting"/> objects. 
	/// </summary>
	public class ReportingJoinedUser: DataObjectBase
	{

		#region Constants

		internal const string CLASSNAME  = "ReportingJoinedUser";
		internal const string OBJECT_TYPE  = "ReportingJoinedUser";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID  = "ID";
		internal const string MEMBER_IDREPORTING  = "IDReporting";
		internal const string MEMBER_IDORIGINALUSER  = "IDOriginalUser";
		internal const string MEMBER_IDMAPPEDUSER  = "IDMappedUser";

		#endregion


		#region Member variables

		//Internal variables for class members
		private Guid m_ID;
		private Guid m_IDReporting;
		private Guid m_IDOriginalUser;
		private Guid m_IDMappedUser;

		#endregion

		#region Property names

		/// <summary>Internal name for <see cref="ID"/> property</summary>
		public static string Property_ID{get{return MEMBER_ID;}}
		/// <summary>Internal name for <see cref="IDReporting"/> property</summary>
		public static string Property_IDReporting{get{return MEMBER_IDREPORTING;}}
		/// <summary>Internal name for <see cref="IDOriginalUser"/> property</summary>
		public static string Property_IDOriginalUser{get{return MEMBER_IDORIGINALUSER;}}
		/// <summary>Internal name for <see cref="IDMappedUser"/> property</summary>
		public static string Property_IDMappedUser{get{return MEMBER_IDMAPPEDUSER;}}

		#endregion

		#region Data

		/// <summary>
		/// These names must equal the column names read in RefreshMember and written in
		/// UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection retList = new StringCollection();
			retList.Add(MEMBER_ID);
			retList.Add(MEMBER_IDREPORTING);
			retList.Add(MEMBER_IDORIGINALUSER);
			retList.Add(MEMBER_IDMAPPEDUSER);
			return retList;
		}

		#endregion


		/// <summary>
		/// This constructor is used internally by the framework and should not be used directly.
		/// </summary>
		/// <param name="Parent">The parent collection</param>
		/// <param name="ReadOnly">A read-only flag</param>
		protected internal ReportingJoinedUser(DataCollectionBase Parent, bool ReadOnly): base(Parent , ReadOnly) {}

		#region Identification methods

		/// <summary>
		/// Returns unique member identification.
		/// </summary>
		public override Guid Identification() 
			=> m_ID;
		/// <summary>
		/// Setter for member identification.
		/// </summary>
		internal override void Identification(Guid ID) 
		{
			m_ID = ID;
		}


		/// <summary>
		/// Return the id member name.
		/// </summary>
		internal override string IdentificationColumn() 
			=> MEMBER_ID;
		/// <summary>
		/// Return dependency on SSO implementation.
		/// </summary>
		internal override bool IsSsoMember() 
			=> false;
		/// <summary> Multplie parent type </summary>
		internal override bool MultipleParentType() 
			=> true;
		/// <summary>
		/// Return the identification member name.
		/// </summary>
		public override string IdentificationName() 
			=> string.Empty;
		/// <summary>
		/// Return instance name.
		/// </summary>
		public override string ObjectType() 
			=> OBJECT_TYPE;

		/// <summary>
		/// Return instance name.
		/// </summary>
		public static string ObjectName() 
			=> CLASSNAME;

		/// <summary> Refresh cached collections. </summary>
		protected override void RefreshCollections() 
		{
		}

		/// <summary>
		/// IdName does not have to be unique.
		/// </summary>
		protected override bool MakeNameUnique() 
			=> false;	

		/// <summary><see cref="DataObjectBase.Clear()"/></summary>
		protected internal override void Clear() 
		{
			// The identification m_ID is kept; only the three reference ids go back to Guid.Empty.
			base.Clear();
			m_IDReporting = Guid.Empty;
			m_IDOriginalUser = Guid.Empty;
			m_IDMappedUser = Guid.Empty;
		}

		#endregion

		#region Private methods
		/// <summary>
		/// Every column is loaded at once by RefreshMember, and the lazy-loading hooks below do
		/// nothing.
		/// </summary>
		internal override bool SupportLazyLoading() 
			=> false;

		internal override void RefreshMember(DataRow dr) 
		{
			// All four columns must be present in the row. Each value is read as a string before
			// it is converted to a Guid.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDReporting = DWConvertion.ToGuid(dr[MEMBER_IDREPORTING].ToString());
			m_IDOriginalUser = DWConvertion.ToGuid(dr[MEMBER_IDORIGINALUSER].ToString());
			m_IDMappedUser = DWConvertion.ToGuid(dr[MEMBER_IDMAPPEDUSER].ToString());
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr) 
		{
			// Each slot is found by column name, so the array follows the table's column order,
			// not the order of DataMembers. DataColumnCollection.IndexOf returns -1 for a missing
			// column, and writing at -1 throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDREPORTING)] = m_IDReporting;
			arr[dt.Columns.IndexOf(MEMBER_IDORIGINALUSER)] = m_IDOriginalUser;
			arr[dt.Columns.IndexOf(MEMBER_IDMAPPEDUSER)] = m_IDMappedUser;
		}

		protected override void UpdateMemberFinished() 
		{

		}

		protected override void LoadLazy(DataRow dr , bool refresh) 
		{
			if (! IsValid) 
			{
			}
		}

		protected override void FreeUnchangedLazyProperties( bool recursive ) 
		{

		}		
		#endregion

		#region Update

		internal override bool UpdateWithChildCollections(bool recursive , bool throwException) 
		{
			// Only a valid member that is checked out or new is saved. In every other case this
			// reports success without writing. The recursive flag has no effect here.
			if (IsValid && (IsCheckedout || IsNew) && ! Update(throwException)) 
			{
				return false;
			}
			return true;
		}

		#endregion

		#region Public methods

		public Guid ID 
			=> m_ID;
		/// <summary>Collection of parent <see cref="ReportingJoinedUsers"/>, which contains this member.</summary>
		public ReportingJoinedUsers Parent 
			{get{OnAccess();return (ReportingJoinedUsers)m_Parent;}}
		/// <summary>Collection of object histories to the current member state.</summary>
		public ReportingJoinedUserHistories History 
		{
			get 
			{
				// A new history collection is created on every access; nothing is cached.
				ReportingJoinedUserHistories aux = Root().Factory.CreateReportingJoinedUserHistories(Root(), this);
				return aux;
			}
		}


		/// <summary>
		/// Returns or sets the value of <see cref="ReportingID"/> member in the database.
		/// </summary>
		/// <remarks>
		/// If the value of the member is not defined yet it returns <c>Guid.Empty</c>.
		/// </remarks>
		public Guid ReportingID
		{
			get 
			{
				return m_IDReporting;
			}
			// This writes the field directly. It skips CanChange and SetChanged, so the member is
			// not marked changed.
			internal set 
			{
				m_IDReporting = value;
			}
		}

		public Reporting Reporting
		{
			get 
			{
				// The root cache is tried first. If the cached object is missing or is not a
				// Reporting, the report is loaded through an ID filter with the id upper-cased. An
				// empty id throws instead of returning null.
				if (m_IDReporting != Guid.Empty) 
				{
					ITreeBase ret = Root().Cache.GetObject(m_IDReporting);
					if (ret is Reporting) 
					{
						return (Reporting)ret;
					}
					Reportings cret = Root().Factory.CreateReportings(null , IsReadOnly);
					cret.Init(WC_PREFIX + "ID='" + m_IDReporting.ToString().ToUpper() +"'");
					return cret[m_IDReporting];
				}
				else 
				{
					throw new EmptyMemberPropertyException(ObjectType() , Identification() , "Reporting");
				}
			}
			set 
			{
				// OnAccess runs only when the root allows setters to refresh. When CanChange(true)
				// is false, nothing is assigned.
				if (Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true)) 
				{
					if (value != null) 
					{
						// Only an object under the same root is accepted; one from another root
						// throws with both CosID values. SetChanged runs only after a successful
						// assignment.
						if (ReferenceEquals(this.Root(), value.Root())) 
						{
							m_IDReporting = value.Identification();
						}
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root , ObjectType() , Root().CosID , value.Root().CosID);
						}
					}
					else 
					{
						throw new DWCoreEmptyArgumentException("Reporting");
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets the value of <see cref="IDOriginalUserID"/> member in the database.
		/// </summary>
		/// <remarks>
		/// If the value of the member is not defined yet it returns <c>Guid.Empty</c>.
		/// </remarks>
		public Guid IDOriginalUserID
		{
			get 
			{
				return m_IDOriginalUser;
			}
			internal set 
			{
				m_IDOriginalUser = value;
			}
		}

		/// <summary>
		/// Same lookup and setter rules as Reporting, applied to AuthorizationObject.
		/// </summary>
		public AuthorizationObject IDOriginalUser
		{
			get 
			{
				if (m_IDOriginalUser != Guid.Empty) 
				{
					ITreeBase ret = Root().Cache.GetObject(m_IDOriginalUser);
					if (ret is AuthorizationObject) 
					{
						return (AuthorizationObject)ret;
					}
					AuthorizationObjects cret = Root().Factory.CreateAuthorizationObjects(null , IsReadOnly);
					cret.Init(WC_PREFIX + "ID='" + m_IDOriginalUser.ToString().ToUpper() +"'");
					return cret[m_IDOriginalUser];
				}
				else 
				{
					throw new EmptyMemberPropertyException(ObjectType() , Identification() , MEMBER_IDORIGINALUSER);
				}
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true)) 
				{
					if (value != null) 
					{
						if (ReferenceEquals(this.Root(), value.Root())) 
						{
							m_IDOriginalUser = value.Identification();
						}
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root , ObjectType() , Root().CosID , value.Root().CosID);
						}
					}
					else 
					{
						throw new DWCoreEmptyArgumentException(MEMBER_IDORIGINALUSER);
					}
					SetChanged();
				}
			}
		}

		/// <summary>
		/// Returns or sets the value of <see cref="IDMappedUserID"/> member in the database.
		/// </summary>
		/// <remarks>
		/// If the value of the member is not defined yet it returns <c>Guid.Empty</c>.
		/// </remarks>
		public Guid IDMappedUserID
		{
			get 
			{
				return m_IDMappedUser;
			}
			internal set 
			{
				m_IDMappedUser = value;
			}
		}

		/// <summary>
		/// Same lookup and setter rules as Reporting, applied to AuthorizationObject.
		/// </summary>
		public AuthorizationObject IDMappedUser
		{
			get 
			{
				if (m_IDMappedUser != Guid.Empty) 
				{
					ITreeBase ret = Root().Cache.GetObject(m_IDMappedUser);
					if (ret is AuthorizationObject) 
					{
						return (AuthorizationObject)ret;
					}
					AuthorizationObjects cret = Root().Factory.CreateAuthorizationObjects(null , IsReadOnly);
					cret.Init(WC_PREFIX + "ID='" + m_IDMappedUser.ToString().ToUpper() +"'");
					return cret[m_IDMappedUser];
				}
				else 
				{
					throw new EmptyMemberPropertyException(ObjectType() , Identification() , MEMBER_IDMAPPEDUSER);
				}
			}
			set 
			{
				if (Root().AllowSetterToRefreshMember) 
				{
					OnAccess();
				}
				if (CanChange(true)) 
				{
					if (value != null) 
					{
						if (ReferenceEquals(this.Root(), value.Root())) 
						{
							m_IDMappedUser = value.Identification();
						}
						else 
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root , ObjectType() , Root().CosID , value.Root().CosID);
						}
					}
					else 
					{
						throw new DWCoreEmptyArgumentException(MEMBER_IDMAPPEDUSER);
					}
					SetChanged();
				}
			}
		}
		#endregion
	}
}
