using System;
using System.Collections.Specialized;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{

	#region ModelImportExport class
	// -----------------------------------------------------------------
	/// <summary>
	/// The Model Import Export object is part of an Dimensional Warehouse Tree. 
	/// This class handles all aspects of an Model Import Export.
	/// </summary>
	// -----------------------------------------------------------------
	public class ModelImportExport : DataObjectBase
    {

		// This region lists the constant names
		#region Constants

		/// <summary>
		///	The class name
		///</summary>
		internal const string CLASSNAME = "ModelImportExport";

		/// <summary>
		///	The Object type to be passed
		///</summary>
		internal const string OBJECT_TYPE = "ModelImportExport";

		/// <summary>
		/// Object Group SSO
		///</summary>
		internal const bool OBJECTGROUP_SSO =false;

		/// <summary>
		/// The DataLoader member/property "ID"
		///</summary>
		internal const string MEMBER_ID = "ID";
		/// <summary>
		/// The DataLoader member/property "IDModelTable"
		///</summary>
        internal const string MEMBER_IDMODELTABLE = "IDModelTable";
		/// <summary>
		/// The DataLoader member/property "Name"
		///</summary>
        internal const string MEMBER_NAME = "Name";
        /// <summary>
        /// The DataLoader member/property "Description"
        ///</summary>
        internal const string MEMBER_DESCRIPTION = "Description";
		#endregion

		#region static properties
        /// <summary>
		/// Readonly static property - Member of <c>ModelImportExport</c>
		/// </summary>
		public static string Property_ID
		{
			get{return MEMBER_ID;}
		}
		/// <summary>
        /// Readonly static property - Member of <c>ModelImportExport</c>
		/// </summary>
		public static string Property_IDModelTable
		{
			get{return MEMBER_IDMODELTABLE;}
		}
		/// <summary>
        /// Readonly static property - Member of <c>ModelImportExport</c>
		/// </summary>
		public static string Property_Name
		{
			get{return MEMBER_NAME;}
		}
        /// <summary>
        /// Readonly static property - Member of <c>ModelImportExport</c>
        /// </summary>
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
		#endregion

		#region methods

		/// <summary>
		///  To associate the data members of <c>ModelImportExport</c>.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection members = new StringCollection();
            members.Add(ModelImportExport.MEMBER_ID);
            members.Add(ModelImportExport.MEMBER_IDMODELTABLE);
            members.Add(ModelImportExport.MEMBER_NAME);
            members.Add(ModelImportExport.MEMBER_DESCRIPTION);
			return members;
		}

		#endregion

		#region properties
		/// <summary>
		/// Member of <c>ModelImportExport</c>
		/// </summary>
        private Guid m_ID;
		/// <summary>
		/// Member of <c>ModelImportExport</c>
		/// </summary>
        private Guid m_IDModelTable;
		/// <summary>
		/// Member of <c>ModelImportExport</c>
		/// </summary>
        private string m_Name = string.Empty;
		/// <summary>
		/// Member of <c>ModelImportExport</c>
		/// </summary>
        private string m_Description;

		/// <summary>
		/// The collection of child <c>ModelImportExportColumn</c> objects
		/// </summary>
        private ModelImportExportColumns m_ModelImportExportColumns;

		#endregion

		#region constructors/destructors

		/// <summary>
		/// Optional constructor to override standard data-aware object with an new instance.
		/// </summary>
		/// <param name="Parent"></param>
		/// <param name="ReadOnly"></param>
        protected internal ModelImportExport(DataCollectionBase Parent, bool ReadOnly)
            : base(Parent, ReadOnly){}

		#endregion

		#region public methods
		/// <summary>
		/// Gets the unique Identification of <c>ModelImportExport</c>
		/// </summary>
		public override Guid Identification()
		{
			return m_ID;
		}
		/// <summary>
		/// Sets the unique Identification of <c>ModelImportExport</c> used for re-indentifying
		///  an object when converted to a temporary guid when saved to the database.
		///  Temporary id's are used to identify parent/child objects to be saved in batches.
		///   NOTE: AVOID USING
		/// </summary>
		/// <remarks>
		/// For future versions, we have aretmpcodes on the object, we dont need to do this but want to 
		///  keep it to avoid breaking current code.
		///  Users can use this to change the identification of an node.
		/// </remarks>
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		/// <summary>
		/// For code-generation use only - there is no plan for this code to be called by any class in this assembly
		/// </summary>
		internal override string IdentificationColumn()
		{
			return ModelImportExport.MEMBER_ID;
			
		}

		/// <summary>
		/// Returns true if the <c>ModelImportExport</c> is an SSO Member.
		/// </summary>
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}


		/// <summary>
		/// Returns true if <c>ModelImportExport</c> has more than one parent type. 
		/// </summary>
		internal override bool MultipleParentType()
		{
			// Fixed at true, so the base class treats the parent collection type as variable,
			// which is why Parent is cast at access time.
			return true;
		}
		/// <summary>
		/// Returns the <c>Name</c> property of <c>ModelImportExport</c> as a property to
		///  identify the <c>ModelImportExport</c>.
		///  This function is used as a method for Polymorphic programming
		/// </summary>
		public override string IdentificationName()
		{
			OnAccess();
			return m_Name;
		}


		/// <summary>
		/// Returns the static Object type of the <c>ModelImportExport</c>.
		///  This function is used for Polymorphic programming
		/// </summary>
		public override string ObjectType()
		{
            return ModelImportExport.OBJECT_TYPE;
		}

		/// <summary>
		/// Returns the static Object type of the <c>ModelImportExport</c>.
		///  This function is used for for calling a method without an instance
		/// </summary>
		public static new string ObjectName()
		{
			return ModelImportExport.OBJECT_TYPE;
		}


		/// <summary>
		/// To Refresh all the child collections (loaded from the database) for the <c>ModelImportExport</c>
		/// </summary>
		protected override void RefreshCollections()
		{
            // An unsaved object has no rows to refresh, so children are left untouched.
            if (ID == Guid.Empty) return;
            // The column collection is only marked for refresh, not rebuilt; a collection never
            // opened stays null and loads fresh on first access.
            if (m_ModelImportExportColumns != null) m_ModelImportExportColumns.ForceRefresh();
		}

		/// <summary>
		/// Used internally by Refresh() to ensure <c>Name</c> for <c>ModelImportExport</c> to have a unique name.
		/// In the case of attributes, it is likely that we may have a name text box, while making the editor
		///  we may change the name and it should be unique and Refresh() must not over-write it.
		/// </summary>
		protected override bool MakeNameUnique()
		{
			// Refresh therefore writes back the stored name with no uniqueness step.
			return false;
		}

		/// <summary>
		/// Method to clear all object data and related collections, runs after
		///  a folder is deleted to get rid of stale data
		/// </summary>
		protected internal override void Clear()
		{
			// The base clears shared state first; m_ID is left as it is while the other fields
			// return to their new-object defaults.
			base.Clear ();
			m_IDModelTable = Guid.Empty;
			m_Name = string.Empty;
			m_Description = null;
			// Dropping the reference makes the ModelImportExportColumns getter build and query a
			// new collection next time.
			m_ModelImportExportColumns = null;
		}

		/// <summary>
		/// Returns true if <c>ModelImportExport</c> supports Lazy Loading.
		/// </summary>
		internal  override bool SupportLazyLoading()
		{
			return false;
		}

		/// <summary>
		/// Used by "Refresh" to update all the non-default members of <c>ModelImportExport</c>
		/// </summary>
		/// <param dataRow="dr">Row with the new data</param>
		/// <remarks></remarks>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// Values go through ToString before conversion, so the column may hold a Guid or its
			// text form.
			m_ID = DWConvertion.ToGuid(dr[ModelImportExport.MEMBER_ID].ToString());
            m_IDModelTable = DWConvertion.ToGuid(dr[ModelImportExport.MEMBER_IDMODELTABLE].ToString());
			// A DBNull name throws here; Description is the only member that may be null.
			m_Name = (string) dr[ModelImportExport.MEMBER_NAME];
			if (!(dr[ModelImportExport.MEMBER_DESCRIPTION] is DBNull))
				m_Description = (string) dr[ModelImportExport.MEMBER_DESCRIPTION];
			else
				m_Description = null;
		}

		/// <summary>
		/// Updates the the update buffer for the non-default members of <c>ModelImportExport</c>
		///  during a Save operation
		/// </summary>
		/// <param dataTable="dt">The table building the update for</param>
		/// <param obj()="arr">Array containing the member data</param>
		/// <remarks></remarks>
		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			// Positions are looked up by column name; IndexOf returns -1 for a missing column and
			// the write then throws.
			arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_IDMODELTABLE)] = m_IDModelTable;
			arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_NAME)] = m_Name;
			// A null Description is put into the buffer as null, not DBNull.
			arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_DESCRIPTION)] = m_Description;
		}

        		/// <summary>
		/// Update the any thing that's needed after a save
		/// </summary>
		protected override void UpdateMemberFinished()
		{
            
            
		}

		/// <summary>
		/// To load the lazy data into non-default properties of <c>ModelImportExport</c> during the
		///  first access - currently only an empty method as all properties are pre-loaded
		/// </summary>
		/// <param dataRow="dr">The datarow with the data</param>
		/// <param boolean="refresh">To refresh all properties with current data from the database, 
		///  or only load unloaded/lazy properties</param>
		protected override void LoadLazy(System.Data.DataRow dr, bool refresh)
		{
			// Reads IsValid only for its side effects; every property is loaded up front so there
			// is nothing lazy to fill.
			bool ignore = IsValid;
		}

		/// <summary>
		/// Unloads non-default properties for <c>ModelImportExport</c>
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
			if (recursive)
			{
                // Only a recursive unload reaches the columns, and only if that collection was
                // already created.
                if (m_ModelImportExportColumns != null) m_ModelImportExportColumns.UnloadLazyProperties(true);
			}
		}

		/// <summary>
		/// Update the collections (calls his children Save methods) and then calls Update,
		/// <c>UpdateWithChildCollections</c> for which saves all  the dirty members (non-default members)
		///  of his collections to the database
		/// </summary>
		/// <param boolean="recursive">if true to save child collections) as well</param>
		/// <param boolean="throwException">Throw an exception if an error, if false 
		///  returns false if error</param>
		/// <returns>Boolean for success of the save</returns>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			// An invalid object reports success without saving itself or its children.
			if (this.IsValid)
			{
				// The object saves itself before its columns, so a new row exists before column
				// rows that refer to it are written.
				if (this.IsCheckedout || this.IsNew)
				{
					// With throwException false, a failed self-save returns false and the columns
					// are not saved.
					if (!this.Update(throwException)) return false; 
				}
                if (recursive && m_ModelImportExportColumns != null)
                {
                    if (!m_ModelImportExportColumns.UpdateChilds(recursive, throwException)) return false;
                }
			}
			return true;
		}

		#endregion

		#region collection properties
		/// <summary>
		/// Gets the object unique Identification.  New objects may have <c>Guid.Empty</c>
		/// </summary>
		public Guid ID
		{
			get
			{
				return m_ID;
			}
		}
		/// <summary>
		/// Gets the parent collection of <c>ModelImportExport</c>
		/// </summary>
        public Tree.ModelImportExports Parent
		{
			get
			{
				OnAccess();
                return (Tree.ModelImportExports) m_Parent;
			}
		}

		/// <summary>
		/// Gets the Historical Objects for <c>ModelImportExport</c>.
		///  Returns an empty collection if has never been saved, or an ID is present.
		/// </summary>
		public ModelImportExportHistories History
		{
			get
			{
				// A new history collection is built on every read; keep the result rather than
				// reading the property in a loop.
				ModelImportExportHistories objS = this.Root().Factory.CreateModelImportExportHistories(this.Root(), this);
				return objS;
			}
		}

        /// <summary>
        /// Gets and Sets the IDModelTable for <c>ModelImportExport</c>
		/// </summary>
        public Guid IDModelTable
		{
			get
			{
				OnAccess();
                return m_IDModelTable;
			}
			set
			{
				// The refresh before a set is optional by root setting, so with it off the new
				// value may later be overwritten by a load.
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				// Writes are silently dropped when the object cannot change, e.g. read-only or not
				// checked out.
				if(CanChange(true))
				{
                    m_IDModelTable = value;
					SetChanged();
				}
			}
		}

        /// <summary>
        /// Gets the ModelTable object associated with this ModelImportExport
        /// </summary>
        public ModelTable ModelTable
        {
            get
            {
                // Reads the field without OnAccess, so on an object not yet loaded this sees
                // Guid.Empty and returns null.
                if (m_IDModelTable != Guid.Empty)
                {
                    // The root cache is tried first; only a miss queries the server.
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDModelTable);
                    if (obj is ModelTable) return (ModelTable)obj;

                    // This is not particularly elegant
                    Tree.ModelTables objS = this.Root().Factory.CreateModelTables(null, this.IsReadOnly);
                    // Builds a one-row filter on the table ID with the Guid in upper case; if
                    // nothing matches, the indexer result is returned as is.
                    objS.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModelTable.ToString().ToUpper() + "'");
                    return objS[m_IDModelTable];
                }
                return null;
            }
        }

		/// <summary>
		/// Gets and sets the Name for <c>ModelImportExport</c>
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
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_Name = value;
					SetChanged();
				}
			}
		}
		/// <summary>
		/// Gets and sets the Description for <c>ModelImportExport</c>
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
				if (this.Root().AllowSetterToRefreshMember) OnAccess();
				if(CanChange(true))
				{
					m_Description = value;
					SetChanged();
				}
			}
		}
        /// <summary>
        /// Gets the ModelImportExportColumns object associated with this ModelImportExport
        /// </summary>
        public ModelImportExportColumns ModelImportExportColumns
        {
            get
            {
                if (m_ModelImportExportColumns == null)
                {
                    // An unsaved object has no ID for the filter, so this returns null until it is
                    // saved.
                    if (this.Identification() != Guid.Empty)
                    {
                        m_ModelImportExportColumns = this.Root().Factory.CreateModelImportExportColumns(this, this.IsReadOnly);
                        // Filtered on this object's ID, upper case as elsewhere; the second
                        // argument is false for a new object.
                        m_ModelImportExportColumns.Init(DataObjectBase.WC_PREFIX + ModelImportExportColumn.MEMBER_IDMODELIMPORTEXPORT + "='" + Identification().ToString().ToUpper() + "'", !this.IsNew);
                    }
                }
                return m_ModelImportExportColumns;
            }
        }
		#endregion

	}
	#endregion

}
