using System.Collections.Specialized;
using AlnoLix.Tools;
using System.Data;
using AlnoLix.ServerAPI.Database;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class for SsoPropertyDefinitionSet.
	/// </summary>
	public class SsoPropertyDefinitionSet : DataObjectBase
	{
		internal const string CLASSNAME = "SsoPropertyDefinitionSet";
		internal const string OBJECT_TYPE = "SsoPropertyDefinitionSet";
		/// <summary>
		/// Marks this type as part of the single-sign-on object group, matching IsSsoMember.
		/// </summary>
		internal const bool OBJECTGROUP_SSO = true;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";


		private ObjectId _id;
		private System.Guid m_ID;
		private string m_Description;


		/// <summary>Column name of ID.</summary>
		/// <value>ID</value>
		public static string Property_ID
		{
			get
			{
				return SsoPropertyDefinitionSet.MEMBER_ID;
			}
		}


		/// <summary>Column name of Name.</summary>
		/// <value>Name</value>
		public static string Property_Name
		{
			get
			{
				return SsoPropertyDefinitionSet.MEMBER_NAME;
			}
		}


		/// <summary>Column name of Description.</summary>
		/// <value>Description</value>
		public static string Property_Description
		{
			get
			{
				return SsoPropertyDefinitionSet.MEMBER_DESCRIPTION;
			}
		}


		/// <summary>
		/// Gets the data members of the object.
		/// </summary>
		/// <returns>StringCollection</returns>
		internal override StringCollection DataMembers()
		{
			// The order and names here must match the ID, Name and Description columns used in
			// RefreshMember and UpdateMember.
			return new StringCollection
			{
				"ID",
				"Name",
				"Description"
			};
		}


		private string m_Name = "";


		/// <summary>NOT FOR PUBLIC USE. Use DWPhysicalRoot.GetNewObject(Type). Initializes a new instance of the <see cref="SsoPropertyDefinitionSet" /> class.</summary>
		/// <param name="Parent">The parent collection of the member.</param>
		/// <param name="ReadOnly">Determines whether the member is read only.</param>
		protected internal SsoPropertyDefinitionSet(DataCollectionBase<SsoPropertyDefinitionSet> Parent, bool ReadOnly)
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
			// OnAccess runs first, so the name is loaded before it is returned.
			this.OnAccess();
			return this.m_Name;
		}


		/// <summary>Gets the type of the object.</summary>
		public override string ObjectType()
		{
			return "SsoPropertyDefinitionSet";
		}


		/// <summary>Gets the name of the object.</summary>
		public static string ObjectName()
		{
			return "SsoPropertyDefinitionSet";
		}


		/// <summary>
		/// Only the property definitions collection is refreshed; no other child collection is
		/// held.
		/// </summary>
		protected override void RefreshCollections()
		{
			this.RefreshCollections_SsoPropertyDefinitions();
		}


		protected override bool MakeNameUnique()
		{
			return false;
		}


		protected internal override void Clear()
		{
			base.Clear();
			// Dropping the definitions collection makes the next access rebuild it from the store.
			this.m_Name = "";
			this.m_Description = null;
			this.m_SsoPropertyDefinitions = null;
		}
		#region PublicPropertiesAccessors


		internal override bool SupportLazyLoading()
		{
			return false;
		}


		internal override void RefreshMember(DataRow dr)
		{
			// The ID is read as text and converted, and Name must not be DBNull. A DBNull
			// Description becomes null.
			this.m_ID = DWConvertion.ToGuid(dr["ID"].ToString());
			this.m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
			{
				this.m_Description = (string)dr["Description"];
				return;
			}
			this.m_Description = null;
		}


		/// <summary>
		/// Values are written by column name through IndexOf; if a column is missing, IndexOf
		/// returns -1 and the assignment throws.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf("ID")] = this.m_ID;
			arr[dt.Columns.IndexOf("Name")] = this.m_Name;
			arr[dt.Columns.IndexOf("Description")] = this.m_Description;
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
			if (recursive && this.m_SsoPropertyDefinitions != null)
			{
				this.m_SsoPropertyDefinitions.UnloadLazyProperties(true);
			}
		}
		#endregion // of additional methods for LazyLoading


		#region IDataCollection_Members


		/// <summary>
		/// The object is written only when it is valid and checked out or new. Children are saved
		/// after the parent, and the first failure stops the rest and returns false. An invalid
		/// object reports success without writing anything.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if ((this.IsCheckedout || this.IsNew) && !base.Update(throwException))
				{
					return false;
				}
				if (recursive)
				{
					if (this.m_SsoPropertyDefinitions != null && !this.m_SsoPropertyDefinitions.UpdateChilds(recursive, throwException))
					{
						return false;
					}
				}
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
				// The ObjectId is built once from the current ID and cached; a later ID change
				// through Identification(Guid) does not update it.
				if ((result = this._id) == null)
				{
					result = (this._id = new ObjectId(this.m_ID));
				}
				return result;
			}
		}


		public SsoPropertyDefinitionSetHistories History
		{
			get
			{
				// A new history collection is created on every read, so callers should keep the
				// result rather than read this property repeatedly.
				SsoPropertyDefinitionSetHistories ssoPropertyDefinitionSetHistories = this.Root().Factory.CreateSsoPropertyDefinitionSetHistories(this.Root(), this);
				return ssoPropertyDefinitionSetHistories;
			}
		}


		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
			set
			{
				// Setters load current data first only when the root allows it, so an unloaded
				// object could later overwrite the set value on load.
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				// CanChange gates the write; when it refuses, the value is silently dropped and
				// the object is not marked changed.
				if (base.CanChange(true))
				{
					this.m_Name = value;
					base.SetChanged();
				}
			}
		}


		public string Description
		{
			get
			{
				this.OnAccess();
				return this.m_Description;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
				{
					this.OnAccess();
				}
				if (base.CanChange(true))
				{
					this.m_Description = value;
					base.SetChanged();
				}
			}
		}


		#region Collection_SsoPropertyDefinitions


		private SsoPropertyDefinitions m_SsoPropertyDefinitions;


		public SsoPropertyDefinitions SsoPropertyDefinitions
		{
			get
			{
				if (this.m_SsoPropertyDefinitions == null)
				{
					// No collection exists until the set has a non-empty ID, so the getter returns
					// null for an unidentified set.
					if (this.Identification() != System.Guid.Empty)
					{
						this.m_SsoPropertyDefinitions = this.Root().Factory.CreateSsoPropertyDefinitions(this, this.IsReadOnly);
						// The filter embeds the upper-cased ID text. The collection is loaded from
						// the store only when this set is not new.
						this.m_SsoPropertyDefinitions.Init(DataObjectBase.WC_PREFIX + "IDSsoPropertyDefinitionSet='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
					}
				}
				return this.m_SsoPropertyDefinitions;
			}
		}


		private void RefreshCollections_SsoPropertyDefinitions()
		{
			// An unidentified set has nothing stored to refresh.
			if (this.ID == System.Guid.Empty)
			{
				return;
			}
			// Only a collection that was already created is refreshed; an untouched one stays
			// unloaded.
			if (this.m_SsoPropertyDefinitions != null)
			{
				this.m_SsoPropertyDefinitions.ForceRefresh();
			}
		}


		#endregion // of Collection_SsoPropertyDefinitions
	}
}
