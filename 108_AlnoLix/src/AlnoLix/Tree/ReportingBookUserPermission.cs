/*
 * A persisted record that ties a reporting book, an authorization object and a permission together
 * by Guid. RefreshMember reads the four Guid columns from a data row, and UpdateMember writes them
 * back into a row array by column position. Each navigation property resolves its Guid through the
 * root cache first and falls back to a one-row query. Each setter stores only the referenced
 * object's identification and marks the record changed. The stored Guids use Guid.Empty to mean
 * unset.
 */
using System;
using System.Data;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;

namespace AlnoLix.Tree 
{
	public class ReportingBookUserPermission : DataObjectBase
	{
		internal const string CLASSNAME = "ReportingBookUserPermission";
		/// <summary>
		/// ObjectType and ObjectName report this value, which differs from CLASSNAME.
		/// </summary>
		internal const string OBJECT_TYPE = "ReportingObjectUserPermission";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDFOLDERREPORT = "IDFolderReport";
		internal const string MEMBER_IDAUTHORIZATIONOBJECT = "IDAuthorizationObject";
		internal const string MEMBER_IDPERMISSION = "IDPermission";

		private ZalneZa.Common.ObjectId _id;
	
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDFolderReport { get { return MEMBER_IDFOLDERREPORT; } }
		public static string Property_IDAuthorizationObject { get { return MEMBER_IDAUTHORIZATIONOBJECT; } }
		public static string Property_IDPermission { get { return MEMBER_IDPERMISSION; } }

		/// <summary>
		/// These are the same column names that RefreshMember reads and UpdateMember writes.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() { ReportingBookUserPermission.MEMBER_ID, MEMBER_IDFOLDERREPORT, MEMBER_IDAUTHORIZATIONOBJECT, MEMBER_IDPERMISSION };
		}

		private System.Guid     m_ID;
		private System.Guid     m_IDFolderReport;
		private System.Guid     m_IDAuthorizationObject;
		private System.Guid     m_IDPermission;
		

		protected internal ReportingBookUserPermission(DataCollectionBase<ReportingBookUserPermission> Parent, bool ReadOnly) : base(Parent, ReadOnly) {}

