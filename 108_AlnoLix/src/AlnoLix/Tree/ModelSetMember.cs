/*
 * Holds one model set member row (ID, owning model set ID, name and ordinal) as an in-memory tree
 * object built on DataObjectBase. RefreshMember fills the fields from a DataRow, and UpdateMember
 * writes them back into a row array by column name. The public setters change a field only when
 * CanChange allows it, and then call SetChanged so the base class sees the object as dirty. The
 * ModelSet property resolves the owning set from the root's cache first and otherwise loads a
 * ModelSets collection filtered to that ID. UpdateWithChildCollections saves the object only when
 * it is valid and either new or checked out.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common;

namespace AlnoLix.Tree
{
	public class ModelSetMember : DataObjectBase
	{
		#region Static members

		//---------------------------------------------------------------------
		//	Static Query members
		//---------------------------------------------------------------------

		internal const string CLASSNAME = "ModelSetMember";
		internal const string OBJECT_TYPE = "ModelSetMember";

		internal const bool OBJECTGROUP_SSO = false;

		//---------------------------------------------------------------------
		// Query query member text
		//---------------------------------------------------------------------

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELSET = "IDModelSet";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_ORDINAL = "Ordinal";
		#endregion // Static members

		#region Member variables

		/// <summary>
		/// Created from m_ID on the first read of Oid and reused afterwards, so a later change of
		/// m_ID through Identification(Guid) or RefreshMember does not alter it.
		/// </summary>
		private ObjectId _id = null;
		private System.Guid m_ID; // ID
		private string m_Name = ""; // Name
		private System.Guid m_IDModelSet; // IDModelSet
		private int m_Ordinal; // Ordinal

		#endregion // Member Variables

		#region Properties

        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }

        public static string Property_IDModelSet
        {
            get { return MEMBER_IDMODELSET; }
        }

        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }

        public static string Property_Ordinal
        {
            get { return MEMBER_ORDINAL; }
        }

		#endregion // Properties

		#region Constuctors and Inits..

		protected internal ModelSetMember(DataCollectionBase<ModelSetMember> Parent, bool ReadOnly)
			: base(Parent, ReadOnly)
		{
		}

		#endregion // Constructors and Inits

		#region DataObjectBase

		/// <summary>
		/// Names the columns that RefreshMember reads and UpdateMember writes; a new collection is
		/// built on every call.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			return new StringCollection() { MEMBER_ID, MEMBER_IDMODELSET, MEMBER_NAME, MEMBER_ORDINAL, };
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
		/// The name serves as the display identification; OnAccess runs first, the same way the
		/// Name getter does.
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
			base.Clear();
			// ID is not reset here, so a cleared object keeps its identity while the other fields
			// drop back to an empty Guid, an empty string and zero.
			m_IDModelSet = System.Guid.Empty;
			m_Name = "";
			m_Ordinal = 0;
		}

		#region Data access

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// None of the four columns is checked for DBNull, so each must hold a value; the Guid
		/// columns are parsed from their text by DWConvertion.ToGuid and Ordinal by
		/// Convert.ToInt32.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelSet = DWConvertion.ToGuid(dr[MEMBER_IDMODELSET].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
		}

		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Each value goes into the slot at that column's index in dt, so arr must be sized to
			// dt's columns and dt must contain all four names; IndexOf returns -1 for a missing
			// column and the assignment then throws.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSET)] = m_IDModelSet;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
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
		/// Returns false only when a save is attempted and fails; an invalid object, or a valid one
		/// that is neither new nor checked out, is not saved and is reported as true.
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

        // HistoryCollection
	    public ModelSetMemberHistories History
	    {
	        get
	        {
                // A new history collection is created through the factory on each read; nothing is
                // cached.
                ModelSetMemberHistories hc = Root().Factory.CreateModelSetMemberHistories(Root(), this as ModelSetMember);
                return hc;
	        }
	    }

        // Member getter setter methods
		// IDModelSet
		public System.Guid ModelSetID
		{
			get
			{
				return m_IDModelSet;
			}
            // The internal setter writes the ID directly, skipping CanChange and SetChanged, so
            // the object is not marked as changed.
            internal set
            {
                m_IDModelSet = value;
            }
		}

	    // IDModelSetObject
		public ModelSet ModelSet
		{
			get
			{

				// Navigation Property

				if (m_IDModelSet != System.Guid.Empty)
				{
					// first look in cache
					ITreeBase dbo = Root().Cache.GetObject(m_IDModelSet);
					// A cached object with this ID that is not a ModelSet falls through to a fresh
					// load.
					if (dbo is ModelSet)
					{
						return (ModelSet) dbo;
					}
						// then check for creation
					else
					{
						ModelSets dboc = Root().Factory.CreateModelSets(null, IsReadOnly);
						// The filter uses the Guid text upper-cased, so lowercase hex digits such
						// as 'a' appear as 'A'; the loaded collection is then indexed by the Guid
						// itself.
						dboc.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelSet.ToString().ToUpper() + "'");
						return dboc[m_IDModelSet];
					}
				}
				else
				{
					// An unset link, meaning an empty Guid, is reported as an exception rather
					// than returned as null.
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelSet");
				}
			}

			set // sets IsChanged
			{
				// lazy loading

                if (Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                // When CanChange is false the new value is dropped without an error and nothing is
                // marked as changed.
                if (CanChange())
				{
					if (value != null)
					{
						// The new set must share this member's root; if it does not, the exception
						// carries both roots' CosID values.
						if (this.Root() == value.Root())
						{
							m_IDModelSet = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCoreEmptyArgumentException("ModelSet");
					}
					// This line runs only after a successful assignment, because both other
					// branches throw.
					SetChanged();
				}
			}

		}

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

                if (CanChange())
                {
					m_Name = value;
					SetChanged();
				}
			}

		}

		// Ordinal
		public int Ordinal
		{
			get
			{
				OnAccess();
				return m_Ordinal; // handles lazy Load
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
					m_Ordinal = value;
					SetChanged();
				}
			}

		}
		#endregion // public Properties

	}
}
