/*
 * Represents one project cache type row (ID, name, optional description and an integer Enum
 * value), mirrored between a DataRow and in-memory fields. RefreshMember maps a DBNull description
 * to null, and UpdateMember writes the fields back by column name. The setters mark the object as
 * changed only when CanChange allows the change. The static GetEnumID reads the Guid that
 * EnumMetaIdentificationAttribute attaches to an EProjectCacheType member, so callers can go from
 * an enum value to a row ID.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	public class ProjectCacheType : DataObjectBase
	{
		#region Static members

		//---------------------------------------------------------------------
		//	Static Query members
		//---------------------------------------------------------------------

		internal const string CLASSNAME = "ProjectCacheType";
		internal const string OBJECT_TYPE = "ProjectCacheType";

		internal const bool OBJECTGROUP_SSO = false;

		//---------------------------------------------------------------------
		// Query query member text
		//---------------------------------------------------------------------

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_ENUM = "Enum";
		#endregion // Static members

		#region Member variables

		/// <summary>
		/// Created from m_ID on the first Oid read and reused afterwards, so it does not track
		/// later changes to m_ID.
		/// </summary>
		private ObjectId _id = null;
		private System.Guid m_ID; // ID
		private string m_Name = ""; // Name
		private string m_Description; // Description
		private int m_Enum; // Enum

		#endregion // Member Variables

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

		#endregion // Properties

		#region Constuctors and Inits..

		protected internal ProjectCacheType(DataCollectionBase<ProjectCacheType> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion // Constructors and Inits

		#region DataObjectBase

		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_NAME, MEMBER_DESCRIPTION, MEMBER_ENUM, };
		}

		#region Identification

		public override System.Guid Identification()
		{
			return m_ID;
		}

		internal override void Identification(System.Guid ID)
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

		#endregion // Identification

		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// Returns the name after OnAccess, the same way the Name getter does.
		/// </summary>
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

		protected override void RefreshCollections()
		{
			// no owned collections
		}

		protected override bool MakeNameUnique()
		{
			return false; // nothing to do
		}

		protected internal override void Clear()
		{
			// ID survives Clear; only the name, description and Enum value are reset.
			base.Clear();
			m_Name = "";
			m_Description = null;
			m_Enum = 0;
		}

		#region Data access

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// ID, Name and Enum are read without a DBNull check and must hold values; only Description
		/// may be DBNull.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is DBNull))
			{
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			}
			else
			{
				m_Description = null;
			}
			m_Enum = Convert.ToInt32(dr[MEMBER_ENUM]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			// A null description is placed in the array as null, not as DBNull.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_ENUM)] = m_Enum;
		}

        protected override void UpdateMemberFinished()
		{
            // nothing to do
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			// Alles ist frisch geladen, nicht noetig
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// no lazy properties
		}

		/// <summary>
		/// Saves only when the object is valid and either checked out or new; it returns false only
		/// if that save fails.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (IsValid) // would freeze all properties
			{
				// no collection objects...
				// NO lazy collection checking here!

				// ones everything is in order, we can save ourself
				// if not, we would leave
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
		#endregion // Data access

        #endregion // DataObjectBase

        #region public Properties

		public System.Guid ID
        {
            get
            {
                // id get
                return m_ID;
            }
        }


        // Oid
        public ObjectId Oid
        {
            get
            {
                return _id == null ? _id = new ObjectId(m_ID) : _id;
            }
        }

        // Member getter setter methods
        // Name
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name; // handles lazy Load
            }

            set // sets IsChanged
            {
                // lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                // When CanChange is false the new name is dropped without an error.
                if (CanChange())
                {
                    m_Name = value;
                    SetChanged();
                }
            }

        }

		// Description
        public string Description
		{
			get
			{
                OnAccess();
				return m_Description; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
					m_Description = value;
					SetChanged();
				}
			}

		}

		// Enum
		public int Enum
		{
			get
			{
				OnAccess();
				return m_Enum; // handles lazy Load
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange())
                {
					m_Enum = value;
					SetChanged();
				}
			}

		}
		#endregion // public Properties

		#region static methodes

		/// <summary>
		/// Finds the public static field named after the value and returns Guid.Empty when there is
		/// no such field or it carries no matching attribute.
		/// </summary>
		public static Guid GetEnumID(EProjectCacheType enumKey)
		{
			Guid _id = Guid.Empty;
			Type enumType = enumKey.GetType();
			// A value that has no named member prints as digits, finds no field and therefore
			// yields Guid.Empty.
			System.Reflection.FieldInfo fieldInfo = enumType.GetField(enumKey.ToString(), System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
			if (fieldInfo != null)
			{
				object[] attribs = fieldInfo.GetCustomAttributes(false);
				for (int i = 0; i < attribs.Length; i++)
				{
					// The exact type is compared, so a subclass of EnumMetaIdentificationAttribute
					// is not matched; the first match found wins.
					if (attribs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
					{
						// The attribute's ID text must be a valid Guid string, because otherwise
						// the Guid constructor throws FormatException.
						_id = new System.Guid(((EnumMetaIdentificationAttribute)attribs[i]).ID);
						break;
					}
				}
			}
			return _id;
		}
		#endregion // static methodes

	}
}
