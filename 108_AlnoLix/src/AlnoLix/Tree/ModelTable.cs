using ZalneZa.Common;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Collections;
using AlnoLix.ServerAPI.Database;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Security.Permissions;
// your own namespaces
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Xml.Serialization;
using System.Xml.Schema;
using AlnoLix.Tools;
namespace AlnoLix.Tree
{
    /// <summary>
    /// This object represents the properties and methods of a ModelTable.
    /// </summary>
    public class ModelTable : DataObjectBase
    {


        internal const string CLASSNAME = "ModelTable";
        internal const string OBJECT_TYPE = "ModelTable";

        internal const bool OBJECTGROUP_SSO = false;

        #region Member Variables
        private ObjectId _id;
        private Guid m_ID;
        private Guid m_IDModel;
        private Guid m_IDDatabaseProvider;
        /// <summary>
        /// Name starts as an empty string rather than null, so IdentificationName never returns
        /// null before a load.
        /// </summary>
        private string m_Name = "";
        private string m_Description;
        private string m_Classification;
        private ModelFields m_ModelFields;
        private ModelImportExports m_ModelImportExports;

        #endregion

        #region Property Methods

        /// <summary>
        /// String with the name of the ID Property
        /// </summary>
        public static string Property_ID
        {
            get { return MEMBER_ID; }
        }
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// String with the name of the IDModel Property
        /// </summary>
        public static string Property_IDModel
        {
            get { return MEMBER_IDMODEL; }
        }
        internal const string MEMBER_IDMODEL = "IDModel";
        /// <summary>
        /// String with the name of the IDDatabaseProvider Property
        /// </summary>
        public static string Property_IDDatabaseProvider
        {
            get { return MEMBER_IDDATABASEPROVIDER; }
        }
        internal const string MEMBER_IDDATABASEPROVIDER = "IDDatabaseProvider";
        /// <summary>
        /// String with the name of the Name Property
        /// </summary>
        public static string Property_Name
        {
            get { return MEMBER_NAME; }
        }
        internal const string MEMBER_NAME = "Name";
        /// <summary>
        /// String with the name of the Description Property
        /// </summary>
        public static string Property_Description
        {
            get { return MEMBER_DESCRIPTION; }
        }
        internal const string MEMBER_DESCRIPTION = "Description";
        /// <summary>
        /// String with the name of the Classification Property
        /// </summary>
        public static string Property_Classification
        {
            get { return MEMBER_CLASSIFICATION; }
        }
        internal const string MEMBER_CLASSIFICATION = "Classification";

        #endregion

        #region Class Methods



        internal override StringCollection DataMembers()
        {
            return new StringCollection()
            {
                MEMBER_ID, 
                MEMBER_IDMODEL, 
                MEMBER_IDDATABASEPROVIDER, 
                MEMBER_NAME, 
                MEMBER_DESCRIPTION, 
                MEMBER_CLASSIFICATION
            };
        }
        #endregion

        #region Constructor

        protected internal ModelTable(DataCollectionBase<ModelTable> Parent, bool ReadOnly
            )
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        #region Implementations

        /// <summary>
        /// Returns the unique ID of the ModelTable.
        /// </summary>
        /// <returns>The unique ID of the ModelTable, a GUID. May not the empty GUID (see Guid.Empty).</returns>
        /// <remarks>
        /// This is an implementation of the abstract method
        /// <see cref="DataObjectBase.Identification">DataObjectBase.Identification</see>. Use this
        /// method, to get the unique ID of the ModelTable<see langword="this."/> The ID is
        /// also available through the property
        /// <see cref="ID"><c>Identification</c></see>.
        /// </remarks>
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

        /// <summary>
        /// Returns something like an internal Name of the ModelTable (as the property Name can
        /// be changed by the user and may not be unique in the DAA tree) as string.
        /// </summary>
        /// <returns>A string with something like an internal Name of the ModelTable</returns>
        public override string IdentificationName()
        {
            // OnAccess may refresh the members, so that the returned name is current.
            OnAccess();
            return this.m_Name;
        }
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        /// <summary>
        /// Returns the type of the ModelTable as a string.
        /// </summary>
        /// <returns>The type of the ModelTable as a string.</returns>
        /// <remarks>
        /// This is an implementation of the abstract method
        /// <see cref="DataObjectBase.ObjectType"/>. Use this method, to get the type of the
        /// ModelTable.
        /// </remarks>
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        /// <summary>
        /// Returns the type of the ModelTable as a string.
        /// </summary>
        /// <returns>The type of the ModelTable as a string.</returns>
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Only child collections that are already loaded are refreshed; collections not yet loaded
        /// are built fresh on their next access anyway.
        /// </summary>
        protected override void RefreshCollections()
        {
            // this method refreshes associated collections only when they have been loaded
            // before
            if ((ID.Equals(Guid.Empty)))
                return;
            if (this.m_ModelFields != null)
                m_ModelFields.ForceRefresh();
            if (this.m_ModelImportExports != null)
                m_ModelImportExports.ForceRefresh();
        }

