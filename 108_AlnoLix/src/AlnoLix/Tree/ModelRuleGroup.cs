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
	/// SYS_ModelRuleGroup
	/// </summary>
	public class ModelRuleGroup : global::AlnoLix.Tree.DataObjectBase
	{
		#region Class & Object information
        internal const String CLASSNAME = "ModelRuleGroup";
        internal const String OBJECT_TYPE = "ModelRuleGroup";
        internal const Boolean OBJECTGROUP_SSO = false;
        #endregion

		#region RDBMS

        internal const String MEMBER_ID = "ID"; 
        internal const String MEMBER_IDMODEL = "IDModel"; 
        internal const String MEMBER_NAME = "Name"; 
        internal const String MEMBER_DESCRIPTION = "Description"; 
        internal const String MEMBER_ORDINAL = "Ordinal"; 
        internal const String MEMBER_IDPARENTRULEGROUP = "IDParentRuleGroup";
         #region Propertynames
        /// <summary>
		/// OID Property name for ModelRuleGroup
		/// </summary>
        public static string Property_ID { get { return ModelRuleGroup.MEMBER_ID; } }

        /// <summary>
		/// IDModel Property name for ModelRuleGroup
		/// </summary>
        public static string Property_IDModel { get { return ModelRuleGroup.MEMBER_IDMODEL; } }

        /// <summary>
		/// Name Property name for ModelRuleGroup
		/// </summary>
        public static string Property_Name { get { return ModelRuleGroup.MEMBER_NAME; } }

        /// <summary>
		/// Description Property name for ModelRuleGroup
		/// </summary>
        public static string Property_Description { get { return ModelRuleGroup.MEMBER_DESCRIPTION; } }

        /// <summary>
		/// Ordinal Property name for ModelRuleGroup
		/// </summary>
        public static string Property_Ordinal { get { return ModelRuleGroup.MEMBER_ORDINAL; } }

        /// <summary>
		/// IDParentRuleGroup Property name for ModelRuleGroup
		/// </summary>
        public static string Property_IDParentRuleGroup { get { return ModelRuleGroup.MEMBER_IDPARENTRULEGROUP; } }
        #endregion
        #endregion

        #region Calculated Columns
        #endregion

		#region CLASSLEVEL 

		internal override global::System.Collections.Specialized.StringCollection DataMembers() 
		{
			return new global::System.Collections.Specialized.StringCollection() 
			{
                 MEMBER_ID, 
                 MEMBER_IDMODEL, 
                 MEMBER_NAME, 
                 MEMBER_DESCRIPTION, 
                 MEMBER_ORDINAL, 
                 MEMBER_IDPARENTRULEGROUP
            };
		}

		#endregion


        #region Constructors


		#region JIT INSERT CONSTRUCTOR

		protected internal ModelRuleGroup(DataCollectionBase<ModelRuleGroup> Parent, Boolean ReadOnly) : base( Parent, ReadOnly )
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
			// Returns the raw ID without OnAccess; Guid.Empty until one is assigned.
			return this.m_ID;
		}

		internal override void Identification(Guid ID)
		{
            this.m_ID = ID;
		}
		internal override String IdentificationColumn() 
		{
			return ModelRuleGroup.MEMBER_ID;
		}

		/// <summary>
		/// Determines whether or not this object type is member of the SSO trees
		/// </summary>
		/// <returns>True if this object type is member of the SSO trees</returns>
		internal override bool IsSsoMember()
		{
			return ModelRuleGroup.OBJECTGROUP_SSO;
		}


        #region TheCSharpSideMustNeverReferenceThis, changelogs , timestamps and debug info
        /// <summary>
        /// Determines whether or not this object type is inherited
        /// </summary>
        /// <returns>True if this object type is inherited</returns>
        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// Returns the name of the object
        /// </summary>
        public override string IdentificationName()
        {
            this.OnAccess();
            return this.m_Name;
        }

        /// <summary>
        /// Returns the object type
        /// </summary>
        public override string ObjectType()
        {
            return ModelRuleGroup.OBJECT_TYPE;
        }

        public static string ObjectName()
        {
            return ModelRuleGroup.OBJECT_TYPE;
        }
        #endregion 

        #endregion

		#region Refresh Collections
        /// <summary>
        /// Force collections to be refreshed next time they are accessed
        /// </summary>
        protected override void RefreshCollections()
        {
            // Without an ID there are no child rows to re-query.
            if (this.ID == Guid.Empty)
                return;
            if (this.m_ModelRules != null)
                this.m_ModelRules.ForceRefresh();

            if (this.m_ModelRuleGroups != null)
                this.m_ModelRuleGroups.ForceRefresh();
        }
		#endregion

        #region Others
		/// <summary>
		/// Returns true if names should be unique for each level
		/// of the tree structure, this is only valid for simple object types
		/// </summary>
		protected override bool MakeNameUnique()
		{
			return false;
		}
	

        #endregion Others
	#region LAZY PROPERTIES
        /// <summary>
        /// Clears this modelrulegroup to an uninitialized state
        /// </summary>
        protected internal override void Clear()
        {
            
            // Base state first, then fields go back to their construction defaults; Ordinal
            // becomes NULL rather than zero.
            base.Clear(); 
			
	 		this.m_IDModel = Guid.Empty; 

			this.m_Name = ""; 

			this.m_Description = null; 

			// Ordinal is an IntValue that can be NULL; clearing sets it NULL in place instead of
			// replacing the instance.
			this.m_Ordinal.SetNull();
    
			this.m_IDParentRuleGroup = Guid.Empty; 
            
            //  child collections
            this.m_ModelRules = null; 
            this.m_ModelRuleGroups = null; 
        }

        #region Optimized Refresh
        /// <summary>
        /// Determines whether or not this object type support optimized refresh upon paging or lazy loading
        /// </summary>
        /// <returns>True if this object type supports optimized refresh, false otherwise</returns>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        /// <summary>
        /// Utilized by datacollections to quickly refresh the object with only the minimum overhead 
        /// required.
        /// </summary>
        internal override void RefreshMember(DataRow dr) 
        {
            // ID, IDModel and Name are read without DBNull checks, so a NULL in these columns
            // throws.
            this.m_ID = DWConvertion.ToGuid(dr[ModelRuleGroup.MEMBER_ID].ToString()); 

			this.m_IDModel = DWConvertion.ToGuid(dr[ModelRuleGroup.MEMBER_IDMODEL].ToString()); 

			this.m_Name = (string)dr[ModelRuleGroup.MEMBER_NAME]; 

			if(!(dr[ModelRuleGroup.MEMBER_DESCRIPTION] is DBNull)) 
				this.m_Description = (string)dr[ModelRuleGroup.MEMBER_DESCRIPTION]; 
			else 
				this.m_Description = null; 


			// A NULL Ordinal stays NULL rather than becoming 0, and UpdateMember writes it back as
			// DBNull.
			if(!(dr[ModelRuleGroup.MEMBER_ORDINAL] is DBNull)) 
				this.m_Ordinal.Value = Convert.ToInt32(dr[ModelRuleGroup.MEMBER_ORDINAL]);
			else 
				this.m_Ordinal.SetNull();

			// A NULL parent means a top-level rule group and is kept as Guid.Empty.
			if(!(dr[ModelRuleGroup.MEMBER_IDPARENTRULEGROUP] is DBNull)) 
				this.m_IDParentRuleGroup = DWConvertion.ToGuid(dr[ModelRuleGroup.MEMBER_IDPARENTRULEGROUP].ToString()); 
			else 
				this.m_IDParentRuleGroup = Guid.Empty; 
		}


        /// <summary>
        /// This method must always update the datatable and object references with the 
        /// values from the object.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
           
            arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_ID)] = this.m_ID; 

			arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_IDMODEL)] = this.m_IDModel; 

			arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_NAME)] = this.m_Name; 

			arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_DESCRIPTION)] = this.m_Description; 


			// Null Ordinal and empty parent ID are stored as NULL, mirroring RefreshMember so a
			// save and reload changes nothing.
			if (this.m_Ordinal.Null)
                arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_ORDINAL)] = DBNull.Value; 
			else
 			    arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_ORDINAL)] = this.m_Ordinal.Value; 

			if (this.m_IDParentRuleGroup == Guid.Empty)
                arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_IDPARENTRULEGROUP)] = DBNull.Value; 
			else
 			    arr[dt.Columns.IndexOf(ModelRuleGroup.MEMBER_IDPARENTRULEGROUP)] = this.m_IDParentRuleGroup; 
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
            if (recursive)
            {
                if (this.m_ModelRules != null)
                    this.m_ModelRules.UnloadLazyProperties(true);

                if (this.m_ModelRuleGroups != null)
                    this.m_ModelRuleGroups.UnloadLazyProperties(true);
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
            if (IsValid)
            {
                // The row is written only when checked out or new; the children are still visited.
                if (this.IsCheckedout || this.IsNew) 
                {
                    if (!Update(throwException))
                        return false;
                }
                
                // Rules are saved before sub-groups, and the first failure ends the update without
                // saving the rest.
                if (recursive && this.m_ModelRules != null)
                {
                    if (! this.m_ModelRules.UpdateChilds(recursive, throwException))
                        return false;
                }

                if (recursive && this.m_ModelRuleGroups != null)
                {
                    if (! this.m_ModelRuleGroups.UpdateChilds(recursive, throwException))
                        return false;
                }
            }
            return true;
        }
	#endregion

	#region MEMBERS

        private Guid m_ID;
        private Guid m_IDModel;
        private String m_Name = "";
        private String m_Description;
        /// <summary>
        /// Ordinal starts as a non-null value taken from IntValue.DefaultValue, while Clear()
        /// leaves it NULL.
        /// </summary>
        private IntValue m_Ordinal = new IntValue(IntValue.DefaultValue, false);
        private Guid m_IDParentRuleGroup;
        private ModelRules m_ModelRules;
        private ModelRuleGroups m_ModelRuleGroups;

        private global::ZalneZa.Common.ObjectId _id = null;
        /// <summary>
		/// Returns the OID of the ModelRuleGroup
		/// </summary>
		public Guid ID  
		{ 
			get
			{
				return this.m_ID;
			}
		}

        /// <summary>
        /// Strongly typed identifier of ModelRuleGroup, can be used where 
        /// an object is required, for example EventArgs for triggering
        /// events 
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                if (_id == null)
                    _id = new ZalneZa.Common.ObjectId(this.m_ID);
                return _id;
            }
        }

        /// <summary>
        /// Returns the collection of history objects
        /// </summary>
        public ModelRuleGroupHistories History
        {
            get
            {
                ModelRuleGroupHistories col = this.Root().Factory.CreateModelRuleGroupHistories(this.Root(), this);
                return col;
            }
        }

        /// <summary>
        /// Sets or Gets the IDModel of the ModelRuleGroup 
        /// The IDModel references the Model
        /// that is the Model of this modelrulegroup object
        /// </summary>
        public Guid IDModel 
        { 
			get
			{
				this.OnAccess();
				return this.m_IDModel;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					this.m_IDModel = value; 
                    // Changing the model also moves the group into that model's ModelRuleGroups
                    // collection; when the model cannot be found the parent stays as it is.
                    if (this.Model != null)
                        if (!this.Parent.Equals(this.Model.ModelRuleGroups))
                        {
                            ApplicationContext.Log.Debug(GetType(), 101, "ModelRuleGroup {0} is changing Parent to {1}" , Identification(), this.Model.Identification());
                            this.Parent = this.Model.ModelRuleGroups;
                        }

                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Get the Model object that is the IDModel 
        /// 
        /// This method will first try to find the object in the cache. If
        /// the object is not found it will create a new Models collection 
        /// and refresh that using the unique identifier of the object. If still
        /// not found, it will return null. Any other errors may result in 
        /// an exception.
        /// <see cref="Model"/>
        /// </summary>
        public Model Model 
        { 
			get
			{
				if (this.m_IDModel != Guid.Empty)
				{
                    ITreeBase data = this.Root().Cache.GetObject(this.m_IDModel);
                    if (data is Model)
                        return (Model) data;
					else
					{
						Models members = this.Root().Factory.CreateModels(null, this.IsReadOnly);
                        members.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModel.ToString().ToUpper() + "'");
                        return members[this.m_IDModel];
					}
				}
				else
					return null;
			}
		}


        /// <summary>
        /// Sets or Gets the Name of the ModelRuleGroup 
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
        /// Sets or Gets the Description of the ModelRuleGroup 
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
        /// Sets or Gets the Ordinal of the ModelRuleGroup 
        /// </summary>
        public IntValue Ordinal 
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
					// The getter returns the same IntValue instance, so changing it in place skips
					// CanChange and SetChanged; assign a value through this setter to mark a
					// change.
					this.m_Ordinal = value; 


                    this.SetChanged();
                }

			}
		}


        /// <summary>
        /// Sets or Gets the IDParentRuleGroup of the ModelRuleGroup 
        /// </summary>
        public Guid IDParentRuleGroup 
        { 
			get
			{
				this.OnAccess();
				return this.m_IDParentRuleGroup;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                
                if (this.CanChange(true))
				{
					// Only the foreign key changes here; unlike IDModel the group is not moved to
					// the new parent's ModelRuleGroups collection.
					this.m_IDParentRuleGroup = value; 


                    this.SetChanged();
                }

			}
		}

		/// <summary>
		/// Get the ModelRules of this modelrulegroup objects
		/// </summary>
        public ModelRules ModelRules
		{
			get
			{
                if (this.m_ModelRules == null && this.Identification() != Guid.Empty)
				{
					this.m_ModelRules = this.Root().Factory.CreateModelRules(this, IsReadOnly);
					this.m_ModelRules.Init(DataObjectBase.WC_PREFIX + "IDModelRuleGroup='" + this.Identification().ToString().ToUpper() + "'", ! this.IsNew);
				}
				return this.m_ModelRules;
			}
		}

		/// <summary>
		/// Get the ModelRuleGroups of this modelrulegroup objects
		/// </summary>
        public ModelRuleGroups ModelRuleGroups
		{
			get
			{
                if (this.m_ModelRuleGroups == null && this.Identification() != Guid.Empty)
				{
					this.m_ModelRuleGroups = this.Root().Factory.CreateModelRuleGroups(this, IsReadOnly);
					// Sub-groups are the rows whose IDParentRuleGroup is this group's ID, which
					// gives the recursive group tree.
					this.m_ModelRuleGroups.Init(DataObjectBase.WC_PREFIX + "IDParentRuleGroup='" + this.Identification().ToString().ToUpper() + "'", ! this.IsNew);
				}
				return this.m_ModelRuleGroups;
			}
		}


	#endregion
    }
}
