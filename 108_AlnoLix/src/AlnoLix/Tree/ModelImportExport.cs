using System;
using System.Collections.Specialized;
using System.Data;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;
using AlnoLix.Tree.Security;


namespace AlnoLix.Tree
{
	/// <summary>
	/// One model table's import/export definition; it owns a ModelImportExportColumns child
	/// collection that is saved after this object.
	/// </summary>
	public class ModelImportExport : DataObjectBase
	{
		// These following constants are for use with dynamical SQL generation
		internal const string CLASSNAME = "ModelImportExport";
		internal const string OBJECT_TYPE = "ModelImportExport";
		internal const bool OBJECTGROUP_SSO = false;
		// Object Members
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODELTABLE = "IDModelTable";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		// Member Variables
		private ObjectId _id;
		private Guid m_ID;
		private Guid m_IDModelTable;
		private string m_Name = "";
		private string m_Description;

		// Joined Collection
		private ModelImportExportColumns m_ModelImportExportColumns;

		public static string Property_ID { get { return MEMBER_ID; } }
		public static string Property_IDModelTable { get { return MEMBER_IDMODELTABLE; } }
		public static string Property_Name { get { return MEMBER_NAME; } }
		public static string Property_Description { get { return MEMBER_DESCRIPTION; } }

		/// <summary>
		/// The names listed here must match the column names read in RefreshMember and written in
		/// UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection strCol = new StringCollection();
			strCol.Add(MEMBER_ID);
			strCol.Add(MEMBER_IDMODELTABLE);
			strCol.Add(MEMBER_NAME);
			strCol.Add(MEMBER_DESCRIPTION);
			return strCol;
		}

		#region Constructors, Indentification and Name Methods

		// Constructor and primary startup
		protected internal ModelImportExport(DataCollectionBase<ModelImportExport> Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}

		// This method returns the ID of this object
		public override Guid Identification()
		{
			return m_ID;
		}

		// Used to change the Identification e.g. when adding or updating
		internal override void Identification(Guid ID)
		{
			m_ID = ID;
		}

		// This method returns the Identification column of the object in the database
		internal override string IdentificationColumn()
		{
			return MEMBER_ID;
		}

		// This method returns true if item is part of an Security Object-Group
		internal override bool IsSsoMember()
		{
			return OBJECTGROUP_SSO;
		}

		// Return true if this objecttype have several locations in its parent
		internal override bool MultipleParentType()
		{
			return true;
		}

		// This method returns a string representation of this object
		public override string IdentificationName()
		{
			OnAccess();
			return this.m_Name;
		}

		// This method returns the type of the Object e.g. ModelImportExport
		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		// This method returns the type of the Object e.g. ModelImportExport
		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		// This method forces a new refresh of joined collections objects
		protected override void RefreshCollections()
		{
			// A row with no ID has no stored columns yet, so nothing is refreshed.
			if (this.ID == Guid.Empty)
				return;

            if (m_ModelImportExportColumns != null)
                m_ModelImportExportColumns.ForceRefresh();
		}
		protected override bool MakeNameUnique()
		{
			// if the object does not require a name. Then it intself creates a unique name using ID
			return false;
		}
		#endregion // End Constructors, Indentification and Name Methods

		#region Betlgen Methodes

