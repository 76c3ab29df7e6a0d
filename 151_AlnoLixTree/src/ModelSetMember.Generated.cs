/*
 * Holds one model set member record: its key, the key of its owning model set, a name and a
 * required integer ordinal. RefreshMember and UpdateMember move these fields between a DataRow and
 * a column-ordered value array with no DBNull handling. Getters for Name and Ordinal call
 * OnAccess, and setters assign only when CanChange(true) permits and then mark the object changed.
 * The ModelSet property resolves the owning set through the root cache or a filtered collection.
 * It rejects an empty key, a null value and a set from another root.
 */
using System;

namespace AlnoLix.Tree
{
	/// <summary>
	/// A TORVODEX DataWarehouse ModelSetMember business object
	/// </summary>
	public class ModelSetMember : DataObjectBase
	{
		#region Generation specific instance variables

		internal const string CLASSNAME = "ModelSetMember";
		internal const string OBJECT_TYPE = "ModelSetMember";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELSET = "IDModelSet";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_ORDINAL = "Ordinal";

		private System.Guid m_ID = Guid.Empty;
		private System.Guid m_IDModelSet = Guid.Empty;
		/// <summary>
		/// A plain int with 0 as both the starting value and the value Clear restores, so there is
		/// no separate unset state.
		/// </summary>
		private int m_Ordinal = 0;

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

		/// <summary>
		/// Builds a new collection on every call, listing the four columns that RefreshMember and
		/// UpdateMember read and write.
		/// </summary>
		internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDMODELSET,
				MEMBER_NAME,
				MEMBER_ORDINAL
				};
		}

        #endregion  //Generation specific instance variables

        #region Protected constructors

		private string m_Name = String.Empty;

		protected internal ModelSetMember(DataCollectionBase Parent, bool ReadOnly): base(Parent, ReadOnly) {}

		#region Generation specific code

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
			return this.m_Name;
		}

        #endregion  //Generation specific code
		#endregion  //Protected constructors

        #region Public properties (no members)

        public  System.Guid  ID {
			get { return this.m_ID; }
		}


		#region Generation specific code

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
			// Has no child collections, so nothing follows the empty-ID check.
			if (ID == Guid.Empty) return;
		}

		protected override bool MakeNameUnique()
		{
			return OBJECTGROUP_SSO;
		}

		protected internal override void Clear()
		{
			base.Clear();
			// Resets the key of the owning set, the name and the ordinal; the ID itself is left to
			// the base class.
			m_IDModelSet = Guid.Empty;
			m_Name = String.Empty;
			m_Ordinal = 0;
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Reads every column without a DBNull check. A DBNull name makes the string cast throw,
		/// and a DBNull ordinal makes Convert.ToInt32 throw InvalidCastException.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelSet = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODELSET].ToString());
			m_Name = (string)dr[MEMBER_NAME];
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
		}

		/// <summary>
		/// Column positions come from the table's own indexes by name, independent of the
		/// DataMembers order. A missing column gives index -1, and that assignment throws.
		/// </summary>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSET)] = m_IDModelSet;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
            if (!IsValid) return;
		}


		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
            // Saves only this object, and only when it is valid and either checked out or new.
            // Returns false if Update fails and true in every other case, including for an invalid
            // object.
            if (IsValid && (IsCheckedout || IsNew))
            {
                if (!Update(throwException)) return false;
            }
            return true;
		}

        #endregion  //Generation specific code
        #endregion  //Public properties (no members)

        #region Relations - Parent

        // add a read-only property that returns the parent collection if set
        /// <summary>
        /// The ModelSetMembers Members Collection
        /// </summary>
        public ModelSetMembers  Parent
        {
            get {
                OnAccess();
                // Casts the stored parent to ModelSetMembers. A null parent returns null, and a
                // parent of another collection type makes the cast throw.
                return (ModelSetMembers )this.m_Parent;
                 }
        }

        #endregion

        #region Relations - Histories
	
		/// <summary>
		/// View this object's History object.
		/// </summary>
		public ModelSetMemberHistories  History
		{
			get
			{
				// Builds a new history collection on every read; nothing is cached.
				ModelSetMemberHistories  output = (ModelSetMemberHistories) this.Root().Factory.CreateModelSetMemberHistories(this.Root(), this);
				return output;
			}

		}
		#endregion

        #region Public Properties (members)

        [System.ComponentModel.Category("Modelset, Model"), System.ComponentModel.Description("Mandatory")]
		public System.Guid  ModelSetID {
			get { return this.m_IDModelSet; }
			// This internal setter writes the key directly, skipping OnAccess, CanChange and
			// SetChanged, so the object is not marked as changed.
			internal set {
				// no setter check of readonly, IsReadOnly value can't be changed
				this.m_IDModelSet = value;
			}
		}
	
        [System.ComponentModel.Category("Modelset, Model"), System.ComponentModel.Description("Mandatory")]
        [DataModelAttribute(typeof(ModelSet))]
		public ModelSet  ModelSet {
			get {
				// A cache hit returns directly. A miss builds a ModelSets collection filtered by
				// the key in upper case and indexes it by that key. An empty key throws
				// EmptyMemberPropertyException instead of returning null.
				if (m_IDModelSet != Guid.Empty)
				{
					// get current member that identification is ID
					ITreeBase  member = (ITreeBase) this.Root().Cache.GetObject(m_IDModelSet);
					if (member is ModelSet)
					{
						return (ModelSet)member;
					}

                    ModelSets m_collection = this.Root().Factory.CreateModelSets(null, IsReadOnly);
                    m_collection.Init(WC_PREFIX + "ID='" + m_IDModelSet.ToString().ToUpper() + "'");
                    return m_collection[m_IDModelSet];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ModelSet");
				}
			}
			set 
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

				if (CanChange(true)) 
				{
					if (value != null)
					{
						// Only a set whose Root() equals this object's root is accepted. Otherwise
						// the exception reports both CosID values.
						if (this.Root() == value.Root())
						{
							m_IDModelSet = value.Identification();
						}
						else
						{
							// can't use different root
							throw new AlnoLix.Tree.InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						// Null is rejected, so this setter cannot clear the key. SetChanged runs
						// only after a key has been stored.
						throw new AlnoLix.Tools.DWCoreEmptyArgumentException("ModelSet");
					}

					SetChanged();
				}
			}
		}

        [System.ComponentModel.Category("Mandatory"), System.ComponentModel.Description("Mandatory")]
		public string  Name {
			get 
			{ 
			    OnAccess();
			    return this.m_Name;
			}
			set 
			{
                // OnAccess runs only when the root allows setters to refresh members. The field
                // changes only if CanChange(true) returns true.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

				if (CanChange(true)) 
				{
					
					m_Name = value;
					SetChanged();
				}
			}
		}

        [System.ComponentModel.Category("Mandatory"), System.ComponentModel.Description("Mandatory")]
		public int  Ordinal {
			get 
			{ 
			    OnAccess();
			    return this.m_Ordinal;
			}
			set 
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    // read access event, make sure we are loaded
                    OnAccess();
                }

				// An ordinal is always stored as a plain int. Writing 0 cannot be told apart from
				// the value Clear leaves behind.
				if (CanChange(true)) 
				{
					
					m_Ordinal = value;
					SetChanged();
				}
			}
		}			

        #endregion  //Public Properties (members)
	}
}
