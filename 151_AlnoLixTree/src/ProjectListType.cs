/*
 * Represents one project list type record, made of an id, a name, an optional description and an
 * integer enum value, on top of DataObjectBase. The column-name constants are shared by the static
 * Property_ accessors, DataMembers, RefreshMember and UpdateMember, so a row is read and written
 * under the same names. Getters call OnAccess before returning a field, and setters change a field
 * only when CanChange allows it, then mark the object changed. A static helper maps an
 * EProjectListType value to the Guid in its EnumMetaIdentificationAttribute.
 */
#region using

using System;
using System.Collections.Specialized;

using System.Data;
using Microsoft.Win32;

using AlnoLix.Tools;

using System.Collections.Generic;


#endregion

namespace AlnoLix.Tree
{
	#region Class

	public class ProjectListType : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectListType";
		internal const string OBJECT_TYPE = "ProjectListType";
		internal const bool OBJECTGROUP_SSO = false;

		#region Member List

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		#endregion

		#region Member Static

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

		/// <summary>
		/// Builds a new collection on every call, holding the same four column names that
		/// RefreshMember and UpdateMember use.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection sc = new StringCollection()
			                      	{
			                      		MEMBER_ID,
			                      		MEMBER_NAME,
			                      		MEMBER_DESCRIPTION,
			                      		MEMBER_ENUM,
			                      	};
			return sc;
		}

		#endregion

		#region Member Field, Internal

		private Guid m_ID = Guid.Empty;
		private string m_Name = string.Empty;
		private string m_Description = null;
		private int m_Enum = 0;

		#endregion

		#region Constructor, Factory

		protected internal ProjectListType(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		#endregion

		#region GUID, Name of Identification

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
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		#endregion

		#region Collection Refresh

		protected override void RefreshCollections()
		{
		}

		#endregion

		#region Name management

		protected override bool MakeNameUnique()
		{
			bool valid = false;

			return valid;
		}

		#endregion

		#region Clear

		/// <summary>
		/// Name, description and enum are reset after the base reset, but m_ID is left alone, so
		/// Identification still returns the old id.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
		}

		#endregion

		#region Lazy

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		#endregion

		#region RefreshMember

		/// <summary>
		/// A DBNull Name throws InvalidCastException at the cast. Convert.ToInt32 accepts any
		/// numeric column type, but it throws OverflowException for values outside the int range.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

			m_Name = (string) dr[MEMBER_NAME];

			if (dr[MEMBER_DESCRIPTION] is DBNull)
			{
				m_Description = null;
			}
			else
			{
				m_Description = (string) dr[MEMBER_DESCRIPTION];
			}

			m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// IndexOf returns -1 for a column missing from dt, and writing arr[-1] then throws
			// IndexOutOfRangeException.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}


		protected override void UpdateMemberFinished()
		{
		}

		#endregion

		#region LoadLazy

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		#endregion

		#region Update

		/// <summary>
		/// There are no child collections, so recursive is not used. The result is false only when
		/// Update fails. An invalid object, or one that is neither checked out nor new, returns
		/// true without saving.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid)
			{
				// update self
				if (IsCheckedout || IsNew)
				{
					if (!Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Unlike the other getters, ID skips OnAccess and returns the stored id directly.
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		public ProjectListTypes Parent
		{
			get
			{
				OnAccess();
				return (ProjectListTypes) m_Parent;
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
				// OnAccess runs before the write only when the root allows it. The value is stored
				// and SetChanged is called only when CanChange(true) returns true; otherwise the
				// assignment is ignored.
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}

				if (CanChange(true))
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
				if (CanChange(true))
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

				if (CanChange(true))
				{
					m_Enum = value;
					SetChanged();
				}
			}
		}

		#endregion


		#region Extension : Enum

		/// <summary>
		/// Finds the public static field named after the enum value and returns the ID of its first
		/// attribute whose exact type is EnumMetaIdentificationAttribute; a subclass of that
		/// attribute does not match. An undefined value, whose ToString gives digits that name no
		/// field, and a member without the attribute both return Guid.Empty.
		/// </summary>
		public static Guid GetEnumID(EProjectListType enumKey)
		{
			Guid ID = Guid.Empty;
			System.Type type = enumKey.GetType();
			System.Reflection.FieldInfo fieldInfo = type.GetField(enumKey.ToString(),
			                                                       System.Reflection.BindingFlags.Public
			                                                       | System.Reflection.BindingFlags.Static);
			if (fieldInfo != null)
			{
				object[] attribs = fieldInfo.GetCustomAttributes(false);

				for (int i = 0; i < attribs.Length; i++)
				{
					if (attribs[i].GetType() == typeof (EnumMetaIdentificationAttribute))
					{
						ID = new Guid(((EnumMetaIdentificationAttribute) (attribs[i])).ID);
						break;
					}
				}
			}

			return ID;
		}

		#endregion
	}

	#endregion
}
