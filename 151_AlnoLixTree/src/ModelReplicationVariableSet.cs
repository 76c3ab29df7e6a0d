using System;
using System.Collections.Specialized;
using System.Data;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for ModelReplicationVariableSet.
    /// </summary>
    public class ModelReplicationVariableSet : DataObjectBase
    {
        // Class Name
        internal const string CLASSNAME = "ModelReplicationVariableSet";

        // Object Type
        internal const string OBJECT_TYPE = "ModelReplicationVariableSet";
        internal const bool OBJECTGROUP_SSO = false;

        // DataMembers names
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_USEEXTERNALFILE = "UseExternalFile";
        internal const string MEMBER_EXTERNALFILENAME = "ExternalFilename";

        // DataMembers

        private System.Guid m_ID;
        private System.Guid m_IDModel;
        private string m_Description;
        private bool m_UseExternalFile;
        private string m_ExternalFilename;

        // Child Collections

        private ModelReplicationVariables m_ModelReplicationVariables;

        // Properties
        public static string Property_ID { get { return MEMBER_ID; } }
        public static string Property_IDModel { get { return MEMBER_IDMODEL; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_UseExternalFile { get { return MEMBER_USEEXTERNALFILE; } }
        public static string Property_ExternalFilename { get { return MEMBER_EXTERNALFILENAME; } }
     


        // Methods
        internal override StringCollection DataMembers()
        {
            // The order of this list is the member order the base class works with; keep it in
            // step with the MEMBER_ constants and the database columns.
            StringCollection sc = new StringCollection
			{ 
				MEMBER_ID,
				MEMBER_IDMODEL,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_USEEXTERNALFILE,
				MEMBER_EXTERNALFILENAME
			};


            return sc;
        }

        #region Constructor

        /// <summary>
        /// Starts as an empty string rather than null so IdentificationName returns a usable value
        /// before any row is loaded, and Clear restores that same empty value.
        /// </summary>
        private string m_Name = string.Empty;

        protected internal ModelReplicationVariableSet(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }
        #endregion

        #region Class Common Methods

        /// <summary>
        /// Identification of the current object. 
        /// And also can be reimplemented in case the principal 
        /// identification is different from Guid, like int or string.
        /// </summary>
        /// <returns>Guid identification of the current object.</returns>
        public override System.Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Set the identification for the current object.
        /// it could be reimplemented as not necessary to make public
        /// as a member of the class.
        /// In general it is not necessary to implement such function
        /// as the identification contains only one value.
        /// </summary>
        /// <param name="ID">Guid identification for the current object.</param>
        internal override void Identification(System.Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Name of the column that holds the identification of the current object.
        /// </summary>
        /// <returns>Name of the identification column.</returns>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            // Stays false to match OBJECTGROUP_SSO above.
            return false;// sso member
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        /// <summary>
        /// This function is generally used for objects that are member of  
        /// one object group to access at it's name and be able to use it in 
        /// error messages like: Not enought access right for xxxxx.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            
            return m_Name; 
        }

        /// <summary>
        /// This function is a fast alternative instead using casting.
        /// </summary>
        /// <returns>This function return the object type of the current object, for example ModelReplicationVariableSet.</returns>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// This function is a fast alternative instead using casting.
        /// </summary>
        /// <returns>This function return the class name of the current object.</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        /// <summary>
        /// This function is used to refreshing all the collections.
        /// </summary>
        protected override void RefreshCollections()
        {
            // A set without an ID has never been stored, so there is no child collection in the
            // database to refresh.
            if (this.ID == System.Guid.Empty)
            {
                return;
            }

            // The child collection is only refreshed if it was already created; a collection never
            // read is loaded fresh on first access.
            if (m_ModelReplicationVariables != null)
            {
                m_ModelReplicationVariables.ForceRefresh();
            }
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            base.Clear();
            m_IDModel = System.Guid.Empty;
                
     
            m_Name = string.Empty;
         
            m_Description = null;
     
            m_UseExternalFile = false;
         
            m_ExternalFilename = null;
     
       
            // Dropping the child collection makes the ModelReplicationVariables getter build and
            // load it again on next access.
            m_ModelReplicationVariables = null;
        }


        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            // The ID column is read through its string form, so a column typed as Guid or as text
            // both convert.
            m_ID = Tools.DWConvertion.ToGuid( dr[MEMBER_ID].ToString());
             
            m_IDModel = Tools.DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
              
            // A direct cast: the Name column is expected never to be DBNull, and a null value
            // would throw here.
            m_Name = ((string)dr[MEMBER_NAME]);
        
            if (!(dr[MEMBER_DESCRIPTION] is DBNull)) 
				{
					m_Description = ((string)dr[MEMBER_DESCRIPTION]);
				}
				else 
				{
					m_Description = null;
				}

            m_UseExternalFile = Tools.DWConvertion.ToBoolean(dr[MEMBER_USEEXTERNALFILE]);
         
            if (!(dr[MEMBER_EXTERNALFILENAME] is DBNull)) 
				{
					m_ExternalFilename = ((string)dr[MEMBER_EXTERNALFILENAME]);
				}
				else 
				{
					m_ExternalFilename = null;
				}

        }


        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
			// Columns are looked up by name, so arr follows the table's column order and not the
			// order of DataMembers.
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;

			// A null Description or ExternalFilename is written as null into the array; it is not
			// turned into DBNull here.
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;

			arr[dt.Columns.IndexOf(MEMBER_USEEXTERNALFILE)] = m_UseExternalFile;

			arr[dt.Columns.IndexOf(MEMBER_EXTERNALFILENAME)] = m_ExternalFilename;


        }

        protected override void UpdateMemberFinished()
        {
        }


        protected override void LoadLazy(DataRow dr, bool refresh)
        {
        
            if (!IsValid)
            {
           
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {

            // Recursion is only for explicit calls on known objects, never from the cache, since
            // it would also unload the child collection's lazy data.
            if (recursive) // you can use recursive when explicit call to unloadlazyproperties on knowed objects, but never on cache
            {
                if (m_ModelReplicationVariables != null)
                {
                    m_ModelReplicationVariables.UnloadLazyProperties(recursive);
                }     
            }
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                // Only a checked-out or new object writes itself; otherwise the call still
                // descends to the children when recursive is set.
                if (IsCheckedout || IsNew)
                {
                    if (this.Update(throwException) == false)
                    {
                        return false;
                    }
                }
               
                if (recursive)
                {
                    // Stops at the first child failure and returns false; the children are not
                    // forced to load just to save them.
                    if ((m_ModelReplicationVariables != null) && (m_ModelReplicationVariables.UpdateChilds(recursive, throwException) == false)) 
                    {
                        return false;
                    }
                }
            }

            // An invalid object counts as success and nothing is written.
            return true;
        }

        #endregion

        #region Public Properties


        #region Member Properties
        // Member access
        /// <summary>
        /// This property is read-only
        /// </summary>
		public System.Guid ID
		{
			get
			{
			    return m_ID;
			}
		}
		
		/// <summary>
		/// This property is read-only
		/// </summary>
		public ModelReplicationVariableSets Parent
		{
			get
			{
				OnAccess();
				return (ModelReplicationVariableSets) m_Parent;
			}
		}

		/// <summary>
		/// This property is read-only
		/// This property return a object containing all the history data of this class object.
		/// </summary>
		public ModelReplicationVariableSetHistories History
		{
			get
			{
                // A new history collection is built on every read, so keep the result rather than
                // reading this property again in a loop.
                ModelReplicationVariableSetHistories col = this.Root().Factory.CreateModelReplicationVariableSetHistories(this.Root(), this);
                return col;
			}
		}

		public System.Guid IDModel
		{
			get
			{
				OnAccess();
				return m_IDModel;
			}
			set
			{
                // Loading the row before a change is optional; when the root does not allow it,
                // the new value is set without refreshing the other members first.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

             
                    // CanChange(true) decides whether the value is taken; when it refuses, the
                    // assignment is silently dropped and nothing is marked changed.
                    if (CanChange(true))
                    {
                        m_IDModel = value;
                        SetChanged();
                    }
                
                    
					}
		}
		
		/// <summary>
		/// This property is read-only
		/// </summary>
		public Model Model 
		{
			get 
			{
				// An empty IDModel means no model is linked, and null is returned without touching
				// the cache or the database.
				if ((m_IDModel != System.Guid.Empty)) 
				{
                    ITreeBase o = this.Root().Cache.GetObject(m_IDModel); 

					// On a cache miss the model is loaded through a new collection filtered by its
					// ID in upper case, the same form used for the other ID filters in this file.
					if (!(o is Model ))
					{
					
						Models coll = this.Root().Factory.CreateModels(null, this.IsReadOnly);
						coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() +"'");

						// Returns whatever the collection holds for that key, which may be null if
						// no model row has this ID.
						return coll[m_IDModel];
					}
					else
					{
						
						return (Model)o;
					}
			
				}
				return null;
			}
		}
		
        

		
		public string  Name
		{
			get
			{
				OnAccess();
				return m_Name;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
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
		
        

		
		public string  Description
		{
			get
			{
				OnAccess();
				return m_Description;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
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
        
		
		public bool  UseExternalFile
		{
			get
			{
				OnAccess();
				return m_UseExternalFile;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_UseExternalFile = value;
                    SetChanged();
                }
					}
		}
		
		public string  ExternalFilename
		{
			get
			{
				OnAccess();
				return m_ExternalFilename;
			}
			set
			{
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }

                if (CanChange(true))
                {
                    m_ExternalFilename = value;
                    SetChanged();
                }
					}
		}
		


        #endregion

        #region Child Collections

     
		/// <summary>
		/// This property is read-only
		/// </summary>
		public ModelReplicationVariables ModelReplicationVariables 
		{
			get 
			{
				// A set that has no ID yet gets no child collection, and this property returns
				// null until an ID is assigned.
				if (m_ModelReplicationVariables == null &&
                    this.Identification() != System.Guid.Empty) 
				{
                    m_ModelReplicationVariables = this.Root().Factory.CreateModelReplicationVariables(this, this.IsReadOnly);
					// The second argument is false for a new object, as a new set has no stored
					// children to read.
					m_ModelReplicationVariables.Init(WC_PREFIX + "IDReplicationVariableSet='" + this.Identification().ToString().ToUpper() +"'", ! IsNew);
				}
				return m_ModelReplicationVariables;
			}
		}

        
        #endregion

        #endregion





      
    }

}
