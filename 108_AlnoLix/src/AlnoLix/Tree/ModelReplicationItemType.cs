/*
 * Holds one ModelReplicationItemType row, with ID, Name, Description and an integer Enum, as a
 * data object inside a DataCollectionBase parent. RefreshMember copies a DataRow into the fields,
 * and UpdateMember writes them back into a row array by column name; both use the MEMBER_
 * constants as keys. Getters call OnAccess before reading, and setters go through CanChange and
 * SetChanged. UpdateWithChildCollections saves only new or checked-out objects, and there are no
 * child collections.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Service;

using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary> 
	/// database object that represents a single ModelReplicationItemType
	/// </summary>
	public partial class ModelReplicationItemType : DataObjectBase
	{
		#region Constants

		internal const string CLASSNAME = "ModelReplicationItemType";
		internal const string OBJECT_TYPE = "ModelReplicationItemType";
		internal const bool OBJECTGROUP_SSO = false;

		// property names of db columns
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		#endregion Constants

		#region Attribute

		private global::ZalneZa.Common.ObjectId _id;

		// class attributes
		private Guid m_ID;
		private string m_Name = "";
		private string m_Description;
		private int m_Enum;

		#endregion Attribute

		#region Properties

		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}

		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}

		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_Enum
		{
			get { return MEMBER_ENUM; }
		}

		#endregion Properties
		

		#region IAutomationPropertyBag Members

		/// <summary>
		/// method to retrieve a list of all db columns.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			// Lists the same four column names that RefreshMember reads and UpdateMember writes.
			return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_ENUM
				};
		}

		#endregion IAutomationPropertyBag Members
		
		protected internal ModelReplicationItemType(DataCollectionBase<ModelReplicationItemType> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		public override Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType()
		{
			return true;
		}

		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
	
		public override string ObjectType() { return OBJECT_TYPE; }
		public static string ObjectName() { return OBJECT_TYPE; }

		/// <summary>
		/// force all sub collections to reload
		/// </summary>
		protected override void RefreshCollections()
		{
			if (ID == Guid.Empty)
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

			// m_ID is left as it is, so the object keeps its identity after Clear. Name goes back
			// to an empty string rather than null, which matches its initializer.
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			// Name is cast directly, so a DBNull in that column throws InvalidCastException.
			// Description maps DBNull to null.
			m_Name = (string)dr[MEMBER_NAME];

			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;

			// Convert.ToInt32 accepts any numeric column type, so a stored 3L or 3m both give 3. A
			// DBNull here throws.
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);

		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes to the index of its column in dt, so the array order follows the
			// table and not DataMembers.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;

		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// Invalid objects, and objects that are neither new nor checked out, are skipped and
			// report success. false comes back only when Update fails.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
						return false;
				}
			}
			return true;
		}

		/// <summary> 
		/// internal id (normaly a guid)
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}

		// diagnostics
		/// <summary>
		/// object id
		/// </summary>
		public global::ZalneZa.Common.ObjectId Oid
		{
			get
			{
				// Built once from m_ID on first read and cached in _id, so a later
				// Identification(Guid) call does not change the Oid returned.
				return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID));
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
				// In a setter, OnAccess runs only when the root allows it. The new value is stored
				// and marked by SetChanged only if CanChange returns true.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}

		public string Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}

		public int Enum
		{
			get
			{
				OnAccess();
				return m_Enum;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange(throwException: true))
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}
	}
}