		public override System.Guid Identification() { return m_ID; }
		internal override void Identification(System.Guid ID) { m_ID = ID; }
		internal override string IdentificationColumn() { return MEMBER_ID; }
		internal override bool IsSsoMember() { return false; }
		internal override bool MultipleParentType() { return true;}
		/// <summary>
		/// The record has no name column, so the identification name is always empty.
		/// </summary>
		public override string IdentificationName() { return ""; }
		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }

		protected override void RefreshCollections()
		{
			if(this.ID == Guid.Empty)
			{
				return;
			}
		}


		protected override bool MakeNameUnique() { return false; }

		/// <summary>
		/// Resets the three reference Guids to Empty after the base reset; m_ID is left as it is.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			// init members
			m_IDFolderReport = System.Guid.Empty;
			m_IDAuthorizationObject = System.Guid.Empty;
			m_IDPermission = System.Guid.Empty;
		}

		internal override bool SupportLazyLoading() { return false; } 

		/// <summary>
		/// Each column goes through its string form into DWConvertion.ToGuid.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDFolderReport = DWConvertion.ToGuid(dr[MEMBER_IDFOLDERREPORT].ToString());
			m_IDAuthorizationObject = DWConvertion.ToGuid(dr[MEMBER_IDAUTHORIZATIONOBJECT].ToString());
			m_IDPermission = DWConvertion.ToGuid(dr[MEMBER_IDPERMISSION].ToString());
		}

		/// <summary>
		/// Values are placed by their column index in dt, so the array follows the table layout and
		/// not the DataMembers order. A missing column gives index -1, and that assignment throws.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDFOLDERREPORT)] = m_IDFolderReport;
			arr[dt.Columns.IndexOf(MEMBER_IDAUTHORIZATIONOBJECT)] = m_IDAuthorizationObject;
			arr[dt.Columns.IndexOf(MEMBER_IDPERMISSION)] = m_IDPermission;

		}
		protected override void UpdateMemberFinished(){}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) { }

		/// <summary>
		/// There are no child collections to save. The record is written only when it is valid and
		/// either checked out or new, and the method returns false only when that write fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				if(IsCheckedout || IsNew)
				{
					if(!this.Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}
		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid ID 
		{
			get { return m_ID; }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public ZalneZa.Common.ObjectId Oid 
		{
			// Built from m_ID on first read and then reused.
			get { return _id ?? (_id = new ZalneZa.Common.ObjectId(m_ID)); }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public ReportingBookUserPermissionHistories History 
		{
			// Every read asks the factory for a fresh history collection.
			get { ReportingBookUserPermissionHistories h = this.Root().Factory.CreateReportingBookUserPermissionHistories(this.Root(), this); return h; } 
		}

		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid ReportingBookID 
		{ 
			// Backs the IDFolderReport column.
			get { return m_IDFolderReport; } 
			internal  set { m_IDFolderReport = value; }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public ReportingBook ReportingBook 
		{ 
			// A cached object of another type counts as a miss. A miss builds a new collection
			// filtered by ID equal to the upper-cased Guid text and indexes it by that Guid. An
			// Empty Guid throws EmptyMemberPropertyException.
			get
			{
				if(m_IDFolderReport != System.Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDFolderReport);
					if(o is ReportingBook)
					{
						return (ReportingBook) o;
					}
					else
					{
						ReportingBooks l = this.Root().Factory.CreateReportingBooks(null, this.IsReadOnly);
						l.Init(WC_PREFIX + "ID='" + m_IDFolderReport.ToString().ToUpper() + "'");
						return l[m_IDFolderReport];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ReportingBook");
				}
			} 
			// Refreshes first only when the root allows setters to do so. When CanChange returns
			// false, nothing is stored or marked. A null value throws, and a value from another
			// root throws with both roots' CosID values.
			set 
			{ 
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}				
				if(CanChange(true))
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
						{
							m_IDFolderReport = value.Identification();
							}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
								ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ReportingBook");
					}
					SetChanged();
					
				}
			}
		}

		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid AuthorizationObjectID 
		{ 
			get { return m_IDAuthorizationObject; } 
			internal  set { m_IDAuthorizationObject = value; }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public AuthorizationObject AuthorizationObject 
		{ 
			// Resolves the object the same way as ReportingBook, against authorization objects.
			get
			{
				if(m_IDAuthorizationObject != System.Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDAuthorizationObject);
					if(o is AuthorizationObject)
					{
						return (AuthorizationObject) o;
					}
					else
					{
						AuthorizationObjects l = this.Root().Factory.CreateAuthorizationObjects(null, this.IsReadOnly);
						l.Init(WC_PREFIX + "ID='" + m_IDAuthorizationObject.ToString().ToUpper() + "'");
						return l[m_IDAuthorizationObject];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "AuthorizationObject");
				}
			} 
			// Follows the same rules as the ReportingBook setter, with the same null and root
			// checks.
			set 
			{ 
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}				
				if(CanChange(true))
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
						{
							m_IDAuthorizationObject = value.Identification();
							}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
								ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("AuthorizationObject");
					}
					SetChanged();
					
				}
			}
		}

		/// <summary>
		///  member accessors
		///</summary>
		public System.Guid PermissionID 
		{ 
			get { return m_IDPermission; } 
			internal  set { m_IDPermission = value; }
		}
		/// <summary>
		///  member accessors
		///</summary>
		public Permission Permission 
		{ 
			// Resolves the object the same way as ReportingBook, against permissions.
			get
			{
				if(m_IDPermission != System.Guid.Empty)
				{
					ITreeBase o = this.Root().Cache.GetObject(m_IDPermission);
					if(o is Permission)
					{
						return (Permission) o;
					}
					else
					{
						Permissions l = this.Root().Factory.CreatePermissions(null, this.IsReadOnly);
						l.Init(WC_PREFIX + "ID='" + m_IDPermission.ToString().ToUpper() + "'");
						return l[m_IDPermission];
					}
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "Permission");
				}
			} 
			// Follows the same rules as the ReportingBook setter, with the same null and root
			// checks.
			set 
			{ 
				if(this.Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}				
				if(CanChange(true))
				{
					if(value != null)
					{
						if(this.Root() == value.Root())
						{
							m_IDPermission = value.Identification();
							}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, 
								ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("Permission");
					}
					SetChanged();
					
				}
			}
		}
	}
}
