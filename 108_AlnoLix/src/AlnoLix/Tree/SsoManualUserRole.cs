/*
 * Represents one assignment of an SSO role to a manual SSO user, stored as three Guid columns: its
 * own ID, the user's ID in IDCombAuthObj and the role's ID in IDRole. RefreshMember fills the
 * fields from a data row, and UpdateMember writes them back into a row array. Both use the column
 * names that DataMembers and the Property_ accessors expose. The SsoManualUser and SsoRole
 * properties resolve the stored IDs into objects, first through the root's cache and then through
 * a freshly loaded collection. Their setters pass through CanChange and SetChanged, so edits are
 * tracked.
 */
using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Data;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for SsoManualUserRole.
	/// </summary>
	public class SsoManualUserRole : DataObjectBase
	{
		/// <summary>
		/// CLASSNAME and OBJECT_TYPE differ. ObjectType and ObjectName return the OBJECT_TYPE text,
		/// not the class name.
		/// </summary>
		internal const string CLASSNAME = "SsoManualUserRole";
		internal const string OBJECT_TYPE = "SsoRoleAuthenticationObj";
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDCOMBAUTHOBJ = "IDCombAuthObj";
		internal const string MEMBER_IDROLE = "IDRole";
		private ObjectId _id;
		private System.Guid m_ID;
		private System.Guid m_IDCombAuthObj;
		private System.Guid m_IDRole;


		/// <summary>Column name of ID.</summary>
		/// <value>ID</value>
		public static string Property_ID
		{
			get
			{
				return SsoManualUserRole.MEMBER_ID;
			}
		}


		/// <summary>Column name of SsoManualUserID.</summary>
		/// <value>IDCombAuthObj</value>
		public static string Property_IDCombAuthObj
		{
			get
			{
				return SsoManualUserRole.MEMBER_IDCOMBAUTHOBJ;
			}
		}


		/// <summary>Column name of SsoRoleID.</summary>
		/// <value>IDRole</value>
		public static string Property_IDRole
		{
			get
			{
				return SsoManualUserRole.MEMBER_IDROLE;
			}
		}


		/// <summary>
		/// Gets the data members of the object.
		/// </summary>
		/// <returns>StringCollection</returns>
		internal override StringCollection DataMembers()
		{
			// Lists the same three columns that RefreshMember reads and UpdateMember writes. Keep
			// all three places in step when adding a column.
			return new StringCollection
			{
				"ID",
				"IDCombAuthObj",
				"IDRole"
			};
		}


		/// <summary>NOT FOR PUBLIC USE. Use DWPhysicalRoot.GetNewObject(Type). Initializes a new instance of the <see cref="SsoManualUserRole" /> class.</summary>
		/// <param name="Parent">The parent collection of the member.</param>
		/// <param name="ReadOnly">Determines whether the member is read only.</param>
		protected internal SsoManualUserRole(DataCollectionBase<SsoManualUserRole> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}


		/// <summary>Gets the IDObj of the object.</summary>
		/// <returns>Guid</returns>
		public override System.Guid Identification()
		{
			return this.m_ID;
		}


		/// <summary>Sets the IDObj of the object.</summary>
		/// <param name="ID"></param>
		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
		}


		/// <summary>Gets the name of the identification column.</summary>
		/// <returns>ID</returns>
		internal override string IdentificationColumn()
		{
			return "ID";
		}


		/// <summary>
		/// Gets whether member is SSO member or not.
		/// </summary>
		/// <returns>True</returns>
		internal override bool IsSsoMember()
		{
			return true;
		}


		/// <summary>
		/// Indicates whether the member links to a different objects type (not PhysicalRoot).
		/// </summary>
		/// <returns>True if the member links to a different objects type</returns>
		internal override bool MultipleParentType()
		{
			return true;
		}


		/// <summary>Gets the name used to identify the object.</summary>
		public override string IdentificationName()
		{
			// Returns an empty name, and MakeNameUnique returns false.
			return "";
		}


		/// <summary>Gets the type of the object.</summary>
		public override string ObjectType()
		{
			return "SsoRoleAuthenticationObj";
		}


		/// <summary>Gets the name of the object.</summary>
		public static string ObjectName()
		{
			return "SsoRoleAuthenticationObj";
		}


		protected override void RefreshCollections()
		{
			if (this.ID == System.Guid.Empty)
			{
				return;
			}
		}


		protected override bool MakeNameUnique()
		{
			return false;
		}


		protected internal override void Clear()
		{
			base.Clear();
			// Both link IDs go back to Guid.Empty. Until they are set again, the SsoManualUser and
			// SsoRole getters throw EmptyMemberPropertyException.
			this.m_IDCombAuthObj = System.Guid.Empty;
			this.m_IDRole = System.Guid.Empty;
		}
		#region PublicPropertiesAccessors


		internal override bool SupportLazyLoading()
		{
			return false;
		}


		internal override void RefreshMember(DataRow dr)
		{
			// A column missing from the row makes the DataRow indexer throw ArgumentException.
			this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
			this.m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"].ToString());
			this.m_IDRole = DWConvertion.ToGuid(dr["IDRole"].ToString());
		}


		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Writes by column position. IndexOf returns -1 for a column the table lacks, and
			// indexing the array with -1 throws IndexOutOfRangeException.
			arr[dt.Columns.IndexOf("ID")] = this.m_ID;
			arr[dt.Columns.IndexOf("IDCombAuthObj")] = this.m_IDCombAuthObj;
			arr[dt.Columns.IndexOf("IDRole")] = this.m_IDRole;
		}


		protected override void UpdateMemberFinished()
		{
		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			bool isValid = this.IsValid;
		}


		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}
		#endregion // of additional methods for LazyLoading


		#region IDataCollection_Members


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Saves only a valid object that is checked out or new, and returns false only when
			// that save fails. Invalid objects and objects that are neither new nor checked out
			// count as success. No child collections are walked, so recursive has no effect here.
			if (this.IsValid && (this.IsCheckedout || this.IsNew) && !base.Update(throwException))
			{
				return false;
			}
			return true;
		}
		#endregion


		public System.Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}


		public ObjectId Oid
		{
			get
			{
				ObjectId result;
				// Built once on first read and cached in _id. A later change to the ID through
				// Identification(Guid) does not reach an ObjectId that already exists.
				if ((result = this._id) == null)
				{
					result = (this._id = new ObjectId(this.m_ID));
				}
				return result;
			}
		}


		public SsoManualUserRoleHistories History
		{
			get
			{
				// A new history collection is requested from the factory on every read; nothing is
				// cached.
				SsoManualUserRoleHistories ssoManualUserRoleHistories = this.Root().Factory.CreateSsoManualUserRoleHistories(this.Root(), this);
				return ssoManualUserRoleHistories;
			}
		}


		public System.Guid SsoManualUserID
		{
			get
			{
				return this.m_IDCombAuthObj;
			}
			// Writes the field directly, without CanChange or SetChanged.
			internal set
			{
				this.m_IDCombAuthObj = value;
			}
		}


		public SsoManualUser SsoManualUser
		{
			get
			{
				if (this.m_IDCombAuthObj != System.Guid.Empty)
				{
					// Looks in the root cache first. A cached object of another type is ignored,
					// and the lookup falls through to loading a collection.
					ITreeBase @object = this.Root().Cache.GetObject(this.m_IDCombAuthObj);
					if (@object is SsoManualUser)
					{
						return (SsoManualUser)@object;
					}
					SsoManualUsers ssoManualUsers = this.Root().Factory.CreateSsoManualUsers(null, this.IsReadOnly);
					// Guid.ToString gives lowercase hex, so the ID is uppercased for the filter.
					// For example, 0f8fad5b-d9cb-469f-a165-70867728950e becomes
					// ID='0F8FAD5B-D9CB-469F-A165-70867728950E'. The loaded collection is then
					// indexed by the Guid.
					ssoManualUsers.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDCombAuthObj.ToString().ToUpper() + "'");
					return ssoManualUsers[this.m_IDCombAuthObj];
				}
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoManualUser");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				// If CanChange returns false, the assignment and SetChanged are both skipped
				// without an error from this setter. Null throws DWCoreEmptyArgumentException. A
				// value from another root throws InconsistentMemberPropertyException with both
				// roots' CosID. Either exception leaves the stored ID and the change state
				// untouched.
				if (base.CanChange(true))
				{
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDCombAuthObj = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoManualUser");
					}
					base.SetChanged();
				}
			}
		}


		public System.Guid SsoRoleID
		{
			get
			{
				return this.m_IDRole;
			}
			internal set
			{
				this.m_IDRole = value;
			}
		}


		public SsoRole SsoRole
		{
			get
			{
				if (this.m_IDRole != System.Guid.Empty)
				{
					// Resolves the role the same way SsoManualUser resolves the user: cache first,
					// then a collection filtered by the uppercased role ID.
					ITreeBase @object = this.Root().Cache.GetObject(this.m_IDRole);
					if (@object is SsoRole)
					{
						return (SsoRole)@object;
					}
					SsoRoles ssoRoles = this.Root().Factory.CreateSsoRoles(null, this.IsReadOnly);
					ssoRoles.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDRole.ToString().ToUpper() + "'");
					return ssoRoles[this.m_IDRole];
				}
				throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "SsoRole");
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (base.CanChange(true))
				{
					// Applies the same checks as the SsoManualUser setter: null and cross-root
					// values throw, and SetChanged runs only after IDRole is set.
					if (value != null)
					{
						if (this.Root() == value.Root())
						{
							this.m_IDRole = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("SsoRole");
					}
					base.SetChanged();
				}
			}
		}
	}
}
