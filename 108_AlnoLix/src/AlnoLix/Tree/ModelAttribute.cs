using System;
using System.Collections.Specialized;
using System.Data;

using AlnoLix.Tools;
using AlnoLix.Tree;

using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Business object for one model attribute row; a parameterless constructor is absent, so
	/// instances come only through a collection passed to the constructor.
	/// </summary>
	[Serializable]
	public class ModelAttribute : DataObjectBase
	{
		internal const string CLASSNAME = "ModelAttribute";
		internal const string OBJECT_TYPE = "ModelAttribute";

		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_DEFAULTVALUE = "DefaultValue";
		internal const string MEMBER_ONLYOFFLINE = "OnlyOffline";
		internal const string MEMBER_ISNUMERIC = "IsNumeric";
		internal const string MEMBER_LENGTH = "Length";

		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDModel;
		private string m_Name = "";
		private string m_Description;
		private string m_DefaultValue;
		private bool m_OnlyOffline;
		private bool m_IsNumeric;
		private IntValue m_Length = new IntValue(IntValue.DefaultValue, false);


		/// <summary>
		/// Returns the string to the 'ID' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_ID { get { return ModelAttribute.MEMBER_ID; } }
		/// <summary>
		/// Returns the string to the 'IDModel' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_IDModel { get { return ModelAttribute.MEMBER_IDMODEL; } }
		/// <summary>
		/// Returns the string to the 'Name' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Name { get { return ModelAttribute.MEMBER_NAME; } }
		/// <summary>
		/// Returns the string to the 'Description' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Description { get { return ModelAttribute.MEMBER_DESCRIPTION; } }
		/// <summary>
		/// Returns the string to the 'DefaultValue' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_DefaultValue { get { return ModelAttribute.MEMBER_DEFAULTVALUE; } }
		/// <summary>
		/// Returns the string to the 'OnlyOffline' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_OnlyOffline { get { return ModelAttribute.MEMBER_ONLYOFFLINE; } }
		/// <summary>
		/// Returns the string to the 'IsNumeric' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_IsNumeric { get { return ModelAttribute.MEMBER_ISNUMERIC; } }
		/// <summary>
		/// Returns the string to the 'Length' member, that should be used in linqs or constructed queries.
		/// </summary>
		public static string Property_Length { get { return ModelAttribute.MEMBER_LENGTH; } }


		internal override StringCollection DataMembers()
		{
			// The order and names here must match the data columns read in RefreshMember and
			// written in UpdateMember; a missing entry leaves that column unread and unwritten.
			return new StringCollection() { MEMBER_ID, 
                                            MEMBER_IDMODEL, 
                                            MEMBER_NAME, 
                                            MEMBER_DESCRIPTION, 
                                            MEMBER_DEFAULTVALUE, 
                                            MEMBER_ONLYOFFLINE, 
                                            MEMBER_ISNUMERIC, 
                                            MEMBER_LENGTH, };
		}

		protected internal ModelAttribute(DataCollectionBase<ModelAttribute> Parent, bool ReadOnly)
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

		public override string ObjectType()
		{
			return ModelAttribute.OBJECT_TYPE;
		}


		/// <summary>
		/// Returns the name of the object assigned to the members IdentificationColumn.
		/// </summary>
		/// <returns>class ModelAttribute</returns>
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			// An empty ID means the object holds no persisted row, so there is nothing to refresh;
			// this class keeps no child collections either way.
			if (ID == Guid.Empty)
				return;       // sso data
		}

		protected override bool MakeNameUnique()
		{
			// Returning false means duplicate attribute names are accepted as they are.
			return false;
		}



		protected internal override void Clear()
		{
			// The base reset runs first; m_ID is left untouched here so the object keeps its
			// identity after clearing.
			base.Clear();

			m_IDModel = Guid.Empty;
			m_Name = "";
			m_Description = null;
			m_DefaultValue = null;
			m_OnlyOffline = false;
			m_IsNumeric = false;
			// Length goes back to null rather than zero, and null means the length is not checked.
			m_Length.SetNull();
		}




		internal override bool SupportLazyLoading() { return false; }

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			// Name is cast directly, so a DBNull in this column throws; the column is expected to
			// be non-null.
			m_Name = (string)dr[MEMBER_NAME];
			// Description and DefaultValue map DBNull to null so that UpdateMember can write them
			// back unchanged.
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			if (!(dr[MEMBER_DEFAULTVALUE] is DBNull))
			{
				m_DefaultValue = (string)dr[MEMBER_DEFAULTVALUE];
			}
			else
			{
				m_DefaultValue = null;
			}
			m_OnlyOffline = DWConvertion.ToBoolean(dr[MEMBER_ONLYOFFLINE]);
			m_IsNumeric = DWConvertion.ToBoolean(dr[MEMBER_ISNUMERIC]);
			// A null Length column becomes a null IntValue, not zero, so an unchecked length is
			// not mistaken for a length of 0.
			if (!(dr[MEMBER_LENGTH] is DBNull))
			{
				m_Length.Value = Convert.ToInt32(dr[MEMBER_LENGTH]);
			}
			else
			{
				m_Length.SetNull();
			}
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value is placed by column name, so the row array can be in any column order as
			// long as every name in DataMembers exists in the table.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_DEFAULTVALUE)] = m_DefaultValue;
			arr[dt.Columns.IndexOf(MEMBER_ONLYOFFLINE)] = m_OnlyOffline;
			arr[dt.Columns.IndexOf(MEMBER_ISNUMERIC)] = m_IsNumeric;
			// A null length is written as DBNull, which is the reverse of the read in
			// RefreshMember.
			if (m_Length.Null)
			{
				arr[dt.Columns.IndexOf(MEMBER_LENGTH)] = DBNull.Value;
			}
			else
			{
				arr[dt.Columns.IndexOf(MEMBER_LENGTH)] = m_Length.Value;
			}
		}





		protected override void UpdateMemberFinished()
		{

		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (!IsValid)
				return;
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			bool ret = true;

			if (IsValid)
			{
				// Only new or checked-out objects are written; others are left as loaded and count
				// as success.
				if (IsCheckedout || IsNew)
				{
					ret = Update(throwException);
					if (false == ret)
						return ret;
				}
			}
			return ret;
		}

		public new Guid ID { get { return m_ID; } }
		/// <summary>
		/// The ObjectId is built once on first use and reused after that; it is not rebuilt if m_ID
		/// changes later.
		/// </summary>
		public ObjectId Oid { get { return _id ?? (_id = new ObjectId(m_ID)); } }
		/// <summary>
		/// History-Collection of underlying Class
		/// </summary>
		public ModelAttributeHistories History { get { ModelAttributeHistories o = this.Root().Factory.CreateModelAttributeHistories(this.Root(), this); return o; } }
		/// <summary>
		/// Changing IDModel also moves the attribute into the new model's ModelAttributes
		/// collection when it is not already there, so the parent always follows the foreign key.
		/// </summary>
		public Guid IDModel { get { OnAccess(); return m_IDModel; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_IDModel = value;  if (this.Model != null && !Parent.Equals(this.Model.ModelAttributes)) { ApplicationContext.Log.Debug(GetType(), 101, "ModelAttribute {0} is changing Parent to {1}", Identification(), this.Model.Identification()); Parent = this.Model.ModelAttributes; } SetChanged(); } } }
		public Model Model
		{
			get
			{
				// An empty IDModel yields null instead of throwing.
				if (m_IDModel != Guid.Empty)
				{
					// The cache is tried first; on a miss a fresh Models collection is loaded,
					// filtered to this one upper-case ID.
					ITreeBase o = this.Root().Cache.GetObject(m_IDModel);
					if (o is Model) return (Model)o;
					else
					{
						Models ls = this.Root().Factory.CreateModels(null, this.IsReadOnly);
						ls.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
						return ls[m_IDModel];
					}
				}
				return null;
			}
		}
		/// <summary>
		/// Every setter only assigns and marks the object changed when CanChange allows it;
		/// otherwise the assignment is dropped without error.
		/// </summary>
		public string Name { get { OnAccess(); return m_Name; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Name = value; SetChanged(); } } }
		public string Description { get { OnAccess(); return m_Description; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Description = value; SetChanged(); } } }
		public string DefaultValue { get { OnAccess(); return m_DefaultValue; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_DefaultValue = value; SetChanged(); } } }
		/// <summary>
		/// Relevant only for Offline Processes
		/// </summary>
		public bool OnlyOffline { get { OnAccess(); return m_OnlyOffline; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_OnlyOffline = value; SetChanged(); } } }
		/// <summary>
		/// Indicates, if the number should by ok only, if it is numeric or not
		/// </summary>
		public bool IsNumeric { get { OnAccess(); return m_IsNumeric; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_IsNumeric = value; SetChanged(); } } }
		/// <summary>
		/// Null means unchecked.
		/// </summary>
		public IntValue Length { get { OnAccess(); return m_Length; } set { if (this.Root().AllowSetterToRefreshMember) OnAccess(); if (CanChange(true)) { m_Length = value; SetChanged(); } } }
	}
}