		// Clears all members to default values
		protected internal override void Clear()
		{
			base.Clear();
			this.m_IDModelTable = Guid.Empty;
			m_Name = "";
			m_Description = null;
			// Dropping the collection makes the next ModelImportExportColumns access rebuild it
			// from the database.
			m_ModelImportExportColumns = null;

        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        // Sets all object members from the incoming data row
        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[ModelImportExport.MEMBER_ID].ToString());
            m_IDModelTable = DWConvertion.ToGuid(dr[ModelImportExport.MEMBER_IDMODELTABLE].ToString());
            // A direct cast, so a DBNull Name throws InvalidCastException; only Description may be
            // null.
            m_Name = (string)dr[ModelImportExport.MEMBER_NAME];
            if (dr[ModelImportExport.MEMBER_DESCRIPTION] is System.DBNull)
                m_Description = null;
            else
                m_Description = (string)dr[ModelImportExport.MEMBER_DESCRIPTION];
        }

        // Updates all values in the received array
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_IDMODELTABLE)] = m_IDModelTable;
            arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_NAME)] = m_Name;
            // A null Description is put into the row as null, not as DBNull.Value.
            arr[dt.Columns.IndexOf(ModelImportExport.MEMBER_DESCRIPTION)] = m_Description;

        }

        // Is called when update has finished. Then it is possible to 
        // recalculate or set properties that depends on other properties
        protected override void UpdateMemberFinished()
        {
        }

        // This method initiates the loading of data
        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            if (!this.IsValid) return;
        }

        // Clears all unchanged lazy loaded properties
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                // ModelImportExportColumns
                if (this.m_ModelImportExportColumns != null)
                    m_ModelImportExportColumns.UnloadLazyProperties(true);

            }
        }

        // Saves this object and all childs. Returns true if save is successful
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // An object that is not valid is skipped and still counts as a successful save.
            if (this.IsValid)
            {
                // If the user is not allowed to edit then IsCheckedout will be false.
                // In that case the object will not be saved but its childs will.
                if (IsCheckedout || IsNew)
                {
                    // The object itself is saved before its columns, and a failed save stops the
                    // columns from being saved at all.
                    if (!Update(throwException))
                        return false;
                }

                // PART 1: ModelImportExportColumns Collection
                if (recursive)
                {
                    if (m_ModelImportExportColumns != null)
                    {
                        // The first child collection that fails ends the save with false.
                        if (!m_ModelImportExportColumns.UpdateChilds(recursive, throwException))
                            return false;
                    }
                }
                // END PART
            }

            return true;
        }
		#endregion // End Betlgen Methodes


		#region Data Properties

		public Guid ID 
		{ 
			get { return m_ID; } 
		}

		public ZalneZa.Common.ObjectId Oid 
		{ 
			get 
			{ 
				// Built once from m_ID; a later change of the ID through Identification(Guid) does
				// not reach this cached value.
				if (_id == null)
					_id = new ZalneZa.Common.ObjectId (m_ID);

				return _id; 
			} 
		}

		public ModelImportExportHistories History 
		{ 
			get 
			{
				// A new history collection is created on every read, so keep the result if it is
				// used more than once.
				ModelImportExportHistories coll = this.Root().Factory.CreateModelImportExportHistories(this.Root(), this);
				return coll;
			}
		}

		public Guid IDModelTable 
		{ 
			get 
			{ 
				OnAccess(); 
				return m_IDModelTable; 
			} 
			set 
			{ 
				if (this.Root().AllowSetterToRefreshMember)
					OnAccess(); 
				if (CanChange(true))
				{
					// The ID is set before ModelTable is read, because ModelTable looks up the
					// table by this new ID.
					this.m_IDModelTable = value; 
					
					// Parent Change
					if (this.ModelTable != null)
						if (!this.Parent.Equals(this.ModelTable.ModelImportExports))
						{
							ApplicationContext.Log.Debug(this.GetType(), 101, "ModelImportExport {0} is changing Parent to {1}", this.Identification(), this.ModelTable.Identification());
							this.Parent = this.ModelTable.ModelImportExports;
						}
					
					SetChanged();
				}
			} 
		}

		public ModelTable ModelTable 
		{ 
			get 
			{ 
				if (this.m_IDModelTable != Guid.Empty)
				{
					// The cache is tried first; the database query below runs only on a cache
					// miss.
					ITreeBase baseObj = Root().Cache.GetObject(this.m_IDModelTable);
					if (baseObj is ModelTable)
						return ((ModelTable)baseObj);
					else
					{
						ModelTables tmpColl = this.Root().Factory.CreateModelTables(null, this.IsReadOnly);
						// The GUID is upper-cased so it matches the textual form used in the where
						// clause.
						tmpColl.Init(WC_PREFIX + "ID='" + this.m_IDModelTable.ToString().ToUpper() + "'");
						return tmpColl[this.m_IDModelTable];
					}
				}
				return null;
			} 
		}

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

		#endregion // End Data Properties

		#region Joined Collections
				
		public ModelImportExportColumns ModelImportExportColumns 
		{
			get
			{
				// Retrieve to value if not already done
				if (this.m_ModelImportExportColumns == null && this.Identification() != Guid.Empty)
				{
					this.m_ModelImportExportColumns = this.Root().Factory.CreateModelImportExportColumns(this, this.IsReadOnly);
					// The second argument is !IsNew, so a new object's collection is set up
					// without loading rows from the database.
					this.m_ModelImportExportColumns.Init(WC_PREFIX + "IDModelImportExport='" + this.Identification().ToString().ToUpper() + "'", !IsNew);
				}
				return this.m_ModelImportExportColumns; 
			}
		}
		
		#endregion // End Joined Collections
	}
}