        protected override bool MakeNameUnique()
        {
            return OBJECTGROUP_SSO;
        }

        /// <summary>
        /// Dropping the child collections makes them reload through their getters the next time
        /// they are accessed.
        /// </summary>
        protected internal override void Clear()
        {
            // Always clear the superclass
            base.Clear();
            this.m_IDModel = System.Guid.Empty;
            this.m_IDDatabaseProvider = System.Guid.Empty;
            this.m_Name = "";
            this.m_Description = null;
            this.m_Classification = null;
            this.m_ModelFields = null;
            this.m_ModelImportExports = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }

        internal override void RefreshMember(DataRow dr)
        {
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
            m_IDDatabaseProvider = DWConvertion.ToGuid(dr[MEMBER_IDDATABASEPROVIDER].ToString());
            // A direct cast means that a DBNull Name throws, so Name must be non-null in the
            // table.
            m_Name = (string)dr[MEMBER_NAME];
            if (dr[MEMBER_DESCRIPTION] is System.DBNull)
                m_Description = null;
            else
                m_Description = (string)dr[MEMBER_DESCRIPTION];
            if (dr[MEMBER_CLASSIFICATION] is System.DBNull)
                m_Classification = null;
            else
                m_Classification = (string)dr[MEMBER_CLASSIFICATION];
        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
            arr[dt.Columns.IndexOf(MEMBER_IDDATABASEPROVIDER)] = m_IDDatabaseProvider;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            // A null Description or Classification is placed in the array as null rather than
            // DBNull.Value.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_CLASSIFICATION)] = m_Classification;
        }

        protected override void UpdateMemberFinished()
        {
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            bool bProjectLazy = IsValid; // right now no lazy member properties exist
        }

