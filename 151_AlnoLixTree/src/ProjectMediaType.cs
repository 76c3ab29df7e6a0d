/*
 * Represents one media type row with ID, Name, Description and Enum columns, plugged into the
 * DataObjectBase persistence flow through overrides. DataMembers names the columns, RefreshMember
 * reads them from a DataRow, and UpdateMember writes them back into a value array at the table's
 * column positions. Getters call OnAccess before reading. Setters store a value only when
 * CanChange(true) allows it and then call SetChanged. Lazy loading is switched off, and GetEnumID
 * maps an EProjectMediaType value to the Guid on its EnumMetaIdentificationAttribute.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Reflection;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ProjectMediaType : DataObjectBase
	{
		internal const string CLASSNAME = "ProjectMediaType";
		internal const string OBJECT_TYPE = "ProjectMediaType";

		internal const bool OBJECTGROUP_SSO = false;

		//column names
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";

		//property names
		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
		public static string Property_Enum { get { return MEMBER_ENUM; } }

		#region Members

		private Guid m_ID = Guid.Empty;
		private string m_Name = string.Empty;
		private string m_Description;
		private int m_Enum = 0;

		#endregion

		#region ObjectMetaData
		///<summary>return all database colums of object</summary>
		internal override StringCollection DataMembers()
		{
			// Builds a new list on each call, in the order ID, Name, Description, Enum.
			StringCollection lcList = new StringCollection();
			lcList.Add(MEMBER_ID);
			lcList.Add(MEMBER_NAME);
			lcList.Add(MEMBER_DESCRIPTION);
			lcList.Add(MEMBER_ENUM);
			return lcList;
		}
		#endregion
		#region Constructor (or similar)

		protected internal ProjectMediaType(DataCollectionBase Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}
		#endregion
		#region IDataObject Member

		/// <summary>
		/// Unlike IdentificationName, this does not call OnAccess before returning the field.
		/// </summary>
		public override System.Guid  Identification()
		{
			return m_ID;
		}
		internal override void Identification(System.Guid ID)
		{
			m_ID = ID;
		}
		internal override String IdentificationColumn()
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
		public override String IdentificationName()
		{
			OnAccess();
			return m_Name;
		}
		public override String ObjectType()
		{
			return OBJECT_TYPE;
		}
		public static String ObjectName()
		{
			return OBJECT_TYPE;
		}
		#endregion
		#region Implementierung von IDataHelper

		protected override void RefreshCollections()
		{
			if (ID != Guid.Empty)
			{
			}
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}
		/// <summary>
		/// Only Name, Description and Enum are reset after the base reset; m_ID is not touched
		/// here.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			m_Name = string.Empty;
			m_Description = null;
			m_Enum = 0;
		}
		internal override bool SupportLazyLoading()
		{
			return false;
		} // SupportLazyLoading()

		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// The ID value goes through ToString before ToGuid, and Name is cast directly, so a
			// DBNull Name throws InvalidCastException.
			m_ID  = DWConvertion.ToGuid( dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (dr[MEMBER_DESCRIPTION] is System.DBNull)
				m_Description = null;
			else
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			m_Enum = System.Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		/// <summary>
		/// Each value lands at its column's index in dt, so dt must contain all four columns.
		/// IndexOf returns -1 for a missing name, and writing arr[-1] throws
		/// IndexOutOfRangeException.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref Object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			if (IsValid)
			{
			}
		} // LoadLazy() 

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Returns false only when Update(throwException) returns false. An invalid object, or one
		/// that is neither checked out nor new, counts as success without any write.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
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

		#endregion
		#region Properties

		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// The cast requires the owning collection to be a ProjectMediaTypes; any other
		/// DataCollectionBase given to the constructor makes this getter throw
		/// InvalidCastException.
		/// </summary>
		public ProjectMediaTypes Parent
		{
			get
			{
				OnAccess();
				return (ProjectMediaTypes)m_Parent;
			}
		}

		public string Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			// If CanChange(true) returns false, the value is dropped and SetChanged is not called;
			// the Description and Enum setters follow the same steps.
			set
			{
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

		/// <summary>
		/// Finds the public static enum field named by enumKey and returns the Guid built from the
		/// first attribute whose exact type is EnumMetaIdentificationAttribute, so subclasses of
		/// that attribute are not matched. For an undefined value such as 999, ToString yields
		/// "999", GetField returns null, and Guid.Empty comes back. A defined field without the
		/// attribute gives Guid.Empty as well.
		/// </summary>
		public static Guid GetEnumID(EProjectMediaType enumKey)
		{
			Guid EnumID = Guid.Empty;

			Type type = enumKey.GetType();
			FieldInfo field = type.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);

			if (field != null)
			{
				object[] attributes = field.GetCustomAttributes(false);
				for (int i = 0; i < attributes.Length; i++)
				{
					if (attributes[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						EnumID = new Guid(((EnumMetaIdentificationAttribute)attributes[i]).ID);
						break;
					}
				}
			}
			return EnumID;
		}


	}
}
