/*
 * Maps one database row of a model table record to an object, together with two child collections
 * that are created on demand. Column names are constants listed by DataMembers. RefreshMember
 * reads a DataRow into fields, and UpdateMember writes them back into a row array by column
 * position. Setters change a field and call SetChanged only when CanChange(true) allows it, and
 * DatabaseProvider throws rather than storing an empty or foreign link. UpdateWithChildCollections
 * saves this object first, then, when recursive, each child collection that has been created.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using Tree = AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelTable : DataObjectBase
	{

        #region Constructor
        /// <summary>
        /// ObjectType and ObjectName both return OBJECT_TYPE, and IsSsoMember returns
        /// OBJECTGROUP_SSO.
        /// </summary>
        internal const string CLASSNAME = "ModelTable";
        internal const string OBJECT_TYPE = "ModelTable";
        internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID="ID";
		internal const string MEMBER_IDMODEL="IDModel";
		internal const string MEMBER_IDDATABASEPROVIDER="IDDatabaseProvider";
		internal const string MEMBER_NAME="Name";
		internal const string MEMBER_DESCRIPTION="Description";
		internal const string MEMBER_CLASSIFICATION="Classification";

		public static string Property_ID { get{return MEMBER_ID; }}
        public static string Property_IDModel { get { return MEMBER_IDMODEL; } }
        public static string Property_IDDatabaseProvider { get { return MEMBER_IDDATABASEPROVIDER; } }
        public static string Property_Name { get { return MEMBER_NAME; } }
        public static string Property_Description { get { return MEMBER_DESCRIPTION; } }
        public static string Property_Classification { get { return MEMBER_CLASSIFICATION; } }

		/// <summary>
		/// Returns a new collection on each call, with the six column names in declaration order.
		/// </summary>
		internal override StringCollection DataMembers()
		{
			StringCollection s=new StringCollection();
			s.Add(MEMBER_ID);
			s.Add(MEMBER_IDMODEL);
			s.Add(MEMBER_IDDATABASEPROVIDER);
			s.Add(MEMBER_NAME);
			s.Add(MEMBER_DESCRIPTION);
			s.Add(MEMBER_CLASSIFICATION);
			return s;

		}
		// dataobject members
		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private System.Guid m_IDDatabaseProvider;
		private string m_Name=string.Empty;
		private string m_Description=null;
		private string m_Classification=null;

        // Links to child collection

        private ModelFields m_ModelFields=null;
		/// <summary>
		/// Both child collections stay null until their getter first runs on an object with a
		/// non-empty ID. Clear sets them back to null.
		/// </summary>
		private ModelImportExports m_ModelImportExports=null;

 		protected internal ModelTable(DataCollectionBase Parent, bool ReadOnly):base(Parent, ReadOnly)
		{
		}
		#endregion
        public override System.Guid Identification()
        {
            return this.m_ID;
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
		
		/// <summary>
		/// Only collections that have already been created are refreshed. An unsaved object with an
		/// empty ID returns before either collection is touched.
		/// </summary>
		protected override void RefreshCollections()
		{
            if (this.ID == System.Guid.Empty)
                return;
			//Refresh the child collections
            if (m_ModelFields != null)
                this.m_ModelFields.ForceRefresh();
            if (m_ModelImportExports != null)
                this.m_ModelImportExports.ForceRefresh();
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// m_ID survives Clear. The child collections are dropped rather than emptied, so the next
		/// getter call builds them again from the database filter.
		/// </summary>
		protected internal override void Clear()
		{
			//clear addresses childs of the parent
			base.Clear();
			//clear datamembers
			m_IDModel=System.Guid.Empty;
			m_IDDatabaseProvider=System.Guid.Empty;
			m_Name=string.Empty;
			m_Description=null;
			m_Classification=null;

            // Clear child collection
            m_ModelFields = null;
            m_ModelImportExports = null;
		}

        internal override bool SupportLazyLoading()
        {
            return false;
        }
        /// <summary>
        /// ID, IDModel and IDDatabaseProvider are converted with no DBNull check. Name is cast
        /// directly, so a DBNull there throws InvalidCastException, while Description and
        /// Classification map DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			this.m_IDDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
			this.m_Name = (string)dr[MEMBER_NAME];
			if(!(dr[MEMBER_DESCRIPTION] is System.DBNull))
				m_Description = (string)dr[MEMBER_DESCRIPTION];
			else
				m_Description=null;
			if(!(dr[MEMBER_CLASSIFICATION] is System.DBNull))
				m_Classification = (string)dr[MEMBER_CLASSIFICATION];
			else
				m_Classification=null;
		}
		/// <summary>
		/// Each value lands at its column's IndexOf position, and a column missing from dt gives
		/// -1, which makes the write throw. m_IDDatabaseProvider is written as it is, so an empty
		/// link is stored as Guid.Empty rather than DBNull.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] =m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] =m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] =m_IDDatabaseProvider;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] =m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] =m_Description;
			arr[dt.Columns.IndexOf(MEMBER_CLASSIFICATION)] =m_Classification;
		}
		protected override void UpdateMemberFinished()
		{

		}
		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid)
			{

			}
		}
		/// <summary>
		/// Does nothing unless recursive is set. Then each child collection that has been created
		/// is asked to unload its lazy properties, also recursively.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
            if (recursive)
            {
                // Free lazy propeties in child colelctions
                if (m_ModelFields != null)
                    m_ModelFields.UnloadLazyProperties(true);

                if (m_ModelImportExports != null)
                    m_ModelImportExports.UnloadLazyProperties(true);

            }
 
		}
		/// <summary>
		/// Order matters: this object is saved first, and only if it is new or checked out; then
		/// ModelFields, then ModelImportExports. The first false stops the sequence and is
		/// returned, and an invalid object is skipped and reports true.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid)
			{
				if (this.IsCheckedout || this.IsNew)
				{
					if (!this.Update(throwException))
						return false;
				}

                // Child collections that were never created are skipped, so only collections a
                // caller has opened get saved.
                if (recursive)
                {
                    if (m_ModelFields != null)
                        if (!m_ModelFields.UpdateChilds(recursive, throwException))
                            return false;

                    if (m_ModelImportExports != null)
                        if (!m_ModelImportExports.UpdateChilds(recursive, throwException))
                            return false;

                }
			}
			return true;

		}
		public System.Guid ID
		{
			get
			{
				return m_ID;
			}
		}

        public ModelTables Parent
        {
            get
            {
                OnAccess();
                return ((Tree.ModelTables)(this.m_Parent));
            }
        }

        /// <summary>
        /// Creates a new histories collection through the factory on every read.
        /// </summary>
        public ModelTableHistories History
        {
            get
            {
                Tree.ModelTableHistories _ModelTableHistories = this.Root().Factory.CreateModelTableHistories(this.Root(), this);
                return _ModelTableHistories;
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
                // When the root allows it, OnAccess runs before CanChange(true). The field and
                // SetChanged change only when that check passes, and Name, Description and
                // Classification follow the same steps.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_IDModel = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Resolves m_IDModel after OnAccess. An empty Guid gives null and a cached Model is
        /// returned as it is. Otherwise a Models collection filtered on ID='&lt;upper-case
        /// Guid&gt;' is built and indexed by the Guid.
        /// </summary>
        public Tree.Model Model
        {
            get
            {
                // Get the Parent object from DWRoot
                OnAccess();
                if (m_IDModel != System.Guid.Empty)
                {
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDModel);
                    if (Obj is Tree.Model)
                        return ((Tree.Model)Obj);
                    else
                    {
                        Tree.Models _Models = this.Root().Factory.CreateModels(null, this.IsReadOnly);
                        _Models.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID='" + this.m_IDModel.ToString().ToUpper() + "'");
                        return (_Models[this.m_IDModel]);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Gives raw access to the Guid. The getter skips OnAccess, and the internal setter skips
        /// CanChange and SetChanged.
        /// </summary>
        public System.Guid DatabaseProviderID
        {
            get
            {
                return m_IDDatabaseProvider;
            }
            internal set
            {
                m_IDDatabaseProvider = value;
            }
        }
        public Tree.ProjectDataSource DatabaseProvider
        {
            get
            {
                OnAccess();
                // Unlike Model, an empty link is an error here: the else branch throws
                // EmptyMemberPropertyException with this object's type and ID.
                if (m_IDDatabaseProvider != System.Guid.Empty)
                {
                    ITreeBase Obj = this.Root().Cache.GetObject(m_IDDatabaseProvider);
                    if (Obj is Tree.ProjectDataSource)
                        return ((Tree.ProjectDataSource)Obj);
                    else
                    {
                        Tree.ProjectDataSources _ProjectDataSources;
                        _ProjectDataSources = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
                        // A cache miss, or a cached object of another type, falls back to a
                        // ProjectDataSources collection filtered by the upper-case Guid text.
                        _ProjectDataSources.Init(AlnoLix.Tree.DataObjectBase.WC_PREFIX + "ID='" + this.m_IDDatabaseProvider.ToString().ToUpper() + "'");
                        return (_ProjectDataSources[this.m_IDDatabaseProvider]);
                    }
                }
                else
                    throw new EmptyMemberPropertyException(ObjectType(), Identification(), "DatabaseProvider");
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    // The link must be a non-null object under the same Root. Null throws
                    // DWCoreEmptyArgumentException, and a different Root throws
                    // InconsistentMemberPropertyException carrying both roots' CosID, so
                    // SetChanged is reached only after a valid assignment.
                    if (value != null)
                        if (this.Root() == value.Root())
                            m_IDDatabaseProvider = value.Identification();
                        else
                            throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    else
                        throw new DWCoreEmptyArgumentException("DatabaseProvider");
                    this.SetChanged();
                }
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
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Name = value;
                    this.SetChanged();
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
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }

        public string Classification
        {
            get
            {
                OnAccess();
                return m_Classification;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange(true))
                {
                    m_Classification = value;
                    this.SetChanged();
                }
            }
        }

        // Child Object Access Methodes
        public ModelFields ModelFields
        {
            get
            {
                // Built at most once per object, and only when an ID exists; with an empty ID the
                // getter returns null. The filter matches rows whose IDTable equals this ID in
                // upper case, and !IsNew is passed as Init's second argument.
                if (m_ModelFields == null && this.Identification() != System.Guid.Empty)
                {
                    m_ModelFields = this.Root().Factory.CreateModelFields(this, this.IsReadOnly);
                    m_ModelFields.Init(WC_PREFIX + "IDTable='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_ModelFields;
            }
        }
        public ModelImportExports ModelImportExports
        {
            get
            {
                // Uses the same lazy creation as ModelFields, but the filter column is
                // IDModelTable.
                if (m_ModelImportExports == null && this.Identification() != System.Guid.Empty)
                {
                    m_ModelImportExports = this.Root().Factory.CreateModelImportExports(this, this.IsReadOnly);
                    m_ModelImportExports.Init(WC_PREFIX + "IDModelTable='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }
                return m_ModelImportExports;
            }
        }

    }
}
