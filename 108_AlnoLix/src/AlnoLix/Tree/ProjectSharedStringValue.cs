/*
 * Represents one language's text for a shared project string, stored as a row holding its own key,
 * the shared string key, the language key and the content. The three keys are read eagerly in
 * RefreshMember, while Content is loaded lazily through LoadLazy and can be dropped again by
 * FreeUnchangedLazyProperties if it was not edited. UpdateMember forces the lazy load before
 * writing the row, and UpdateMemberFinished clears the edit flag afterwards. PostChanged clears
 * the value cache of the owning ProjectSharedString, and changing IDProjectSharedString moves this
 * object into that string's value collection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Specialized;
using AlnoLix.Tools;
using ZalneZa.Common;
using ZalneZa.Common.SqlSchema;
using ZalneZa.Common.ComputerInteraction;
using ZalneZa.Common.Application;
using ZalneZa.Common.Threading;
using ZalneZa.Common.CodeProfiling;

namespace AlnoLix.Tree
{
	////////////////////////////////////////////////////////////////////////
	// ProjectSharedStringValue
	////////////////////////////////////////////////////////////////////////
	public class ProjectSharedStringValue : DataObjectBase
	{
        // This number is incremented every time the class is manually updated!!! 
        // It is used for analysing what software produced a certain xml entry.
        // GeneratedClassVersion=7


		// Class constants
		internal const string CLASSNAME								= "ProjectSharedStringValue";
		/// <summary>
		/// Same text as CLASSNAME; returned by ObjectType and ObjectName.
		/// </summary>
		internal const string OBJECT_TYPE							= "ProjectSharedStringValue";
		internal const bool	OBJECTGROUP_SSO							= false;

		// Members



		internal const string MEMBER_ID								= "ID";

        internal const string MEMBER_IDPROJECTSHAREDSTRING			= "IDProjectSharedString";

        internal const string MEMBER_IDPROJECTLANGUAGE				= "IDProjectLanguage";

        internal const string MEMBER_CONTENT						= "Content";

        // Member variables
		private global::ZalneZa.Common.ObjectId _id = null;
        private System.Guid m_ID = System.Guid.Empty;					// PrimaryKey, NameConstraint, ExternalValue, NotNull

        private System.Guid m_IDProjectSharedString = System.Guid.Empty;     // ExternalKey, BaseAssociation
        private System.Guid m_IDProjectLanguage = System.Guid.Empty;     // ExternalKey, BaseAssociation

        /// <summary>
        /// Holds the text only after LoadLazy or the setter has run; otherwise it is null, and it
        /// is also null when the column is DBNull.
        /// </summary>
        private string m_Content = null; // ExternalValue
        /// <summary>
        /// True once Content has been loaded or assigned, so the getter does not load it again.
        /// </summary>
        private bool m_Lazy_Content = false;
        /// <summary>
        /// True from a Content assignment until UpdateMemberFinished; while it is set,
        /// FreeUnchangedLazyProperties keeps the text in memory.
        /// </summary>
        private bool m_Changed_Content = false;

		// Business logic methods
		protected override void PostChanged()
		{
			// Reads the ProjectSharedString property, which returns null for an empty key and may
			// query the store when the string is not cached.
			ProjectSharedString obj = this.ProjectSharedString;

			if(obj != null)
			{
				// Drops the owning string's cached values so that a later read sees this change.
				obj.ClearValueCache();
			}
		}


		/// <summary>
		/// Accessor to the member names used in this class.
		/// </summary>
		public static string	Property_ID {get {return ProjectSharedStringValue.MEMBER_ID;}}
		public static string	Property_IDProjectSharedString {get {return ProjectSharedStringValue.MEMBER_IDPROJECTSHAREDSTRING;}}
		public static string	Property_IDProjectLanguage {get {return ProjectSharedStringValue.MEMBER_IDPROJECTLANGUAGE;}}
		public static string	Property_Content {get {return ProjectSharedStringValue.MEMBER_CONTENT;}}



		// intern (called by DataObjectBase)
		internal override StringCollection DataMembers()
		{
			// Lists Content with the eager keys, although RefreshMember leaves it to LoadLazy.
			return new StringCollection() {
			ProjectSharedStringValue.MEMBER_ID,
			ProjectSharedStringValue.MEMBER_IDPROJECTSHAREDSTRING,
			ProjectSharedStringValue.MEMBER_IDPROJECTLANGUAGE,
			ProjectSharedStringValue.MEMBER_CONTENT		};
		}

        // ********************
        // Constructor
        // ********************
        protected internal ProjectSharedStringValue (DataCollectionBase<ProjectSharedStringValue> Parent, bool ReadOnly)
            :base(Parent, ReadOnly)
		{
			// Initializing members
		}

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

		internal override bool MultipleParentType()
		{
			return true;
		}


		public override string IdentificationName()
		{
			return "";
		}

		public override string ObjectType()
		{
			return ProjectSharedStringValue.OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return ProjectSharedStringValue.OBJECT_TYPE;
		}

		/// <summary>
		/// Builds and handles the Collections
		/// </summary>
		protected override void RefreshCollections()
		{
		}


		protected override bool MakeNameUnique()
		{
			return false;
		}

	// ********************
	// protected/internal
	// ********************
		protected internal override void Clear()
		{
			// Resets the keys and the text; m_ID is kept.
			base.Clear();

            m_IDProjectSharedString = System.Guid.Empty;
            m_IDProjectLanguage = System.Guid.Empty;
            m_Content = null;
		}

		internal override bool SupportLazyLoading()
		{
			// True, so Content is fetched through LoadLazy rather than RefreshMember.
			return true;
		}

		/// <summary>
		/// Only the three keys are read here; Content is left to LoadLazy.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			// Not included by primary key
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());

            // 2-ary
            m_IDProjectSharedString = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTSHAREDSTRING].ToString());

            // 2-ary
            m_IDProjectLanguage = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTLANGUAGE].ToString());
		}



		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// Loads Content first when needed, so the saved row carries the stored text rather
			// than a null left by an unloaded or freed field.
			if(LazyLoaded() == false)
			{
				LoadLazyProperties(true);
			}

			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTSHAREDSTRING)] = m_IDProjectSharedString;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTLANGUAGE)] = m_IDProjectLanguage;
			arr[dt.Columns.IndexOf(MEMBER_CONTENT)] = m_Content;
		}

		protected override void UpdateMemberFinished()
		{
			// Called after a save; the text now matches the store and may be freed again.
			m_Changed_Content = false;
		}


		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid == false)
			{
				return;
			}

            // Loads when Content has not been loaded yet, or when refresh is true. Example: after
            // Content is set to "x" and refresh is false, the condition fails and the unsaved "x"
            // survives; with refresh true it is replaced by the row's value and the edit flag is
            // cleared.
            if (m_Lazy_Content == false || (m_Lazy_Content == true && refresh != false))
			{
				if (!(dr[MEMBER_CONTENT] is DBNull))
				{
					m_Content = (string)dr[MEMBER_CONTENT];
				}
				else
				{
					m_Content = null;
				}
				m_Lazy_Content = true;
				m_Changed_Content = false;
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			// Frees only loaded, unedited text; an edited value stays until it is saved.
			if (m_Lazy_Content && !m_Changed_Content)
			{
				m_Lazy_Content = false;
                m_Content = null;
			}
		}


		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{

			// Only a valid object that is checked out or new is saved, and false comes only from a
			// failed Update.
			if (IsValid)
			{
				if (IsCheckedout || IsNew)
				{
					if (! Update(throwException))
					{
						return false;
					}
				}
			}
			return true;
		}


	// ********************
	//
	// Public
	//
	// ********************

		public System.Guid ID
		{
			get
			{
				return m_ID;
			}

		}

		/// <summary>
		/// Gets the ObjectID of the object. This cannot change, because the ID cannot change.
		/// </summary>
		public ObjectId Oid
		{
			get
			{
				if (_id == null)
				{
					_id = new ObjectId(m_ID);
				}
				return _id;
			}
		}


		public ProjectSharedStringValueHistories History
		{
			get
			{
				// A new history collection is created on every read.
				ProjectSharedStringValueHistories objs = Root().Factory.CreateProjectSharedStringValueHistories(Root(), this);
				return objs;
			}
		}



		public System.Guid IDProjectSharedString
		{
			get
			{
				// OnAccess runs before the key is returned.
				OnAccess();
				return m_IDProjectSharedString;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange( true )) //Throws exception if Not
				{
					// The key is assigned first so that ProjectSharedString below resolves the new
					// string.
					m_IDProjectSharedString = value;
					//Change Parent to another ProjectSharedString
					if( this.ProjectSharedString != null && !this.Parent.Equals(this.ProjectSharedString.ProjectSharedStringValues) )
					{
						// Log
						ApplicationContext.Log.Debug(this.GetType(),
							(int)InfoAndExceptionCodeEnum.OBJ_CHANGE_PARENT_NEW,
							"ProjectSharedStringValue {0} is changing Parent to {1}",
							this.Identification(), ProjectSharedString.Identification());

						// Moves this object into the new string's ProjectSharedStringValues when
						// its current parent is another collection; an empty key resolves to null
						// and leaves the parent as it is.
						this.Parent = this.ProjectSharedString.ProjectSharedStringValues;
					}
					// Still called when no re-parenting happened.
					SetChanged();
				}
			}
		}


		public ProjectSharedString ProjectSharedString
		{
			get
			{
				// Unlike the other reference getters, an empty key yields null rather than an
				// exception.
				if (m_IDProjectSharedString != System.Guid.Empty)
				{
					ITreeBase obj = Root().Cache.GetObject(m_IDProjectSharedString);

					if (obj != null && obj is ProjectSharedString)
					{
						return (ProjectSharedString)obj;
					}

					// Fallback query: a new collection filtered on WC_PREFIX + "ID='" + upper-case
					// key + "'" and then indexed by the key.
					ProjectSharedStrings coll = Root().Factory.CreateProjectSharedStrings(null, IsReadOnly);
					coll.Init(DataObjectBase.WC_PREFIX + ProjectSharedString.MEMBER_ID + "='" + m_IDProjectSharedString.ToString().ToUpper() + "'");
					return coll[m_IDProjectSharedString];
				}
				return null;
			}
		}



		public System.Guid ProjectLanguageID
		{
			get
			{
				return m_IDProjectLanguage;
			}
			// The internal setter changes the key without CanChange or SetChanged.
			internal set
             {
                 m_IDProjectLanguage = value;
             }
		}


		public ProjectLanguage ProjectLanguage
		{
			get
			{
				// OnAccess runs here before the lookup, whereas ProjectLanguageID does not call
				// it.
				OnAccess();
				if (m_IDProjectLanguage != System.Guid.Empty)
                {
                    ITreeBase obj = Root().Cache.GetObject(m_IDProjectLanguage);

					if (obj != null && obj is ProjectLanguage)
					{
                        return (ProjectLanguage)obj;
					}

                    ProjectLanguages coll = Root().Factory.CreateProjectLanguages(null, IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + ProjectLanguage.MEMBER_ID + "='" + m_IDProjectLanguage.ToString().ToUpper() + "'");
					return coll[m_IDProjectLanguage];
				}
				else
				{
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ProjectLanguage");
				}
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange( true )) //Throws exception if Not
				{
					if (value != null)
					{
						// The language must share this object's root; otherwise
						// InconsistentMemberPropertyException is thrown and the key stays
						// unchanged.
						if (this.Root() == value.Root())
						{
							m_IDProjectLanguage = value.Identification();
						}
						else
						{
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), this.Root().CosID, value.Root().CosID);
						}
					}
					else
					{
						throw new DWCore.Tools.DWCoreEmptyArgumentException("ProjectLanguage");
					}
					SetChanged();
				}
			}
		}

		public string Content
		{
			get
			{
				OnAccess();
                // LoadLazyProperties runs only when this member is not loaded and the object also
                // reports its lazy members as not loaded.
                if (m_Lazy_Content == false && this.LazyLoaded() == false)
				{
					LoadLazyProperties(true);
				}
				return m_Content;
			}
			set
			{
				if (Root().AllowSetterToRefreshMember)
				{
					OnAccess();
				}
				if (CanChange( true ))				//Throws exception if Not
				{
					m_Content = value;
					// Marked as loaded and edited, so neither a later load without refresh nor
					// FreeUnchangedLazyProperties discards the new text.
					m_Lazy_Content = true;
					m_Changed_Content = true;
					SetChanged();
				}
			}
		}

	}
}
