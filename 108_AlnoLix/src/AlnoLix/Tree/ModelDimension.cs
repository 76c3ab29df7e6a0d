/*
 * Maps one stored model dimension onto a tree object that also owns four child collections. The
 * row holds an ID, the owning model's Guid, an optional dimension type Guid, a name, an optional
 * description, two flags and an optional DAC cube Guid. RefreshMember and UpdateMember move these
 * columns between a DataRow and a value array, converting DBNull to and from Guid.Empty or null
 * for the optional columns. Each child collection is created on first access and filtered on this
 * dimension's ID; RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections
 * act only on collections already created. The dimension type can be read and set as a Guid, as a
 * resolved object, or as an EModelDimensionType value mapped through an attribute on each enum
 * field.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Authentication;
using ZalneZa.Common;
using ZalneZa.Common.Application;

using System.Reflection;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for ModelDimension.
    /// </summary>
    public class ModelDimension : DataObjectBase
    {
        internal const string CLASSNAME = "ModelDimension";
        internal const string OBJECT_TYPE = "ModelDimension";
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names of the dimension's table, shared by DataMembers, RefreshMember and
        /// UpdateMember.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_IDMODEL = "IDModel";
        internal const string MEMBER_IDDIMENSIONTYPE = "IDDimensionType";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_FLATENTRY = "FlatEntry";
        internal const string MEMBER_USEOFFLINE = "UseOffline";
        internal const string MEMBER_IDDACCUBE = "IDDACCube";
        private ZalneZa.Common.ObjectId _id;
        private Guid m_ID;
        private Guid m_IDModel;
        private Guid m_IDDimensionType;
        /// <summary>
        /// Starts as the empty string, and Clear resets it to that, so Name and IdentificationName
        /// give an empty string rather than null on a cleared object.
        /// </summary>
        private string m_Name = "";
        private string m_Description;
        /// <summary>
        /// Both flags default to false and are read from the row through DWConvertion.ToBoolean.
        /// </summary>
        private bool m_FlatEntry;
        private bool m_UseOffline;
        /// <summary>
        /// Guid.Empty in m_IDDimensionType or m_IDDACCube means no reference; UpdateMember writes
        /// such a value as DBNull.
        /// </summary>
        private Guid m_IDDACCube;

        // Child collections in relation 1 to N
        #region Child collections
        private ModelSets m_ModelSets;
        /// <summary>
        /// Each child collection stays null until its property is first read while Identification
        /// is non-empty, and Clear sets all of them back to null.
        /// </summary>
        private ModelDimensionSteps m_ModelDimensionSteps;
        private ModelMembers m_ModelMembers;
        private ModelDimensionAttributeTables m_ModelDimensionAttributeTables;
        #endregion
        #region Property Names
        /// <summary>
        /// Static aliases of the column-name constants, usable outside the assembly where the
        /// internal MEMBER_ constants are not visible.
        /// </summary>
        public static string Property_ID
        {
            get
            {
                return MEMBER_ID;
            }
        }
        public static string Property_IDModel
        {
            get
            {
                return MEMBER_IDMODEL;
            }
        }
        public static string Property_IDDimensionType
        {
            get
            {
                return MEMBER_IDDIMENSIONTYPE;
            }
        }
        public static string Property_Name
        {
            get
            {
                return MEMBER_NAME;
            }
        }
        public static string Property_Description
        {
            get
            {
                return MEMBER_DESCRIPTION;
            }
        }
        public static string Property_FlatEntry
        {
            get
            {
                return MEMBER_FLATENTRY;
            }
        }
        public static string Property_UseOffline
        {
            get
            {
                return MEMBER_USEOFFLINE;
            }
        }
        public static string Property_IDDACCube
        {
            get
            {
                return MEMBER_IDDACCUBE;
            }
        }
        #endregion

        #region Lists of database field names per table belonging to this object

        internal override StringCollection DataMembers()
        {
            // Builds a new collection on each call, so a caller may change it without affecting
            // later calls.
            return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_IDMODEL,
				MEMBER_IDDIMENSIONTYPE,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_FLATENTRY,
				MEMBER_USEOFFLINE,
				MEMBER_IDDACCUBE};
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Only forwards the owning collection and the read-only flag to DataObjectBase.
        /// </summary>
        protected internal ModelDimension(DataCollectionBase<ModelDimension> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        public override Guid Identification()
        {
            // Returns m_ID directly, without OnAccess.
            return this.m_ID;
        }
        // Use this only on NEW objects.
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        internal override bool MultipleParentType()
        {
            return true;
        }

        public override string IdentificationName()
        {
            // Unlike ModelCubeStep, the identifying name here is the Name column, read after
            // OnAccess.
            OnAccess();
            return this.m_Name;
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
        /// Forces refresh on all child collections
        /// so that they will be refreshed when needed.
        /// </summary>
        protected override void RefreshCollections()
        {
            // Cannot refresh collections on a new instance
            if (!(this.ID != Guid.Empty))
            {
                // With an empty ID the collection properties never create a collection, so there
                // is nothing to refresh.
                return;
            }
            // Only collections already created are marked for refresh; one not yet created is
            // built and loaded fresh on its first access anyway.
            if (this.m_ModelSets != null)
            {
                m_ModelSets.ForceRefresh();
            }
            if (this.m_ModelDimensionSteps != null)
            {
                m_ModelDimensionSteps.ForceRefresh();
            }
            if (this.m_ModelMembers != null)
            {
                m_ModelMembers.ForceRefresh();
            }
            if (this.m_ModelDimensionAttributeTables != null)
            {
                m_ModelDimensionAttributeTables.ForceRefresh();
            }
        }

        protected override bool MakeNameUnique()
        {
            // Returns false, so the name set through Name is kept exactly as given.
            return false;
        }

        protected internal override void Clear()
        {
            // Resets every column except m_ID and drops the child collections, so the next read of
            // ModelSets or the other collection properties creates and filters them again.
            base.Clear();

            // Database columns
            m_IDModel = Guid.Empty;
            m_IDDimensionType = Guid.Empty;
            m_Name = "";
            m_Description = null;
            m_FlatEntry = false;
            m_UseOffline = false;
            m_IDDACCube = Guid.Empty;

            // Child collections
            m_ModelSets = null;
            m_ModelDimensionSteps = null;
            m_ModelMembers = null;
            m_ModelDimensionAttributeTables = null;
        }

        internal override bool SupportLazyLoading()
        {
            return false;
        }


        #region Refresh, Update and Load internal methods

        internal override void RefreshMember(DataRow dr)
        {
            // ID, IDModel, Name and both flags are read without a DBNull check, so the row must
            // carry values for them. Name is cast straight to string, so a DBNull name throws
            // InvalidCastException. The optional Guids and Description map DBNull to Guid.Empty or
            // null.
            this.m_ID = DWConvertion.ToGuid((dr[MEMBER_ID].ToString()));

            this.m_IDModel = DWConvertion.ToGuid((dr[MEMBER_IDMODEL].ToString()));

            if (!(dr[MEMBER_IDDIMENSIONTYPE] is System.DBNull))
            {
                this.m_IDDimensionType = DWConvertion.ToGuid((dr[MEMBER_IDDIMENSIONTYPE].ToString()));
            }
            else
            {
                this.m_IDDimensionType = Guid.Empty;
            }

            this.m_Name = (string)dr[MEMBER_NAME];

            if (!(dr[MEMBER_DESCRIPTION] is System.DBNull))
            {
                this.m_Description = (string)dr[MEMBER_DESCRIPTION];
            }
            else
            {
                this.m_Description = null;
            }

            this.m_FlatEntry = DWConvertion.ToBoolean(dr[MEMBER_FLATENTRY]);

            this.m_UseOffline = DWConvertion.ToBoolean(dr[MEMBER_USEOFFLINE]);

            if (!(dr[MEMBER_IDDACCUBE] is System.DBNull))
            {
                this.m_IDDACCube = DWConvertion.ToGuid((dr[MEMBER_IDDACCUBE].ToString()));
            }
            else
            {
                this.m_IDDACCube = Guid.Empty;
            }

        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // dt must contain every column in DataMembers, since IndexOf returns -1 for a missing
            // one and the indexing then throws. Description is written as it is, null included;
            // the two optional Guids are written as DBNull when empty.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = this.m_IDModel;
            // For example, a dimension whose DimensionType was set to null writes DBNull here, and
            // RefreshMember turns that back into Guid.Empty.
            if (this.m_IDDimensionType == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDIMENSIONTYPE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDIMENSIONTYPE)] = this.m_IDDimensionType;;
            }
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            arr[dt.Columns.IndexOf(MEMBER_FLATENTRY)] = this.m_FlatEntry;
            arr[dt.Columns.IndexOf(MEMBER_USEOFFLINE)] = this.m_UseOffline;
            if (this.m_IDDACCube == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDACCUBE)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDDACCUBE)] = this.m_IDDACCube;;
            }

        }
        protected override void UpdateMemberFinished()
        {

        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // This support object does not support lazy loading
            if (!IsValid)
            {
                return;
            }
        }

        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            // If no lazy members, there will be no unloading
            if (!recursive)
            {
                return;
            }
            if (m_ModelSets != null)
            {
                m_ModelSets.UnloadLazyProperties(recursive);
            }
            if (m_ModelDimensionSteps != null)
            {
                m_ModelDimensionSteps.UnloadLazyProperties(recursive);
            }
            if (m_ModelMembers != null)
            {
                m_ModelMembers.UnloadLazyProperties(recursive);
            }
            if (m_ModelDimensionAttributeTables != null)
            {
                m_ModelDimensionAttributeTables.UnloadLazyProperties(recursive);
            }
        }


        /// <summary>
        /// Updates the object with all childs. If this object is not valid, only the child objects
        /// are updated
        /// </summary>
        /// <param name="recursive">Indicates wether childs childs should be updated.</param>
        /// <param name="throwException">If <c>true</c> and error occur that prevents an update, then exception is thrown.</param>
        /// <returns>Returns <c>true</c> if update operation and update of collections succeeded. </returns>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // Saves the dimension itself when it is checked out or new. If recursive, it then
            // saves each created child collection in the order members, attribute tables, sets,
            // steps. The first failure returns false and skips the rest. For a dimension that is
            // not valid, nothing is saved, children included, and true is returned.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
                if (recursive)
                {
                    if (this.m_ModelMembers != null)
                    {
                        if (!m_ModelMembers.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
                if (recursive)
                {
                    if (this.m_ModelDimensionAttributeTables != null)
                    {
                        if (!m_ModelDimensionAttributeTables.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
                if (recursive)
                {
                    if (this.m_ModelSets != null)
                    {
                        if (!m_ModelSets.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
                if (recursive)
                {
                    if (this.m_ModelDimensionSteps != null)
                    {
                        if (!m_ModelDimensionSteps.UpdateChilds(recursive, throwException))
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }


        #endregion

        #region Public properties

        /// <summary>
        /// Returns the Guid property defining object uniqueness.
        /// </summary>
        public Guid ID
        {
            get
            {
                return (this.m_ID);
            }
        }
        /// <summary>
        /// Returns the objectId of this instance.
        /// </summary>
        public ZalneZa.Common.ObjectId Oid
        {
            get
            {
                // Built from m_ID on first read and kept, so it does not follow a later
                // Identification(Guid) call.
                return _id ?? (_id = new ObjectId(this.m_ID));
            }
        }

        /// <summary>
        /// Gives access to the history of this object. Using the History property returns the history sorted ascending by the revision modified date.
        /// Changing the sort is possible via the ModelDimensionHistories.Refresh(string, bool). Returns history of this object
        /// </summary>
        public ModelDimensionHistories History
        {
            get
            {
                // A fresh history collection is created on every read.
                ModelDimensionHistories col = Root().Factory.CreateModelDimensionHistories(Root(), this);
                return col;
            }
        }

        /// <summary>
        /// Returns physically the ID of the Model Return Model ID.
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
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    // Stored first because the Model getter resolves the parent from m_IDModel. If
                    // that model exists and its ModelDimensions is not the current Parent, the
                    // dimension moves there and the move is logged at debug level.
                    m_IDModel = value;
                    Model parent = this.Model;
                    if (parent != null && !Parent.Equals(parent.ModelDimensions))
                    {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ModelDimension {0} is changing Parent to {1}", Identification(), parent.Identification());
                        Parent = parent.ModelDimensions;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns logically the Model
        /// </summary>
        public Model Model
        {
            get
            {
                // Guid.Empty gives null. Otherwise a cached Model is returned as is; failing that,
                // a Models collection with no parent is filtered on ID='<upper-case Guid>' and
                // indexed by the Guid. This getter does not call OnAccess.
                if (m_IDModel != Guid.Empty)
                {
                    ITreeBase ret = Root().Cache.GetObject(m_IDModel);
                    if (ret is Model)
                    {
                        return (Model)ret;
                    }
                    Models Models = Root().Factory.CreateModels(null, this.IsReadOnly);
                    Models.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
                    return Models[m_IDModel];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns logically the DimensionType as EModelDimensionType.
        /// </summary>
        public EModelDimensionType DimensionTypeEnum
        {
            get
            {
                OnAccess();
                // Scans each public static field of EModelDimensionType for an
                // EnumMetaIdentificationAttribute whose ID equals the upper-case string of
                // m_IDDimensionType, and returns the first matching field's value. The string
                // comparison is case-sensitive, so an attribute ID matches only in upper-case,
                // hyphenated Guid form. With no match the result is EModelDimensionType.Unknown.
                Type t = typeof(EModelDimensionType);
                FieldInfo[] fields = t.GetFields(BindingFlags.Static | BindingFlags.Public);
                foreach (FieldInfo fi in fields)
                {
                    object[] attrs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < attrs.Length; i++)
                    {
                        // Compares exact types, so an attribute derived from
                        // EnumMetaIdentificationAttribute is not recognised.
                        if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            if (m_IDDimensionType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)attrs[i]).ID)
                            {
                                return (EModelDimensionType)fi.GetValue(null);
                            }
                        }
                    }
                }
                return EModelDimensionType.Unknown;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                // Finds the enum field named by value.ToString(). A value that is not a single
                // named member yields no field, and the Guid stays unchanged. This write is not
                // gated by CanChange, and SetChanged runs once for each matching attribute found.
                Type t = value.GetType();
                FieldInfo fi = t.GetField(value.ToString(), BindingFlags.Static | BindingFlags.Public);
                if (fi != null)
                {
                    object[] attrs = fi.GetCustomAttributes(false);
                    for (int i = 0; i < attrs.Length; i++)
                    {
                        if (attrs[i].GetType() == typeof(EnumMetaIdentificationAttribute))
                        {
                            // new Guid throws FormatException if the attribute's ID is not a valid
                            // Guid string.
                            this.m_IDDimensionType = new Guid(((EnumMetaIdentificationAttribute)attrs[i]).ID);
                            SetChanged();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns physically the ID of the Dimension Type. This function gives direct access to the Guid.
        /// </summary>
        public Guid DimensionTypeID
        {
            get
            {
                // Reads the field directly, without OnAccess.
                return m_IDDimensionType;
            }
            // Bypasses CanChange and SetChanged, so this assignment is not marked as a change.
            internal set
            {
                m_IDDimensionType = value;
            }
        }

        /// <summary>
        /// Returns logically the Dimension Type.
        /// </summary>
        public ModelDimensionType DimensionType
        {
            get
            {
                // Resolves through the cache first, then through a ModelDimensionTypes load
                // filtered on the upper-case Guid.
                OnAccess();
                if (m_IDDimensionType != Guid.Empty)
                {
                    ITreeBase ret = Root().Cache.GetObject(m_IDDimensionType);
                    if (ret is ModelDimensionType)
                    {
                        return (ModelDimensionType)ret;
                    }
                    ModelDimensionTypes ModelDimensionTypes = Root().Factory.CreateModelDimensionTypes(null, this.IsReadOnly);
                    ModelDimensionTypes.Init(WC_PREFIX + "ID='" + m_IDDimensionType.ToString().ToUpper() + "'");
                    // The cast makes the call use the Guid indexer of
                    // DataCollectionBase<ModelDimensionType>.
                    return ((DataCollectionBase<ModelDimensionType>)ModelDimensionTypes)[m_IDDimensionType];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    // A null value, or a type from another root, clears the reference to
                    // Guid.Empty, and SetChanged follows in every case once CanChange allowed the
                    // write.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDDimensionType = value.Identification();
                        }
                        else
                        {
                            m_IDDimensionType = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDDimensionType = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the Name property.
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess();
                return this.m_Name;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    // Stored as given, null included, although the field initializer and Clear
                    // both use the empty string.
                    this.m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the Description property.
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess();
                return this.m_Description;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_Description = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the FlatEntry property.
        /// </summary>
        public bool FlatEntry
        {
            get
            {
                OnAccess();
                return this.m_FlatEntry;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_FlatEntry = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the UseOffline property.
        /// </summary>
        public bool UseOffline
        {
            get
            {
                OnAccess();
                return this.m_UseOffline;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_UseOffline = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the ID of the DAC Cube. Returns DAC Cube ID of this instance.
        /// </summary>
        public Guid DACCubeID
        {
            get
            {
                // Direct access to the Guid, without OnAccess.
                return m_IDDACCube;
            }
            internal set
            {
                // Bypasses CanChange and SetChanged.
                m_IDDACCube = value;
            }
        }
        /// <summary>
        /// Returns logically the DAC Cube. Returns DAC-Cube of this instance.
        /// </summary>
        public ModelCube DACCube
        {
            get
            {
                // The DAC cube reference resolves to a ModelCube through the same cache-then-load
                // path as ModelCubeStep.ModelCube; unlike Model, this getter calls OnAccess first.
                OnAccess();
                if (m_IDDACCube != Guid.Empty)
                {
                    ITreeBase ret = Root().Cache.GetObject(m_IDDACCube);
                    if (ret is ModelCube)
                    {
                        return (ModelCube)ret;
                    }
                    ModelCubes ModelCubes = Root().Factory.CreateModelCubes(null, this.IsReadOnly);
                    ModelCubes.Init(WC_PREFIX + "ID='" + m_IDDACCube.ToString().ToUpper() + "'");
                    return ModelCubes[m_IDDACCube];
                }
                return null;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    if (value != null)
                    {
                        // Only a cube from the same root is referenced; a cube from another root,
                        // or null, clears the Guid.
                        if (this.Root() == value.Root())
                        {
                            m_IDDACCube = value.Identification();
                        }
                        else
                        {
                            m_IDDACCube = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDDACCube = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }
        #endregion

        #region Collection methods

        public ModelSets ModelSets
        {
            get
            {
                // Created on the first read once the dimension has a non-empty Identification, and
                // returned as null before that. The collection is owned by this dimension and
                // filtered on IDModelDimension='<upper-case ID>'. The second Init argument is
                // false for a new dimension and true otherwise.
                if (this.m_ModelSets == null && this.Identification() != Guid.Empty)
                {
                    m_ModelSets = Root().Factory.CreateModelSets(this, this.IsReadOnly);
                    m_ModelSets.Init(WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return this.m_ModelSets;
            }
        }
        public ModelDimensionSteps ModelDimensionSteps
        {
            get
            {
                if (this.m_ModelDimensionSteps == null && this.Identification() != Guid.Empty)
                {
                    // Same pattern as ModelSets: created once, filtered on this dimension's ID,
                    // and reused until Clear drops it.
                    m_ModelDimensionSteps = Root().Factory.CreateModelDimensionSteps(this, this.IsReadOnly);
                    m_ModelDimensionSteps.Init(WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return this.m_ModelDimensionSteps;
            }
        }
        public ModelMembers ModelMembers
        {
            get
            {
                if (this.m_ModelMembers == null && this.Identification() != Guid.Empty)
                {
                    // Same pattern again: built once when the ID is known, then cached in
                    // m_ModelMembers.
                    m_ModelMembers = Root().Factory.CreateModelMembers(this, this.IsReadOnly);
                    m_ModelMembers.Init(WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return this.m_ModelMembers;
            }
        }
        public ModelDimensionAttributeTables ModelDimensionAttributeTables
        {
            get
            {
                if (this.m_ModelDimensionAttributeTables == null && this.Identification() != Guid.Empty)
                {
                    // Same pattern again: built once when the ID is known, then cached in
                    // m_ModelDimensionAttributeTables.
                    m_ModelDimensionAttributeTables = Root().Factory.CreateModelDimensionAttributeTables(this, this.IsReadOnly);
                    m_ModelDimensionAttributeTables.Init(WC_PREFIX + "IDModelDimension='" + this.Identification().ToString().ToUpper() + "'" , !IsNew);
                }
                return this.m_ModelDimensionAttributeTables;
            }
        }

        #endregion

    }
}
