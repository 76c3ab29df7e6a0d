using System;
using ZalneZa.Common;
using AlnoLix.Tree.Interface;
using AlnoLix.Tools;
using AlnoLix.Tree.WS;
using System.Data;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
	/// <summary>
	/// SYS_ModelSet
	/// </summary>
	public class ModelSet : global::AlnoLix.Tree.DataObjectBase
	{
		#region Class & Object information
        /// <summary>
        /// These two names are kept apart although equal: CLASSNAME names the class, OBJECT_TYPE is
        /// what ObjectType() and ObjectName() report.
        /// </summary>
        internal const String CLASSNAME = "ModelSet";
        internal const String OBJECT_TYPE = "ModelSet";
        internal const Boolean OBJECTGROUP_SSO = false;
        #endregion

		#region RDBMS

        /// <summary>
        /// The MEMBER_ constants are the database column names; RefreshMember, UpdateMember and
        /// DataMembers all index rows by them, so renaming one here renames the column everywhere.
        /// </summary>
        internal const String MEMBER_ID = "ID"; 
        internal const String MEMBER_IDMODELDIMENSION = "IDModelDimension"; 
        internal const String MEMBER_NAME = "Name"; 
        internal const String MEMBER_DESCRIPTION = "Description"; 
        internal const String MEMBER_USESQLLIST = "UseSQLList"; 
        internal const String MEMBER_IDMODELSQLLIST = "IDModelSQLList"; 
        internal const String MEMBER_ORDINAL = "Ordinal"; 
        internal const String MEMBER_USEOFFLINE = "UseOffline"; 
        internal const String MEMBER_FLATENTRY = "FlatEntry"; 
        internal const String MEMBER_ISNAVIGATION = "IsNavigation"; 
        internal const String MEMBER_ISRECURSIVE = "IsRecursive"; 
        internal const String MEMBER_RECURSIVEMEMBER = "RecursiveMember";
         #region Propertynames
        /// <summary>
		/// OID Property name for ModelSet
		/// </summary>
        public static string Property_ID { get { return ModelSet.MEMBER_ID; } }

        /// <summary>
		/// IDModelDimension Property name for ModelSet
		/// </summary>
        public static string Property_IDModelDimension { get { return ModelSet.MEMBER_IDMODELDIMENSION; } }

        /// <summary>
		/// Name Property name for ModelSet
		/// </summary>
        public static string Property_Name { get { return ModelSet.MEMBER_NAME; } }

        /// <summary>
		/// Description Property name for ModelSet
		/// </summary>
        public static string Property_Description { get { return ModelSet.MEMBER_DESCRIPTION; } }

        /// <summary>
		/// UseSQLList Property name for ModelSet
		/// </summary>
        public static string Property_UseSQLList { get { return ModelSet.MEMBER_USESQLLIST; } }

        /// <summary>
		/// IDModelSQLList Property name for ModelSet
		/// </summary>
        public static string Property_IDModelSQLList { get { return ModelSet.MEMBER_IDMODELSQLLIST; } }

        /// <summary>
		/// Ordinal Property name for ModelSet
		/// </summary>
        public static string Property_Ordinal { get { return ModelSet.MEMBER_ORDINAL; } }

        /// <summary>
		/// UseOffline Property name for ModelSet
		/// </summary>
        public static string Property_UseOffline { get { return ModelSet.MEMBER_USEOFFLINE; } }

        /// <summary>
		/// FlatEntry Property name for ModelSet
		/// </summary>
        public static string Property_FlatEntry { get { return ModelSet.MEMBER_FLATENTRY; } }

        /// <summary>
		/// IsNavigation Property name for ModelSet
		/// </summary>
        public static string Property_IsNavigation { get { return ModelSet.MEMBER_ISNAVIGATION; } }

        /// <summary>
		/// IsRecursive Property name for ModelSet
		/// </summary>
        public static string Property_IsRecursive { get { return ModelSet.MEMBER_ISRECURSIVE; } }

        /// <summary>
		/// RecursiveMember Property name for ModelSet
		/// </summary>
        public static string Property_RecursiveMember { get { return ModelSet.MEMBER_RECURSIVEMEMBER; } }
        #endregion
        #endregion

        #region Calculated Columns
        #endregion

		#region CLASSLEVEL 

		/// <summary>
		/// Lists every persisted column of a ModelSet; a column added to the class must be added
		/// here, in RefreshMember and in UpdateMember together.
		/// </summary>
		internal override global::System.Collections.Specialized.StringCollection DataMembers() 
		{
			return new global::System.Collections.Specialized.StringCollection() 
			{
                 MEMBER_ID, 
                 MEMBER_IDMODELDIMENSION, 
                 MEMBER_NAME, 
                 MEMBER_DESCRIPTION, 
                 MEMBER_USESQLLIST, 
                 MEMBER_IDMODELSQLLIST, 
                 MEMBER_ORDINAL, 
                 MEMBER_USEOFFLINE, 
                 MEMBER_FLATENTRY, 
                 MEMBER_ISNAVIGATION, 
                 MEMBER_ISRECURSIVE, 
                 MEMBER_RECURSIVEMEMBER
            };
		}

		#endregion


        #region Constructors


		#region JIT INSERT CONSTRUCTOR

		/// <summary>
		/// Only the factory and collections create a ModelSet, always inside a parent ModelSet
		/// collection.
		/// </summary>
		protected internal ModelSet(DataCollectionBase<ModelSet> Parent, Boolean ReadOnly) : base( Parent, ReadOnly )
		{
        }


		#endregion JIT INSERT CONSTRUCTOR


        #endregion Constructors

        #region Internal Object structure handling
		/// <summary>
		/// Get the Identification of the Object within the root
		/// </summary>
		public override Guid Identification() 
		{
			// Returns the raw ID without OnAccess, so it works before the object is loaded and is
			// Guid.Empty for an object that has none yet.
			return this.m_ID;
		}

		internal override void Identification(Guid ID)
		{
            this.m_ID = ID;
		}
		internal override String IdentificationColumn() 
		{
			return ModelSet.MEMBER_ID;
		}

		/// <summary>
		/// Determines whether or not this object type is member of the SSO trees
		/// </summary>
		/// <returns>True if this object type is member of the SSO trees</returns>
		internal override bool IsSsoMember()
		{
			return ModelSet.OBJECTGROUP_SSO;
		}


        #region TheCSharpSideMustNeverReferenceThis, changelogs , timestamps and debug info
        /// <summary>
        /// Determines whether or not this object type is inherited
        /// </summary>
        /// <returns>True if this object type is inherited</returns>
        internal override bool MultipleParentType()
        {
            // True means ModelSet can hang under more than one parent type, which the
            // IDModelDimension setter relies on when it moves the object between collections.
            return true;
        }

        /// <summary>
        /// Returns the name of the object
        /// </summary>
        public override string IdentificationName()
        {
            // Loads the object first, so the name is never the empty default of an unloaded
            // object.
            this.OnAccess();
            return this.m_Name;
        }

        /// <summary>
        /// Returns the object type
        /// </summary>
        public override string ObjectType()
        {
            return ModelSet.OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return ModelSet.OBJECT_TYPE;
        }
        #endregion 

        #endregion

		#region Refresh Collections
        /// <summary>
        /// Force collections to be refreshed next time they are accessed
        /// </summary>
        protected override void RefreshCollections()
        {
            // An object without an ID has no rows to re-query, so its child collections are left
            // as they are.
            if (this.ID == Guid.Empty)
                return;
            // Only collections already built are marked; unbuilt ones load fresh on first access
            // anyway.
            if (this.m_ModelSetSteps != null)
                this.m_ModelSetSteps.ForceRefresh();

            if (this.m_ModelSetMembers != null)
                this.m_ModelSetMembers.ForceRefresh();
        }
		#endregion

        #region Others
		/// <summary>
		/// Returns true if names should be unique for each level
		/// of the tree structure, this is only valid for simple object types
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// False lets sibling model sets share a name.
			return false;
		}
	

        #endregion Others
	#region LAZY PROPERTIES
        /// <summary>
        /// Clears this modelset to an uninitialized state
        /// </summary>
        protected internal override void Clear()
        {
            
            // Base state is reset first, then every field returns to the same default it has at
            // construction, so a cleared object matches a new one.
            base.Clear(); 
			
	 		this.m_IDModelDimension = Guid.Empty; 

			this.m_Name = ""; 

			this.m_Description = null; 

			this.m_UseSQLList = false; 

			this.m_IDModelSQLList = Guid.Empty; 

			this.m_Ordinal = 0; 

			this.m_UseOffline = false; 

			this.m_FlatEntry = false; 

			this.m_IsNavigation = false; 

			this.m_IsRecursive = false; 

			this.m_RecursiveMember = null; 
            
            //  child collections
            this.m_ModelSetSteps = null; 
            this.m_ModelSetMembers = null; 
        }

        #region Optimized Refresh
        /// <summary>
        /// Determines whether or not this object type support optimized refresh upon paging or lazy loading
        /// </summary>
        /// <returns>True if this object type supports optimized refresh, false otherwise</returns>
        internal override bool SupportLazyLoading()
        {
            // False means the collection refreshes this object in full rather than in a paged or
            // lazy way.
            return false;
        }

        /// <summary>
        /// Utilized by datacollections to quickly refresh the object with only the minimum overhead 
        /// required.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            // ID, IDModelDimension, Name and the flag columns are read without a DBNull check, so
            // a NULL there throws; only Description, IDModelSQLList and RecursiveMember may be
            // NULL.
            this.m_ID = DWConvertion.ToGuid(dr[ModelSet.MEMBER_ID].ToString()); 

			this.m_IDModelDimension = DWConvertion.ToGuid(dr[ModelSet.MEMBER_IDMODELDIMENSION].ToString()); 

			this.m_Name = (string)dr[ModelSet.MEMBER_NAME]; 

			if(!(dr[ModelSet.MEMBER_DESCRIPTION] is DBNull)) 
				this.m_Description = (string)dr[ModelSet.MEMBER_DESCRIPTION]; 
			else 
				this.m_Description = null; 

			this.m_UseSQLList = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_USESQLLIST]); 

			// A NULL link becomes Guid.Empty, the same value UpdateMember writes back as NULL, so
			// an empty link survives a save and reload unchanged.
			if(!(dr[ModelSet.MEMBER_IDMODELSQLLIST] is DBNull)) 
				this.m_IDModelSQLList = DWConvertion.ToGuid(dr[ModelSet.MEMBER_IDMODELSQLLIST].ToString()); 
			else 
				this.m_IDModelSQLList = Guid.Empty; 

			this.m_Ordinal = Convert.ToInt32(dr[ModelSet.MEMBER_ORDINAL]); 

			this.m_UseOffline = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_USEOFFLINE]); 

			this.m_FlatEntry = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_FLATENTRY]); 

			this.m_IsNavigation = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_ISNAVIGATION]); 

			this.m_IsRecursive = DWConvertion.ToBoolean(dr[ModelSet.MEMBER_ISRECURSIVE]); 

			if(!(dr[ModelSet.MEMBER_RECURSIVEMEMBER] is DBNull)) 
				this.m_RecursiveMember = (string)dr[ModelSet.MEMBER_RECURSIVEMEMBER]; 
			else 
				this.m_RecursiveMember = null; 
		}


        /// <summary>
        /// This method must always update the datatable and object references with the 
        /// values from the object.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
           
            // Each value is placed by looking up its column's index, so the order of columns in
            // the table does not matter, but every MEMBER_ column must exist in it.
            arr[dt.Columns.IndexOf(ModelSet.MEMBER_ID)] = this.m_ID; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_IDMODELDIMENSION)] = this.m_IDModelDimension; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_NAME)] = this.m_Name; 

			// A null string goes into the row as null, not DBNull; only IDModelSQLList is
			// converted to DBNull here.
			arr[dt.Columns.IndexOf(ModelSet.MEMBER_DESCRIPTION)] = this.m_Description; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_USESQLLIST)] = this.m_UseSQLList; 

			// Guid.Empty stands for "no ModelSQLList" and is stored as NULL.
			if (this.m_IDModelSQLList == Guid.Empty)
                arr[dt.Columns.IndexOf(ModelSet.MEMBER_IDMODELSQLLIST)] = DBNull.Value; 
			else
 			    arr[dt.Columns.IndexOf(ModelSet.MEMBER_IDMODELSQLLIST)] = this.m_IDModelSQLList; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ORDINAL)] = this.m_Ordinal; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_USEOFFLINE)] = this.m_UseOffline; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_FLATENTRY)] = this.m_FlatEntry; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ISNAVIGATION)] = this.m_IsNavigation; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_ISRECURSIVE)] = this.m_IsRecursive; 

			arr[dt.Columns.IndexOf(ModelSet.MEMBER_RECURSIVEMEMBER)] = this.m_RecursiveMember; 
		}


        /// <summary>
        /// "Cleans up" the object after Update have been called
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }
        #endregion

        /// <summary>
        /// This method must always load any lazy properties it is possible
        /// to load, including any null values in ref. to other objects.
        /// </summary>
        /// <param name="refresh">Will be set true if we are from a refresh</param>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
          // Nothing lazy to load: SupportLazyLoading is false and every column is read in
          // RefreshMember.
          if (IsValid)
          {
			//if possible, load any lazy members here
          }
        }

        /// <summary>
        /// Unload any lazy properties that has not been changed, but only if recursive is 
        /// true, the collections also exists. (If collections not exists, they have not have 
        /// been accessed by us, so its not our responsability to unload them)
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // A collection never accessed is null and is skipped; only collections this object
            // built are unloaded.
            if (recursive)
            {
                if (this.m_ModelSetSteps != null)
                    this.m_ModelSetSteps.UnloadLazyProperties(true);

                if (this.m_ModelSetMembers != null)
                    this.m_ModelSetMembers.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Updates an object and an arbitrary number of child collections 
        /// recursively. This is one of the few functions that will handle 
        /// timestamps in the root manually. This function *does not* commit the
        /// transaction in any case, and does not handle inserts of new child
        /// collections, nor fully updated childcollections not yet present in the 
        /// database, since this can result in a large number of pending inserts to
        /// be lost if an exception is thrown. This is version is currently used by checkin as well. 
        /// </summary>
        /// <param name="recursive">
        /// Child collections must be updated recursively
        /// </param>
        /// <param name="throwException">
        /// If true, classspecified exceptions will be thrown if errors occur, otherwise
        /// the function will simply return false if the update fails.
        /// </param>
        /// <returns>
        /// True if all updates were successfull, otherwise false.
        /// </returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An invalid object is neither saved nor descended into, and counts as success.
            if (IsValid)
            {
                // The row itself is written only when checked out or new; children of an unchanged
                // parent are still updated below.
                if (this.IsCheckedout || this.IsNew) 
                {
                    if (!Update(throwException))
                        return false;
                }
                
                // Members are written before steps, and the first failure stops the rest, leaving
                // later collections unsaved within the same uncommitted transaction.
                if (recursive && this.m_ModelSetMembers != null)
                {
                    if (! this.m_ModelSetMembers.UpdateChilds(recursive, throwException))
                        return false;
                }

                if (recursive && this.m_ModelSetSteps != null)
                {
                    if (! this.m_ModelSetSteps.UpdateChilds(recursive, throwException))
                        return false;
                }
            }
            return true;
        }
	#endregion

	#region MEMBERS

        private Guid m_ID;
        private Guid m_IDModelDimension;
        private String m_Name = "";
        private String m_Description;
        private Boolean m_UseSQLList;
        private Guid m_IDModelSQLList;
        private Int32 m_Ordinal;
        private Boolean m_UseOffline;
        private Boolean m_FlatEntry;
        private Boolean m_IsNavigation;
        private Boolean m_IsRecursive;
        private String m_RecursiveMember;
        private ModelSetSteps m_ModelSetSteps;
        private ModelSetMembers m_ModelSetMembers;

        /// <summary>
        /// Cached ObjectId wrapper, built from m_ID on first use of Oid.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id = null;
        /// <summary>
		/// Returns the OID of the ModelSet
		/// </summary>
		public Guid ID  
		{ 
			get
			{
				return this.m_ID;
			}
		}

        /// <summary>
        /// Strongly typed identifier of ModelSet, can be used where 
        /// an object is required, for example EventArgs for triggering
        /// events 
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built once; if the ID is assigned afterwards the cached Oid still holds the old
                // value.
                if (_id == null)
                    _id = new ZalneZa.Common.ObjectId(this.m_ID);
                return _id;
            }
        }

        /// <summary>
        /// Returns the collection of history objects
        /// </summary>
        public ModelSetHistories History
        {
            get
            {
                // A new history collection is built on every read, so keep the result instead of
                // reading History repeatedly.
                ModelSetHistories col = this.Root().Factory.CreateModelSetHistories(this.Root(), this);
                return col;
            }
        }

        /// <summary>
        /// Sets or Gets the IDModelDimension of the ModelSet 
        /// The IDModelDimension references the ModelDimension
        /// that is the IDModelDimension of this modelset object
        /// </summary>
        public Guid IDModelDimension 
        { 
			get
			{
				this.OnAccess();
				return this.m_IDModelDimension;
			}
			set
			{
                // The root decides whether a setter loads the object first; without it a later
                // load may overwrite the value just set.
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                // Assignments on an object that cannot change are ignored without error, and
                // nothing is marked changed.
                if (this.CanChange(true))
				{
					this.m_IDModelDimension = value; 
                    // Changing the dimension also moves the object into that dimension's ModelSets
                    // collection so the tree matches the foreign key; no move happens when that
                    // dimension cannot be found.
                    if (this.ModelDimension != null)
                        if (!this.Parent.Equals(this.ModelDimension.ModelSets))
                        {
                            ApplicationContext.Log.Debug(GetType(), 101, "ModelSet {0} is changing Parent to {1}" , Identification(), this.ModelDimension.Identification());
                            this.Parent = this.ModelDimension.ModelSets;
                        }

                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Get the ModelDimension object that is the IDModelDimension 
        /// 
        /// This method will first try to find the object in the cache. If
        /// the object is not found it will create a new ModelDimensions collection 
        /// and refresh that using the unique identifier of the object. If still
        /// not found, it will return null. Any other errors may result in 
        /// an exception.
        /// <see cref="ModelDimension"/>
        /// </summary>
        public ModelDimension ModelDimension 
        { 
			get
			{
				this.OnAccess();
				// Guid.Empty means no dimension, and returns null without touching the cache or
				// database.
				if (this.m_IDModelDimension != Guid.Empty)
				{
                    ITreeBase data = this.Root().Cache.GetObject(this.m_IDModelDimension);
                    if (data is ModelDimension)
                        return (ModelDimension) data;
					else
					{
						// A miss in the cache loads just the one dimension by ID, into a
						// collection with no parent that nothing here keeps.
						ModelDimensions members = this.Root().Factory.CreateModelDimensions(null, this.IsReadOnly);
                        // For example, ID 1a2b...ef yields the filter ID='1A2B...EF'; the GUID is
                        // always written in upper case.
                        members.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModelDimension.ToString().ToUpper() + "'");
                        return members[this.m_IDModelDimension];
					}
				}
				else
					return null;
			}
		}


        /// <summary>
        /// Sets or Gets the Name of the ModelSet 
        /// </summary>
        public String Name 
        { 
			get
			{
				this.OnAccess();
				return this.m_Name;
			}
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


        /// <summary>
        /// Sets or Gets the Description of the ModelSet 
        /// </summary>
        public String Description 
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


        /// <summary>
        /// Sets or Gets the UseSQLList of the ModelSet 
        /// </summary>
        public Boolean UseSQLList 
        { 
			get
			{
				this.OnAccess();
				return this.m_UseSQLList;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_UseSQLList = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the IDModelSQLList of the ModelSet 
        /// The IDModelSQLList references the ModelSQLList
        /// that is the IDModelSQLList of this modelset object
        /// </summary>
        public Guid ModelSQLListID
        { 
			// Raw link value without OnAccess, so on an unloaded object it shows Guid.Empty; the
			// setter marks nothing as changed.
			get
			{
				return this.m_IDModelSQLList;
			}
			internal set
			{
					this.m_IDModelSQLList = value; 
			}
		}


        /// <summary>
        /// Get the ModelSQLList object that is the IDModelSQLList 
        /// Sets or Gets the ModelSQLList.
        /// If one tries to set the link to an object that does not exist 
        /// in the database, property remains unchanged and no link will be established.
        /// <see cref="ModelSQLList"/>
        /// </summary>
        public ModelSQLList ModelSQLList 
        { 
			get
			{
				this.OnAccess();
				// Same lookup as ModelDimension: cache first, then a one-row query by upper-case
				// ID, with null when no link is set.
				if (this.m_IDModelSQLList != Guid.Empty)
				{
                    ITreeBase data = this.Root().Cache.GetObject(this.m_IDModelSQLList);
                    if (data is ModelSQLList)
                        return (ModelSQLList) data;
					else
					{
						ModelSQLLists members = this.Root().Factory.CreateModelSQLLists(null, this.IsReadOnly);
                        members.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModelSQLList.ToString().ToUpper() + "'");
                        return members[this.m_IDModelSQLList];
					}
				}
				else
					return null;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
                    if (value != null)
                    {
                        // A ModelSQLList from another root is not linked; the link is cleared to
                        // Guid.Empty instead, and the object is still marked changed.
                        if (this.Root() == value.Root())
                            m_IDModelSQLList = value.Identification();
                        else
                            m_IDModelSQLList = Guid.Empty;
                    }
                    else
                        m_IDModelSQLList = Guid.Empty;

                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the Ordinal of the ModelSet 
        /// </summary>
        public Int32 Ordinal 
        { 
			get
			{
				this.OnAccess();
				return this.m_Ordinal;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_Ordinal = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the UseOffline of the ModelSet 
        /// </summary>
        public Boolean UseOffline 
        { 
			get
			{
				this.OnAccess();
				return this.m_UseOffline;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_UseOffline = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the FlatEntry of the ModelSet 
        /// </summary>
        public Boolean FlatEntry 
        { 
			get
			{
				this.OnAccess();
				return this.m_FlatEntry;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_FlatEntry = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the IsNavigation of the ModelSet 
        /// </summary>
        public Boolean IsNavigation 
        { 
			get
			{
				this.OnAccess();
				return this.m_IsNavigation;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_IsNavigation = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the IsRecursive of the ModelSet 
        /// </summary>
        public Boolean IsRecursive 
        { 
			get
			{
				this.OnAccess();
				return this.m_IsRecursive;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_IsRecursive = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the RecursiveMember of the ModelSet 
        /// </summary>
        public String RecursiveMember 
        { 
			get
			{
				this.OnAccess();
				return this.m_RecursiveMember;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_RecursiveMember = value; 


                    this.SetChanged();
                }

			}
		}

		/// <summary>
		/// Get the ModelSetSteps of this modelset objects
		/// </summary>
        public ModelSetSteps ModelSetSteps
		{
			get
			{
                // Built on first access and only once the object has an ID; before that the getter
                // returns null.
                if (this.m_ModelSetSteps == null && this.Identification() != Guid.Empty)
				{
					this.m_ModelSetSteps = this.Root().Factory.CreateModelSetSteps(this, IsReadOnly);
					// The second argument is false for a new object, whose steps are not yet in
					// the database.
					this.m_ModelSetSteps.Init(DataObjectBase.WC_PREFIX + "IDModelSet='" + this.Identification().ToString().ToUpper() + "'", ! this.IsNew);
				}
				return this.m_ModelSetSteps;
			}
		}

		/// <summary>
		/// Get the ModelSetMembers of this modelset objects
		/// </summary>
        public ModelSetMembers ModelSetMembers
		{
			get
			{
                // Same rules as ModelSetSteps: built lazily, null while the ID is empty, filtered
                // by IDModelSet.
                if (this.m_ModelSetMembers == null && this.Identification() != Guid.Empty)
				{
					this.m_ModelSetMembers = this.Root().Factory.CreateModelSetMembers(this, IsReadOnly);
					this.m_ModelSetMembers.Init(DataObjectBase.WC_PREFIX + "IDModelSet='" + this.Identification().ToString().ToUpper() + "'", ! this.IsNew);
				}
				return this.m_ModelSetMembers;
			}
		}


	#endregion
    }
}
