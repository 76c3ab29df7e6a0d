using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.ServerAPI;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Class ModelScript
	/// </summary>
    public class ModelScript : DataObjectBase
	{
		#region Class constructors

		/// <summary>
		/// Constructor of ModelScript
		/// </summary>
		/// <param name="Parent">Parent object containing this object</param>
		/// <param name="ReadOnly">Flag indicating whether the object is read only</param>
		protected internal ModelScript(DataCollectionBase Parent, bool ReadOnly)
		: base(Parent, ReadOnly)
		{
            
		}
		#endregion


		#region Class overrides

		/// <summary>
		/// When overriden, returns the ID of the object.
		/// </summary>
		/// <returns>ID of the object</returns>
		public override Guid Identification()
		{
			return m_ID;
		}

		/// <summary>
		/// When overridden, sets the ID of the object.
		/// </summary>
		/// <param name="ID">ID of the object</param>
		internal override void Identification(Guid ID)
		{
			this.m_ID = ID;
		}

		/// <summary>
		/// When overriden, returns the name of the ID column in the underlying 
		/// database table.
		/// </summary>
		/// <returns>Name of the ID column</returns>
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		/// <summary>
		///	When overriden, returns a boolean value indicating whether
		///	the object belongs to the Single-Sign-On microservice group.
		/// </summary>
		/// <returns>Boolean value indicating whether the object 
		///	belongs to the Single-Sign-On microservice group.</returns>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		/// <summary>
		/// When overridden in derived class, returns a boolean value
		/// indicating whether multiple parents of the object are allowed.
		/// </summary>
		/// <returns></returns>
		internal override bool MultipleParentType()
		{
			return true;
		}

		/// <summary>
		/// When overriden, returns the name of the object.
		/// </summary>
		/// <returns>Name of the object</returns>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}

		/// <summary>
		/// When overriden, returns the type of the object.
		/// </summary>
		/// <returns>Type of the object</returns>
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

        /// <summary>
        /// Class static method to returns the type of the object.
        /// </summary>
        /// <returns>Type of the object</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

		/// <summary>
		/// When overridden in a derived class, forces all collections in the object to refresh from the data source.
		/// </summary>
		protected override void RefreshCollections()
		{
			// An object with an empty ID has never been saved, so there are no child rows to
			// refresh yet.
			if(ID == Guid.Empty)
				return;
			// Only a child collection that has already been created is refreshed. One that was
			// never accessed stays null and loads fresh on first use.
			if(m_ModelScriptParameters != null)
				m_ModelScriptParameters.ForceRefresh();
		}

		/// <summary>
		/// When overridden in a derived class, this function makes the object name unique by appending a number to the end of the object name. 
		/// </summary>
		/// <returns>Boolean value indicating whether the name of the object was changed.</returns>
		protected override bool MakeNameUnique()
		{
			// Returning false means the name is never altered to make it unique, so duplicate
			// names are kept as given.
			return false;
		}

		/// <summary>
		/// When overriden, it clears all class members.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear ();
			// Every member is reset to the same state as a newly constructed object. The child
			// collection is dropped so that it is rebuilt on next access.
			m_IDModel = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_Script = null;
			m_Lazy_Script = false;
			m_Changed_Script = false;
			m_IsSubMain = false;
			m_ModelScriptParameters = null;
		}

		/// <summary>
		/// When overriden, returns boolean value set to true, indicating
		/// whether this class supports lazy loading.
		/// </summary>
		/// <returns>Boolean value indicating whether the class 
		/// supports lazy loading.</returns>
		internal override bool SupportLazyLoading()

		{
            // class does contain lazy members
			return true;

		}

		/// <summary>
		///	When overriden, it reads values from a records into the object members.
		/// </summary>
		/// <param name="dr">Row of a table containing the object data</param>
		internal override void RefreshMember(DataRow dr)
		{
			// The ID columns are read through ToString, so the conversion accepts whatever type
			// the provider returns for a GUID column.
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			// Name is cast directly, so a DBNull in this column throws an InvalidCastException.
			// Description, in contrast, tolerates nulls.
			m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description = null;
			// Script is not read here. It is loaded lazily through LoadLazy, so a row without the
			// Script column still refreshes the other members.
			m_IsSubMain = DWConvertion.ToBoolean(dr[MEMBER_ISSUBMAIN]);
		}
	
		/// <summary>
		/// When overriden, it updates values in the row returned to the caller by the 
        ///	object member values. The values will be then later used to save the object changes in the database.
		/// </summary>
		/// <param name="dt">Table returned by the database server for an AQL query</param>
		/// <param name="arr">The row of data to be modified</param>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			// The lazy Script must be loaded before the row is written. Otherwise an unloaded null
			// m_Script would overwrite the stored script in the database.
			if(!LazyLoaded())
				LoadLazyProperties (true);
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_SCRIPT)] = m_Script;
			arr[dt.Columns.IndexOf(MEMBER_ISSUBMAIN)] = m_IsSubMain;
		}
		/// <summary>
		/// When overriden, this function is called after the object members
		/// were updated and the object data was saved to the database.
		/// </summary>
		protected override void UpdateMemberFinished()
		{
			// The saved script now matches the database, so FreeUnchangedLazyProperties may
			// release it again.
			m_Changed_Script = false;
		}

		/// <summary>
		/// When overriden in the derived class, this method is called to load lazy loaded member properties. 
		/// </summary>
		/// <param name="dr">A Row of returned database data containing the data of a lazy loaded object member</param>
        /// <param name="refresh">If true, will refresh Lazy loaded property.</param>
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if(IsValid)
			{
				// This loads when the script was never loaded, or when a refresh is requested. An
				// already loaded script is not overwritten unless refresh is true.
				if(!m_Lazy_Script || (m_Lazy_Script && refresh != false))
				{
					if(!(dr[MEMBER_SCRIPT] is DBNull))
						m_Script = (string)dr[MEMBER_SCRIPT];
					else
						m_Script = null;
					m_Lazy_Script = true;
					// A value freshly read from the database counts as unchanged, so it may be
					// freed later.
					m_Changed_Script = false;
				}
			}
		}
		
		/// <summary>
		/// When overridden in a derived class, frees the lazy loaded properties if not changed.
		/// </summary>
		/// <param name="recursive">Specifies whether the child collections should also unload their lazy properties.</param>
		protected override void FreeUnchangedLazyProperties (bool recursive)
		{
			// A changed script is kept in memory until saved. Freeing it would lose the unsaved
			// edit.
			if(m_Lazy_Script && !m_Changed_Script)
			{
				m_Lazy_Script = false;
				m_Script = null;
			}
			if(recursive)
				if(m_ModelScriptParameters != null)
					m_ModelScriptParameters.UnloadLazyProperties (recursive);
		}

		/// <summary>
		/// When overriden, processes only first level of child collections and updates the object including child collections.
		/// </summary>
		/// <param name="recursive">Boolean flag indicating whether the update process should walk the entire collection and object hierarchy.</param>
		/// <param name="throwException">Boolean flag, if true, the method will throw an exception otherwise it will only return false.</param>
		/// <returns>Boolean value indicating whether the operation was successful.</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if(IsValid)
			{
				// Only a checked-out or new object writes its own row. Otherwise the call goes
				// straight on to the children.
				if (IsCheckedout || IsNew)
					if (!Update(throwException)) 
						return false;
				// Parameters are saved only on a recursive update. A failed child update stops the
				// walk and returns false.
				if (recursive)
				{
					if(m_ModelScriptParameters != null)
						if(!m_ModelScriptParameters.UpdateChilds(recursive, throwException))
							return false;
				}
			}
			return true;
		}
		#endregion

		#region Class members
		/// <summary>
		/// OBJECT_TYPE is the value reported by ObjectType and ObjectName. CLASSNAME is kept
		/// separately from it.
		/// </summary>
		internal const string CLASSNAME = "ModelScript";
		internal const string OBJECT_TYPE = "ModelScript";
		internal const bool OBJECTGROUP_SSO = false;
		internal const string MEMBER_ID = "ID";
		public static string Property_ID
		{
			get { return MEMBER_ID; }
		}
		internal const string MEMBER_IDMODEL = "IDModel";
		public static string Property_IDModel
		{
			get { return MEMBER_IDMODEL; }
		}
		internal const string MEMBER_NAME = "Name";
		public static string Property_Name
		{
			get { return MEMBER_NAME; }
		}
		internal const string MEMBER_DESCRIPTION = "Description";
		public static string Property_Description
		{
			get { return MEMBER_DESCRIPTION; }
		}
		internal const string MEMBER_SCRIPT = "Script";
		public static string Property_Script
		{
			get { return MEMBER_SCRIPT; }
		}
		internal const string MEMBER_ISSUBMAIN = "IsSubMain";
		public static string Property_IsSubMain
		{
			get { return MEMBER_ISSUBMAIN; }
		}

		/// <summary>
		/// This lists the column names that the object maps to. It includes the lazily loaded
		/// Script column.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection collection = new StringCollection();
			collection.Add(MEMBER_ID);
			collection.Add(MEMBER_IDMODEL);
			collection.Add(MEMBER_NAME);
			collection.Add(MEMBER_DESCRIPTION);
			collection.Add(MEMBER_SCRIPT);
			collection.Add(MEMBER_ISSUBMAIN);
			return collection;
		}
		Guid m_ID;
		Guid m_IDModel;
		private string m_Name = String.Empty;
		private string m_Description;
		private string m_Script;
		private bool m_Lazy_Script;
		private bool m_Changed_Script;
		private bool m_IsSubMain;
		private ModelScriptParameters m_ModelScriptParameters;
		#endregion

		#region Class properties

		/// <summary>
		/// Returns the ID of the current object (ReadOnly property).
		/// </summary>
		public Guid ID
		{
			get { return m_ID; }
		}

		/// <summary>
		/// Returns the parent collection object (ReadOnly property).
		/// </summary>
		public ModelScripts Parent 
		{
			get
			{
				OnAccess();
				return (ModelScripts)m_Parent;
			}
		}
		/// <summary>
		/// Returns history collection for the current object (ReadOnly property).
		/// </summary>
		public ModelScriptHistories History 
		{
			get
			{
				// Each access creates a new history collection, so callers should keep the result
				// rather than re-read the property repeatedly.
				ModelScriptHistories retVal = this.Root().Factory.CreateModelScriptHistories (this.Root(), this);
				return retVal;
			}
		}

        /// <summary>
        /// Returns or sets the value of IDModel.
        /// </summary>
        public Guid IDModel
        {
            get
            {
                OnAccess();
                return m_IDModel;
            }
            set
            {
                // Calling OnAccess before the change makes sure the members are current before one
                // of them is overwritten, when the root permits it. The same pattern is used by
                // every setter below.
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                // When CanChange returns false, the value is silently not applied and the object
                // is not marked changed.
                if (CanChange(true))
                {
                    m_IDModel = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns a logical reference to the object directly related to the property IDModel (via object reference).
        /// </summary>
        public Model Model
        {
            get
            {
                // An empty IDModel yields null instead of throwing, unlike the required Model
                // reference on ModelRole.
                if (m_IDModel != Guid.Empty)
                {
                    // The root's cache is tried first. Only on a miss is a Models collection
                    // loaded, filtered to the single ID.
                    ITreeBase retVal = Root().Cache.GetObject(m_IDModel);
                    if (retVal is Model)
                        return (Model)retVal;
                    else
                    {
                        Models tmp = Root().Factory.CreateModels(null, IsReadOnly);
                        // The GUID is upper-cased when written into the filter, so it matches the
                        // form used by the other ID filters in this file.
                        tmp.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
                        return tmp[m_IDModel];
                    }
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Returns or sets the value of Name.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of Description.
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of Script.
        /// </summary>
        public string Script
        {
            get
            {
                OnAccess();
                // The script is read from the database on first access only. After that, the
                // cached or edited value is returned.
                if(!m_Lazy_Script && !LazyLoaded())
                    LoadLazyProperties (true);
                return m_Script;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_Script = value;
                    // Setting the script marks it as both loaded and changed, so a later lazy load
                    // or free will not discard the new value.
                    m_Lazy_Script = true;
                    m_Changed_Script = true;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns or sets the value of IsSubMain.
        /// </summary>
        public bool IsSubMain
        {
            get
            {
                OnAccess();
                return m_IsSubMain;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    OnAccess();
                if (CanChange(true))
                {
                    m_IsSubMain = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns child collection ModelScriptParameters (ReadOnly property).
        /// </summary>
        public ModelScriptParameters ModelScriptParameters
        {
            get
            {
                // The collection is not created while the object has no ID, so a new, unsaved
                // script returns null here.
                if (m_ModelScriptParameters == null && Identification() != Guid.Empty)
                {
                    m_ModelScriptParameters = this.Root().Factory.CreateModelScriptParameters(this, IsReadOnly);
                    // For a new object, the second argument is false. The collection is created
                    // without reading from the database, because no child rows can exist yet.
                    m_ModelScriptParameters.Init(DataObjectBase.WC_PREFIX + "IDModelScript='" + Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return m_ModelScriptParameters;
            }
        }
		#endregion
	}
}