        /// <summary>
        /// The children are unloaded only when the call is recursive, because this object has no
        /// lazy members of its own.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_ModelFields != null) m_ModelFields.UnloadLazyProperties(true);
                if (m_ModelImportExports != null) m_ModelImportExports.UnloadLazyProperties(true);

            }
        }

        /// <summary>
        /// The object itself is written before its children, so that the child rows which reference
        /// this table's ID follow it; the first failure stops the walk and returns false.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!this.Update(throwException)) return false;
                }
                // Only collections that are already loaded are written, because a collection that
                // was never built has no changes.
                if (recursive && !(this.m_ModelFields == null))
                    if (!m_ModelFields.UpdateChilds(recursive, throwException)) return false;
                if (recursive && !(this.m_ModelImportExports == null))
                    if (!m_ModelImportExports.UpdateChilds(recursive, throwException)) return false;
            }
            return true;
        }
        #endregion

        #region Access To Members

        /// <summary>
        /// Returns the unique identification as Guid of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public Guid ID
        {
            get { return m_ID; }
        }
        /// <summary>
        /// Returns the unique identification as ObjectId of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public ObjectId Oid
        {
            get
            {
                return this._id ?? (this._id = new ObjectId(this.m_ID));
            }
        }
        /// <summary>
        /// Access the History of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Read]</b></remarks>
        public ModelTableHistories History
        {
            get
            {
                ModelTableHistories objHistories = this.Root().Factory.CreateModelTableHistories(this.Root(), this);
                return objHistories;
            }
        }
        /// <summary>
        /// Sets or gets the IDModel of the ModelTable.
        /// </summary>
        /// <remarks>
        /// <b>[Member Property Access: Set/Get]</b>
        /// </remarks>
        public Guid IDModel
        {
            get
            {
                this.OnAccess();
                return m_IDModel;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    m_IDModel = value;
                    // Reading Model here uses the new ID, so the object moves into the ModelTables
                    // collection of the new model; if no model is found the parent stays the same.
                    if ((this.Model != null) && !(this.Parent.Equals(this.Model.ModelTables)))
                    {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ModelTable {0} is changing Parent to {1}", this.Identification(), this.Model.Identification());
                        this.Parent = this.Model.ModelTables;
                    }
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Gets the Model of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public Model Model
        {
            get
            {
                if (m_IDModel != System.Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDModel);
                    if (obj is Model)
                        return (Model)obj;
                    Models coll = this.Root().Factory.CreateModels(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
                    return coll[m_IDModel];
                }
                else
                {
                    // An empty model ID gives null instead of throwing, so IDModel can rely on a
                    // null check.
                    return null;
                }
            }
        }
        /// <summary>
        /// Sets or gets the DatabaseProviderID of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Internal]</b></remarks>
        public Guid DatabaseProviderID
        {
            get
            {
                return this.m_IDDatabaseProvider;
            }
            // Like ProjectID, this internal setter neither checks CanChange nor flags the change.
            internal set
            {
                this.m_IDDatabaseProvider = value;
            }
        }
        /// <summary>
        /// Sets or gets the DatabaseProvider of the ModelTable.
        /// </summary>
        /// <remarks>
        /// <b>[Member Property Access: Set/Get]</b>
        /// </remarks>
        public ProjectDataSource DatabaseProvider
        {
            get
            {
                this.OnAccess();
                if (m_IDDatabaseProvider != System.Guid.Empty)
                {
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDDatabaseProvider);
                    if (obj is ProjectDataSource)
                        return (ProjectDataSource)obj;
                    ProjectDataSources coll = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
                    coll.Init(DataObjectBase.WC_PREFIX + "ID='" + m_IDDatabaseProvider.ToString().ToUpper() + "'");
                    return coll[m_IDDatabaseProvider];
                }
                else
                {
                    throw new EmptyMemberPropertyException(this.ObjectType(), this.Identification(), "DatabaseProvider");
                }
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    if (value == null)
                        throw new AlnoLix.Tools.DWCoreEmptyArgumentException("DatabaseProvider");
                    if (this.Root() == value.Root())
                        this.m_IDDatabaseProvider = value.Identification();
                    else
                        throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, this.ObjectType(), this.Root().CosID, value.Root().CosID);
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Sets or gets the Name of the ModelTable.
        /// </summary>
        /// <remarks>
        /// <b>[Member Property Access: Set/Get]</b>
        /// </remarks>
        public string Name
        {
            get
            {
                this.OnAccess();
                return m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    // Null and duplicate names are accepted here without any check.
                    m_Name = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Sets or gets the Description of the ModelTable.
        /// </summary>
        /// <remarks>
        /// <b>[Member Property Access: Set/Get]</b>
        /// </remarks>
        public string Description
        {
            get
            {
                this.OnAccess();
                return m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    m_Description = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Sets or gets the Classification of the ModelTable.
        /// </summary>
        /// <remarks>
        /// <b>[Member Property Access: Set/Get]</b>
        /// </remarks>
        public string Classification
        {
            get
            {
                this.OnAccess();
                return m_Classification;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                    this.OnAccess();
                if (CanChange(true))
                {
                    m_Classification = value;
                    this.SetChanged();
                }
            }
        }
        /// <summary>
        /// Access the associated ModelFields of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Read]</b></remarks>
        public ModelFields ModelFields
        {
            get
            {
                // A collection is created only for an object with an ID; the rows are loaded only
                // if the object is not new, since a new table has no stored fields.
                if ((m_ModelFields == null) && (!(Identification().Equals(Guid.Empty))))
                {
                    m_ModelFields = this.Root().Factory.CreateModelFields(this, this.IsReadOnly);
                    // The filter column is IDTable, while ModelImportExports filters on
                    // IDModelTable.
                    m_ModelFields.Init(DataObjectBase.WC_PREFIX + "IDTable='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));
                }
                return m_ModelFields;
            }
        }
        /// <summary>
        /// Access the associated ModelImportExports of the ModelTable.
        /// </summary>
        /// <remarks><b>[Member Property Access: Read]</b></remarks>
        public ModelImportExports ModelImportExports
        {
            get
            {
                if ((m_ModelImportExports == null) && (!(Identification().Equals(Guid.Empty))))
                {
                    m_ModelImportExports = this.Root().Factory.CreateModelImportExports(this, this.IsReadOnly);
                    m_ModelImportExports.Init(DataObjectBase.WC_PREFIX + "IDModelTable='" + this.Identification().ToString().ToUpper() + "'", !(this.IsNew));
                }
                return m_ModelImportExports;
            }
        }

        #endregion

        #region Custom Code
        #endregion
    }
}
