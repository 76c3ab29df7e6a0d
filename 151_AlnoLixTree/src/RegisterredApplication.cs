/*
 * Represents one registered application with ID, Name, Description and Key values, mapped to the
 * same-named data columns. RefreshMember copies a DataRow into the fields, and UpdateMember writes
 * them back into an object array laid out by a DataTable's columns, so both depend on the four
 * names listed by DataMembers. Getters call OnAccess before reading. Setters change a field only
 * when CanChange(true) allows it, then mark the object changed with SetChanged. History builds a
 * history collection for this object through the root factory.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class RegisterredApplication : DataObjectBase
	{
		new internal const string CLASSNAME = "RegisterredApplication";
		new internal const string OBJECT_TYPE = "RegisterredApplication";
		new internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_KEY = "Key";

		#region MemberData

		/// <summary>
		/// Static getters expose the column names so callers can refer to members without an
		/// instance.
		/// </summary>
		public static string Property_ID
		{
			get
			{
				return MEMBER_ID;
			}
		}

		public static string Property_Name
		{
			get
			{
				return MEMBER_NAME;
			}
		}

		public static string Property_Description
		{
			get
			{
				return MEMBER_DESCRIPTION;
			}
		}

		public static string Property_Key
		{
			get
			{
				return MEMBER_KEY;
			}
		}

		/// <summary>
		/// Lists the same four column names that RefreshMember and UpdateMember read and write.
		/// </summary>
		override internal StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_KEY };
		}

		private Guid m_ID;
		private string m_Name = string.Empty;
		private string m_Description;
		private string m_Key = string.Empty;

		#endregion


		protected internal RegisterredApplication(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{

		}

		override public Guid Identification()
		{
			return this.m_ID;
		}

		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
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
			this.OnAccess();
			return m_Name;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		override protected void RefreshCollections()
		{
			if ((this.ID.Equals(Guid.Empty)))
				return;
		}

		override protected bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// Resets fields to the values the field initializers give: empty Name and Key, and null
		/// Description. m_ID is left unchanged here.
		/// </summary>
		override protected internal void Clear()
		{
			base.Clear();
			this.m_Name = string.Empty;
			this.m_Description = null;
			this.m_Key = string.Empty;
		}

		internal override Boolean SupportLazyLoading()
		{
			return false;
		}

		override internal void RefreshMember(DataRow dr)
		{
			// Name and Key are cast straight to string, so a DBNull in those columns throws
			// InvalidCastException; only Description maps DBNull to null.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				this.m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				this.m_Description = null;
			this.m_Key = (string)dr[MEMBER_KEY];
		}

		/// <summary>
		/// Each value goes to the array slot whose index matches its column. If the table lacks one
		/// of the four columns, IndexOf gives -1 and the assignment throws
		/// IndexOutOfRangeException.
		/// </summary>
		override protected void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
			arr[dt.Columns.IndexOf(MEMBER_KEY)] = this.m_Key;
		}

		override protected void UpdateMemberFinished()
		{
		}

		override protected void LoadLazy(DataRow dr, bool refresh)
		{
			if (!(this.IsValid))
				return;
		}

		override protected void FreeUnchangedLazyProperties(Boolean recursive)
		{
			return;
		}

		/// <summary>
		/// Writes only when the object is valid and either checked out or new, and any other state
		/// counts as success. No child collections are saved, so the recursive flag has no effect
		/// here.
		/// </summary>
		override internal Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException)
		{

			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}
			}
			return true;
		}

		#region Properties

		public Guid ID
		{
			get
			{
				return this.m_ID;
			}
		}

		new public RegisterredApplications Parent
		{
			get
			{
				this.OnAccess();
				return (RegisterredApplications)this.m_Parent;
			}
		}

		/// <summary>
		/// The factory is called again on every access, with this object as the parent.
		/// </summary>
		public RegisterredApplicationHistories History
		{
			get
			{
				RegisterredApplicationHistories col = this.Root().Factory.CreateRegisterredApplicationHistories(this.Root(), this);
				return col;
			}
		}

		#region MemberProperties

		public string Name
		{
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
			// When Root.AllowSetterToRefreshMember is set, OnAccess runs first, as in the getter.
			// If CanChange refuses, both the field and the change flag stay as they were.
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_Name = value;
					this.SetChanged();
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
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_Description = value;
					this.SetChanged();
				}
			}
		}

		public string Key
		{
			get
			{
				this.OnAccess();
				return this.m_Key;
			}
			set
			{
				if (this.Root().AllowSetterToRefreshMember)
					this.OnAccess();
				if (this.CanChange(true))
				{
					this.m_Key = value;
					this.SetChanged();
				}
			}
		}

		#endregion

		#endregion
	}
}
