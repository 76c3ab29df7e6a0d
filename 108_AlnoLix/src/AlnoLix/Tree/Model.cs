/*
 * Model holds one persisted tree node: its ID, project, name, description and default target,
 * twenty-one child collections that are created and filtered on first read, and queries for
 * permissions, roles and inherited settings that go through the root's data object. RefreshMember
 * reads the scalar members from a DataRow and UpdateMember writes them back, both keyed by the
 * column names DataMembers lists. Most getters call OnAccess before returning stored state, and
 * the public setters go through CanChange(true) and then SetChanged. The project and the default
 * target are looked up in the root cache first and otherwise loaded through a factory-made
 * collection filtered by ID. UpdateWithChildCollections saves this node and then every child
 * collection already loaded, in a fixed order.
 */
using System;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using AlnoLix.Models;
using AlnoLix.Dimensions;
using AlnoLix.Common;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using ZalneZa.Common.Application;
namespace AlnoLix.Tree
{
    /// <summary>
    /// Tree node that overrides the DataObjectBase hooks (identification, member refresh and
    /// update, child collection refresh, unload and save) for one model row and its owned
    /// collections.
    /// </summary>
    public class Model : DataObjectBase
    {
        //
        // Name by which this type is identified
        //
        internal const string CLASSNAME = "Model";
        /// <summary>
        /// Same text that ObjectType() and ObjectName() return.
        /// </summary>
        internal const string OBJECT_TYPE = "Model";
        /// <summary>
        /// Kept false, in line with IsSsoMember() returning false for this type.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        #region private variables

        /// <summary>
        /// Filled on the first read of Oid from the value m_ID has at that moment, then reused.
        /// </summary>
        private global::ZalneZa.Common.ObjectId _id = null;        
        /// <summary>
        /// Stays null until the Properties getter first runs, so UpdateProperties has nothing to
        /// push before then.
        /// </summary>
        private Properties m_Properties = null;
        /// <summary>
        /// Primary key of the row. Written by RefreshMember and by the internal
        /// Identification(Guid), and not reset by Clear.
        /// </summary>
        private Guid m_ID;
        /// <summary>
        /// Foreign key to the owning project. Guid.Empty means no project, and then the Project
        /// getter returns null.
        /// </summary>
        private Guid m_IDProject;
        /// <summary>
        /// Starts as an empty string rather than null, and Clear restores that, so
        /// IdentificationName never returns null for a cleared object.
        /// </summary>
        private string m_Name = "";
        /// <summary>
        /// Null stands for a database NULL: RefreshMember maps DBNull to null here.
        /// </summary>
        private string m_Description = null;
        /// <summary>
        /// Guid.Empty stands for no default target. UpdateMember writes it as DBNull and
        /// RefreshMember reads DBNull back as Guid.Empty.
        /// </summary>
        private Guid m_IDDefaultTarget;

        /// <summary>
        /// Each child collection field below stays null until its property is first read, and Clear
        /// sets it back to null. RefreshCollections, FreeUnchangedLazyProperties and
        /// UpdateWithChildCollections act only on the fields that are not null, so collections
        /// never read are neither refreshed nor saved.
        /// </summary>
        private ModelViews m_ModelViews = null;
        private ModelAttributes m_ModelAttributes = null;
        private ModelReplications m_ModelReplications = null;
        private ModelDimensions m_ModelDimensions = null;
        private ModelSQLLists m_ModelSQLLists = null;
        private ModelRuleGroups m_ModelRuleGroups = null;
        private ModelCubes m_ModelCubes = null;
        private ModelStoredProcedures m_ModelStoredProcedures = null;
        private ModelApplicationViews m_ModelApplicationViews = null;
        private ModelRules m_ModelRules = null;
        private ModelDocumentationExcels m_ModelDocumentationExcels = null;
        private ModelParameterFiles m_ModelParameterFiles = null;
        private ModelTables m_ModelTables = null;
        private ModelAttributeTables m_ModelAttributeTables = null;
        private ModelReplicationVariableSets m_ModelReplicationVariableSets = null;
        private ModelScripts m_ModelScripts = null;
        private ModelDocumentationWords m_ModelDocumentationWords = null;
        private ModelPreferredRoles m_ModelPreferredRoles = null;
        private ModelUserPermissions m_ModelUserPermissions = null;
        private ModelRoles m_ModelRoles = null;
        private ModelUserSettings m_ModelUserSettings = null;

        #endregion


        #region public functions

        /// <summary>
        /// Builds a Permissions collection filtered to the permission rows the data layer returns
        /// for this model and the given user or group. The whatIf flag is passed through to the
        /// query unchanged.
        /// </summary>
        public Permissions GetEffectivePermissions(AuthorizationObject userOrGroup, bool whatIf)
        {

            // A null argument yields null rather than an empty collection, so callers must check
            // for null.
            if (userOrGroup == null) return null;

            // This call passes true as the second factory argument, where the child collection
            // getters pass IsReadOnly.
            Permissions permissions = this.Root().Factory.CreatePermissions(this, true);

            IDWCoreDataObject data = this.Root().Data;

            string s_condition;

            // All IDs go to the data layer upper-cased, the same form used in every filter string
            // in this class.
            using (DataTable permissionIDs = data.GetModelPermissions(
                this.Identification().ToString().ToUpper(),
                PermissionTypeID.ModelPermission.ToString().ToUpper(),
                userOrGroup.Identification().ToString().ToUpper(),
                whatIf))
            {
                StringBuilder condition = new StringBuilder();

                foreach (DataRow dr in permissionIDs.Rows)
                {
                    // Each returned row becomes one equality test, joined with " or ". For
                    // example, rows with IDs a1 and b2 give WC_PREFIX + "ID='A1' or " + WC_PREFIX
                    // + "ID='B2'".
                    string check = DataObjectBase.WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
                    if (condition.Length > 0)
                        condition.Append(" or ");
                    condition.Append(check);
                }

                s_condition = condition.ToString();
            }

            // With no rows the condition would be empty. "0=1" is always false, so Init gets a
            // filter that matches nothing and the collection is empty instead of unfiltered.
            if (s_condition.Length <= 0)
                s_condition = "0=1";

            // Init receives the finished filter only after the DataTable has been disposed, so the
            // rows are not needed past the using block.
            permissions.Init(s_condition);

            return permissions;

        }



        /// <summary>
        /// Role-based variant of the method above. It asks the data layer for the permissions
        /// granted to the role, then builds the filter the same way.
        /// </summary>
        public Permissions GetEffectivePermissions(ModelRole role, bool whatIf)
        {

            if (role == null) return null;

            // A role that belongs to another model yields null, the same result as a null role, so
            // permissions are never mixed across models.
            if (role.Model.Identification() != this.Identification()) return null;

            Permissions permissions = this.Root().Factory.CreatePermissions(this, true);

            IDWCoreDataObject data = this.Root().Data;

            string s_condition;

            // Unlike the user overload, no model ID is sent here: the role alone identifies the
            // model, which the check above has already matched.
            using (DataTable permissionIDs = data.GetModelRolePermissions(
                role.Identification().ToString().ToUpper(),
                PermissionTypeID.ModelPermission.ToString().ToUpper(),
                whatIf))
            {
                StringBuilder condition = new StringBuilder();

                foreach (DataRow dr in permissionIDs.Rows)
                {
                    string check = DataObjectBase.WC_PREFIX + "ID='" + dr[MEMBER_ID].ToString().ToUpper() + "'";
                    if (condition.Length > 0)
                        condition.Append(" or ");
                    condition.Append(check);
                }

                s_condition = condition.ToString();
            }

            // Same fallback as above: "0=1" turns no rows into an empty collection.
            if (s_condition.Length <= 0)
                s_condition = "0=1";

            permissions.Init(s_condition);

            return permissions;

        }


        /// <summary>
        /// Builds a ModelRoles collection holding the roles the data layer assigns to the user or
        /// group in this model. A null argument returns null.
        /// </summary>
        public ModelRoles GetEffectiveRoles(AuthorizationObject userOrGroup)
        {

            if (userOrGroup == null) return null;

            // The collection is created with true as its second argument, the same as in
            // GetEffectivePermissions.
            ModelRoles roles = this.Root().Factory.CreateModelRoles(this, true);

            IDWCoreDataObject data = this.Root().Data;

            string s_roleIDs;

            using (DataTable modelRoleIDs = data.GetModelRoles(
                this.Identification().ToString().ToUpper(),
                userOrGroup.Identification().ToString().ToUpper()))
            {
                StringBuilder roleIDs = new StringBuilder();

                foreach (DataRow dr in modelRoleIDs.Rows)
                {
                    // Each ID goes through the Guid constructor, which throws FormatException on a
                    // value that is not a GUID, including the empty text a DBNull cell gives. The
                    // round trip also normalises the format before upper-casing.
                    Guid role = new Guid(dr[MEMBER_ID].ToString());
                    string roleID = "'" + role.ToString().ToUpper() + "'";
                    if (roleIDs.Length > 0)
                        roleIDs.Append(",");
                    roleIDs.Append(roleID);
                }

                s_roleIDs = roleIDs.ToString();
                // The quoted IDs are joined into one IN list. Two roles a1 and b2 give WC_PREFIX +
                // "ID in ('A1','B2')". The prefix is added only when the list is non-empty,
                // because "in ()" would be invalid.
                if (s_roleIDs.Length > 0)
                    s_roleIDs = DataObjectBase.WC_PREFIX + "ID in (" + s_roleIDs + ")";
            }

            // No roles means the "0=1" filter, so the collection loads empty.
            if (s_roleIDs.Length <= 0)
                s_roleIDs = "0=1";

            roles.Init(s_roleIDs);

            return roles;

        }


        /// <summary>
        /// Returns the user permission rows stored directly for this model and the given user. No
        /// data-layer query runs here; the filter is handed to Init.
        /// </summary>
        public ModelUserPermissions GetUserPermissions(AuthorizationObject user)
        {

            if (user == null) return null;

            // Unlike the effective-permission methods, this passes the model's own IsReadOnly flag
            // to the factory.
            ModelUserPermissions permissions = this.Root().Factory.CreateModelUserPermissions(this, this.IsReadOnly);

            // Both tests are combined with "and": the IDProjectOrModel column must hold this
            // model's ID and IDAuthorizationObject the user's ID.
            string condition = "(" + DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "') and ("
                + DataObjectBase.WC_PREFIX + "IDAuthorizationObject='" + user.Identification().ToString().ToUpper() + "')";

            permissions.Init(condition);

            return permissions;

        }



        /// <summary>
        /// Returns the setting value the data layer resolves for this model and the given Setting,
        /// or null when source is null. The lookup is left entirely to GetModelSetting.
        /// </summary>
        public string GetInheritedSetting(Setting source)
        {
            if (source == null) return null;

            IDWCoreDataObject data = this.Root().Data;

            return data.GetModelSetting(
                this.Identification().ToString().ToUpper(),
                source.Identification().ToString().ToUpper());
        }


        /// <summary>
        /// Returns false for a null permission. Otherwise the answer comes from HasModelPermission,
        /// with both IDs upper-cased.
        /// </summary>
        public bool GetInheritedPermission(Permission source)
        {
            if (source == null) return false;

            IDWCoreDataObject data = this.Root().Data;

            return data.HasModelPermission(
                this.Identification().ToString().ToUpper(),
                source.Identification().ToString().ToUpper());
        }


        /// <summary>
        /// Overload keyed by a raw permission ID. Guid is a value type, so there is no null check,
        /// and Guid.Empty is sent as is.
        /// </summary>
        public bool GetInheritedPermission(Guid permissionID)
        {
            IDWCoreDataObject data = this.Root().Data;

            return data.HasModelPermission(
                this.Identification().ToString().ToUpper(),
                permissionID.ToString().ToUpper());
        }



        /// <summary>
        /// Resolves the data source setting that applies to this model for the given data source,
        /// or returns null when there is none.
        /// </summary>
        public ProjectDataSourceSetting GetInheritedDataSourceSetting(ProjectDataSource source)
        {

            if (source == null) return null;

            ProjectDataSourceSetting setting = null;

            IDWCoreDataObject data = this.Root().Data;

            // The data layer returns the setting ID as a string, which is parsed into a Guid
            // below.
            string settingID = data.GetProjectDataSourceSetting(
                this.Identification().ToString().ToUpper(),
                source.Identification().ToString().ToUpper());

            // The Guid constructor throws ArgumentNullException on a null string and
            // FormatException on malformed text, so the data layer must always return a GUID
            // string, using the all-zero GUID for no setting.
            Guid settingGuid = new Guid(settingID);
            // Guid.Empty is treated as no setting, and the method returns null.
            if (settingGuid != Guid.Empty)
            {
                // A setting already in the root cache is returned directly, without querying.
                ITreeBase o = this.Root().Cache.GetObject(settingGuid);
                if (o is ProjectDataSourceSetting)
                    return (ProjectDataSourceSetting)o;

                // Otherwise the setting is loaded by ID into a fresh collection owned by this
                // model.
                ProjectDataSourceSettings settings = this.Root().Factory.CreateProjectDataSourceSettings(this, this.IsReadOnly);
                settings.Init(DataObjectBase.WC_PREFIX + "ID='" + settingGuid.ToString().ToUpper() + "'");
                // Only exactly one match is accepted. Zero matches, or more than one, leave
                // setting at null.
                if (settings.Count == 1)
                    setting = settings[0];
            }

            return setting;
        }


        #endregion



        #region --- PropertyIndex names ---

        //
        //  All the names of the Attributes
        //

        public static string Property_ID
        {
            // The Property_ getters expose the internal MEMBER_ column-name constants to outside
            // callers, for example Property_Name returns "Name".
            get
            {
                return Model.MEMBER_ID;
            }
        }

        public static string Property_IDProject
        {
            get
            {
                return Model.MEMBER_IDPROJECT;
            }
        }

        public static string Property_Name
        {
            get
            {
                return Model.MEMBER_NAME;
            }
        }

        public static string Property_Description
        {
            get
            {
                return Model.MEMBER_DESCRIPTION;
            }
        }

        public static string Property_IDDefaultTarget
        {
            get
            {
                return Model.MEMBER_IDDEFAULTTARGET;
            }
        }

        #endregion

        #region --- MemberNames ---

        //
        // All the names of the members
        //
        internal const string MEMBER_ID = "ID";
        /// <summary>
        /// These strings must equal the DataTable column names, because RefreshMember and
        /// UpdateMember index rows and columns with them.
        /// </summary>
        internal const string MEMBER_IDPROJECT = "IDProject";
        internal const string MEMBER_NAME = "Name";
        internal const string MEMBER_DESCRIPTION = "Description";
        internal const string MEMBER_IDDEFAULTTARGET = "IDDefaultTarget";


        #endregion


        //
        // constructor
        //
        protected internal Model(DataCollectionBase<Model> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }


        /// <summary>
        /// Lists the five columns this type maps. RefreshMember and UpdateMember handle exactly
        /// these five, so a new column has to be added in all three places.
        /// </summary>
        internal override StringCollection DataMembers()
        {

            StringCollection members = new StringCollection();

            members.Add(MEMBER_ID);
            members.Add(MEMBER_IDPROJECT);
            members.Add(MEMBER_NAME);
            members.Add(MEMBER_DESCRIPTION);
            members.Add(MEMBER_IDDEFAULTTARGET);

            return members;
        }

        #region --- Properties ---

        /// <summary>
        /// Returns the key without OnAccess, unlike IDProject or Name, so reading it never triggers
        /// a refresh.
        /// </summary>
        public System.Guid ID
        {
            get
            {
                return m_ID;
            }
        }

        /// <summary>
        /// Used throughout this class to build the IDModel and IDProjectOrModel filters. While it
        /// is Guid.Empty, every child collection property returns null.
        /// </summary>
        public override Guid Identification()
        {
            return m_ID;
        }

        /// <summary>
        /// Sets the key directly, with no CanChange check and no SetChanged call.
        /// </summary>
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }

        /// <summary>
        /// Tells the base class which column holds the key: "ID".
        /// </summary>
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }

        internal override bool IsSsoMember()
        {
            return false;
        }

        /// <summary>
        /// Returns true, the same value for every Model instance.
        /// </summary>
        internal override bool MultipleParentType()
        {
            return true;
        }


        /// <summary>
        /// Built from m_ID on first read and cached in _id, so every later read returns the same
        /// ObjectId instance.
        /// </summary>
        public global::ZalneZa.Common.ObjectId Oid
        {
            get { return _id ?? (_id = new global::ZalneZa.Common.ObjectId(m_ID)); }
        }

        /// <summary>
        /// Each read asks the factory for a new ModelHistories object, so two reads never share
        /// state.
        /// </summary>
        public ModelHistories History
        {
            get
            {
                // use always a new instance
                ModelHistories histories = this.Root().Factory.CreateModelHistories(this.Root(), this);

                return histories;
            }
        }


        /// <summary>
        /// Created and initialised with this model on first read, then kept until the object is
        /// discarded; Clear does not reset it.
        /// </summary>
        public Properties Properties
        {
            get
            {
                if (m_Properties == null)
                {
                    m_Properties = new Properties(this.Root());
                    m_Properties.Init(this);
                }
                return m_Properties;
            }
        }




        /// <summary>
        /// Project key. The getter calls OnAccess first so the returned value is current.
        /// </summary>
        public System.Guid IDProject
        {
            get
            {
                OnAccess();
                return m_IDProject;
            }
            // The setter changes the key and may also move this object to another parent
            // collection.
            set
            {
                // must be in get : setter operations use the getter and if a member is not up to date
                // he is destroyed by the setters set
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                // CanChange(true) gates the change; when it returns false, the assignment, the
                // reparenting and SetChanged are all skipped.
                if (CanChange(true))
                {
                    // The field is assigned before the Project lookup below, because that getter
                    // reads m_IDProject; the lookup therefore resolves the new project.
                    m_IDProject = value;
                    //
                    // if the project has changed then relink to the right collection
                    //   but only if not already linked.
                    //
                    if ((this.Project != null) && (!this.Parent.Equals(this.Project.Models)))
                    {
                        //
                        // log, because the parent of this object is changing!
                        //
                        ApplicationContext.Log.Debug(GetType(), 101, "Model {0} is changing Parent to {1}", this.Identification(), this.Project.Identification());
                        // The object is moved into the new project's Models collection only when
                        // that project can be resolved and Parent differs from it. A project that
                        // cannot be found leaves Parent unchanged even though the key has changed.
                        this.Parent = this.Project.Models;
                    }
                    // Marked changed whether or not the parent moved.
                    SetChanged();
                }


            }
        }

        /// <summary>
        /// Resolves the owning project from m_IDProject without calling OnAccess, so it uses
        /// whatever key is currently stored.
        /// </summary>
        public AlnoLix.Tree.Project Project
        {
            get
            {
                // An empty key short-circuits to null without touching the cache or the database.
                if (this.m_IDProject != System.Guid.Empty)
                {
                    //
                    // project may be in cache, then take from cache
                    //
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDProject);
                    // A cached object is used only if it really is a Project; anything else under
                    // that ID falls through to the query.
                    if (obj is Project)
                    {
                        return (Project)obj;
                    }

                    //
                    // Otherwise get from database
                    //

                    Projects parents = this.Root().Factory.CreateProjects(null, this.IsReadOnly);
                    // Loads the project through a Projects collection created with no parent and
                    // filtered on its ID.
                    parents.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDProject.ToString().ToUpper() + "'");

                    // The result is taken from the collection by indexing it with the project key.
                    return parents[this.m_IDProject];
                }
                return null;
            }
        }

        /// <summary>
        /// Display name. IdentificationName returns the same field.
        /// </summary>
        public System.String Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }

            set
            {
                // must be in get : setter operations use the getter and if a member is not up to date
                // he is destroyed by the setters set
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                // Name is stored as given and MakeNameUnique returns false, so duplicate names are
                // not adjusted here.
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Free-text description; null is a valid value and is stored as a database NULL.
        /// </summary>
        public System.String Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }

            set
            {
                // must be in get : setter operations use the getter and if a member is not up to date
                // he is destroyed by the setters set
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }


        /// <summary>
        /// Raw key of the default target. Unlike DefaultTarget it neither calls OnAccess nor
        /// resolves anything.
        /// </summary>
        public Guid DefaultTargetID
        {
            get
            {
                return m_IDDefaultTarget;
            }
            // This internal setter bypasses CanChange and SetChanged, so a change made through it
            // alone does not mark the object as changed.
            internal set
            {
                m_IDDefaultTarget = value;
            }
        }



        /// <summary>
        /// Resolves the default target data source. The getter calls OnAccess first and then looks
        /// in the cache before querying, the same way Project does.
        /// </summary>
        public AlnoLix.Models.ProjectDataSource DefaultTarget
        {
            get
            {
                OnAccess();
                // Guid.Empty means no default target, and null is returned.
                if (this.m_IDDefaultTarget != System.Guid.Empty)
                {
                    //
                    // data source may be in cache, then take from cache
                    //
                    ITreeBase obj = this.Root().Cache.GetObject(m_IDDefaultTarget);
                    if (obj is ProjectDataSource)
                    {
                        return (ProjectDataSource)obj;
                    }

                    //
                    // Otherwise get from database
                    //

                    ProjectDataSources parents = this.Root().Factory.CreateProjectDataSources(null, this.IsReadOnly);
                    // Loaded through a ProjectDataSources collection with no parent, filtered on
                    // the stored key.
                    parents.Init(DataObjectBase.WC_PREFIX + "ID='" + this.m_IDDefaultTarget.ToString().ToUpper() + "'");

                    return parents[this.m_IDDefaultTarget];
                }
                return null;
            }

            set
            {
                // must be in get : setter operations use the getter and if a member is not up to date
                // he is destroyed by the setters set
                if (this.Root().AllowSetterToRefreshMember) OnAccess();

                if (CanChange(true))
                {
                    // Null clears the target by storing Guid.Empty.
                    if (value != null)
                    {
                        // A data source whose Root() is a different object than this model's root
                        // is not linked: its key is replaced with Guid.Empty. The result is the
                        // same as assigning null.
                        if (object.ReferenceEquals(this.Root(), value.Root()))
                            m_IDDefaultTarget = value.Identification();
                        else
                            m_IDDefaultTarget = Guid.Empty;
                    }
                    else
                        m_IDDefaultTarget = Guid.Empty;
                    // Marked changed in every branch, including when the key ends up as
                    // Guid.Empty.
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// All child collection properties follow one pattern: create the collection through the
        /// root factory on first read, filter it on this model's ID, and keep it in its field. The
        /// next read returns the same instance until Clear resets the field.
        /// </summary>
        public ModelViews ModelViews
        {
            get
            {
                // Nothing is created while the model has no ID. The property then returns null, so
                // callers must handle null for a model without a key.
                if ((this.m_ModelViews == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelViews = this.Root().Factory.CreateModelViews(this, IsReadOnly);
                    // The second Init argument is !IsNew, so it is false for a model that is still
                    // new.
                    this.m_ModelViews.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelViews;
            }
        }

        /// <summary>
        /// Filtered on IDModel, like every collection from ModelViews through
        /// ModelDocumentationWords.
        /// </summary>
        public ModelAttributes ModelAttributes
        {
            get
            {
                if ((this.m_ModelAttributes == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelAttributes = this.Root().Factory.CreateModelAttributes(this, IsReadOnly);
                    this.m_ModelAttributes.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelAttributes;
            }
        }

        public ModelReplications ModelReplications
        {
            get
            {
                if ((this.m_ModelReplications == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelReplications = this.Root().Factory.CreateModelReplications(this, IsReadOnly);
                    this.m_ModelReplications.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelReplications;
            }
        }

        /// <summary>
        /// Same lazy pattern. UpdateWithChildCollections saves this collection after rules and
        /// before application views.
        /// </summary>
        public ModelDimensions ModelDimensions
        {
            get
            {
                if ((this.m_ModelDimensions == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelDimensions = this.Root().Factory.CreateModelDimensions(this, IsReadOnly);
                    this.m_ModelDimensions.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelDimensions;
            }
        }

        public ModelSQLLists ModelSQLLists
        {
            get
            {
                if ((this.m_ModelSQLLists == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelSQLLists = this.Root().Factory.CreateModelSQLLists(this, IsReadOnly);
                    this.m_ModelSQLLists.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelSQLLists;
            }
        }

        public ModelRuleGroups ModelRuleGroups
        {
            get
            {
                if ((this.m_ModelRuleGroups == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelRuleGroups = this.Root().Factory.CreateModelRuleGroups(this, IsReadOnly);
                    this.m_ModelRuleGroups.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelRuleGroups;
            }
        }

        /// <summary>
        /// Same lazy pattern. The cubes are saved third in UpdateWithChildCollections, right after
        /// the role collections.
        /// </summary>
        public ModelCubes ModelCubes
        {
            get
            {
                if ((this.m_ModelCubes == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelCubes = this.Root().Factory.CreateModelCubes(this, IsReadOnly);
                    this.m_ModelCubes.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelCubes;
            }
        }

        public ModelStoredProcedures ModelStoredProcedures
        {
            get
            {
                if ((this.m_ModelStoredProcedures == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelStoredProcedures = this.Root().Factory.CreateModelStoredProcedures(this, IsReadOnly);
                    this.m_ModelStoredProcedures.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelStoredProcedures;
            }
        }

        public ModelApplicationViews ModelApplicationViews
        {
            get
            {
                if ((this.m_ModelApplicationViews == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelApplicationViews = this.Root().Factory.CreateModelApplicationViews(this, IsReadOnly);
                    this.m_ModelApplicationViews.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelApplicationViews;
            }
        }

        public ModelRules ModelRules
        {
            get
            {
                if ((this.m_ModelRules == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelRules = this.Root().Factory.CreateModelRules(this, IsReadOnly);
                    this.m_ModelRules.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelRules;
            }
        }

        public ModelDocumentationExcels ModelDocumentationExcels
        {
            get
            {
                if ((this.m_ModelDocumentationExcels == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelDocumentationExcels = this.Root().Factory.CreateModelDocumentationExcels(this, IsReadOnly);
                    this.m_ModelDocumentationExcels.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelDocumentationExcels;
            }
        }

        public ModelParameterFiles ModelParameterFiles
        {
            get
            {
                if ((this.m_ModelParameterFiles == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelParameterFiles = this.Root().Factory.CreateModelParameterFiles(this, IsReadOnly);
                    this.m_ModelParameterFiles.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelParameterFiles;
            }
        }

        /// <summary>
        /// Same lazy pattern. Tables are saved next to last, just before views and Excel
        /// documentation.
        /// </summary>
        public ModelTables ModelTables
        {
            get
            {
                if ((this.m_ModelTables == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelTables = this.Root().Factory.CreateModelTables(this, IsReadOnly);
                    this.m_ModelTables.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelTables;
            }
        }

        public ModelAttributeTables ModelAttributeTables
        {
            get
            {
                if ((this.m_ModelAttributeTables == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelAttributeTables = this.Root().Factory.CreateModelAttributeTables(this, IsReadOnly);
                    this.m_ModelAttributeTables.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelAttributeTables;
            }
        }

        public ModelReplicationVariableSets ModelReplicationVariableSets
        {
            get
            {
                if ((this.m_ModelReplicationVariableSets == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelReplicationVariableSets = this.Root().Factory.CreateModelReplicationVariableSets(this, IsReadOnly);
                    this.m_ModelReplicationVariableSets.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelReplicationVariableSets;
            }
        }

        public ModelScripts ModelScripts
        {
            get
            {
                if ((this.m_ModelScripts == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelScripts = this.Root().Factory.CreateModelScripts(this, IsReadOnly);
                    this.m_ModelScripts.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelScripts;
            }
        }

        public ModelDocumentationWords ModelDocumentationWords
        {
            get
            {
                if ((this.m_ModelDocumentationWords == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelDocumentationWords = this.Root().Factory.CreateModelDocumentationWords(this, IsReadOnly);
                    this.m_ModelDocumentationWords.Init(DataObjectBase.WC_PREFIX + "IDModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelDocumentationWords;
            }
        }

        /// <summary>
        /// From here on, the four collections filter on IDProjectOrModel instead of IDModel; that
        /// column holds this model's ID for model-level rows.
        /// </summary>
        public ModelPreferredRoles ModelPreferredRoles
        {
            get
            {
                if ((this.m_ModelPreferredRoles == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelPreferredRoles = this.Root().Factory.CreateModelPreferredRoles(this, IsReadOnly);
                    this.m_ModelPreferredRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelPreferredRoles;
            }
        }

        /// <summary>
        /// Unfiltered by user, unlike GetUserPermissions, which adds an IDAuthorizationObject test
        /// to the same IDProjectOrModel filter.
        /// </summary>
        public ModelUserPermissions ModelUserPermissions
        {
            get
            {
                if ((this.m_ModelUserPermissions == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelUserPermissions = this.Root().Factory.CreateModelUserPermissions(this, IsReadOnly);
                    this.m_ModelUserPermissions.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelUserPermissions;
            }
        }

        /// <summary>
        /// The stored role collection for this model, distinct from the per-user collection
        /// GetEffectiveRoles builds. Its changes are saved first in UpdateWithChildCollections.
        /// </summary>
        public AlnoLix.Tree.ModelRoles ModelRoles
        {
            get
            {
                if ((this.m_ModelRoles == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelRoles = this.Root().Factory.CreateModelRoles(this, IsReadOnly);
                    this.m_ModelRoles.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelRoles;
            }
        }

        /// <summary>
        /// Last of the IDProjectOrModel-filtered collections.
        /// </summary>
        public ModelUserSettings ModelUserSettings
        {
            get
            {
                if ((this.m_ModelUserSettings == null) && (this.Identification() != Guid.Empty))
                {
                    this.m_ModelUserSettings = this.Root().Factory.CreateModelUserSettings(this, IsReadOnly);
                    this.m_ModelUserSettings.Init(DataObjectBase.WC_PREFIX + "IDProjectOrModel='" + this.Identification().ToString().ToUpper() + "'", !this.IsNew);
                }

                return this.m_ModelUserSettings;
            }
        }





        /// <summary>
        /// Calls OnAccess and then returns the stored name, so it gives the same value as the Name
        /// getter.
        /// </summary>
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }

        public override string ObjectType()
        {
            return "Model";
        }
        /// <summary>
        /// Static counterpart of ObjectType(), usable without an instance. Both return "Model".
        /// </summary>
        public static string ObjectName()
        {
            return "Model";
        }

        #endregion

        #region --- standard methods to access and maintain the data ---


        /// <summary>
        /// Pushes pending property changes only when Properties has been read at least once.
        /// </summary>
        protected override void UpdateProperties()
        {
            if (m_Properties != null)
                m_Properties.Update();
        }

        /// <summary>
        /// Forces a reload of each child collection already loaded, in declaration order;
        /// collections never read stay null.
        /// </summary>
        protected override void RefreshCollections()
        {

            // A model without an ID has no collections to refresh, because the child properties
            // never create them while the ID is Guid.Empty.
            if (this.ID == Guid.Empty) return;

            if (m_ModelViews != null)
                m_ModelViews.ForceRefresh();

            if (m_ModelAttributes != null)
                m_ModelAttributes.ForceRefresh();

            if (m_ModelReplications != null)
                m_ModelReplications.ForceRefresh();

            if (m_ModelDimensions != null)
                m_ModelDimensions.ForceRefresh();

            if (m_ModelSQLLists != null)
                m_ModelSQLLists.ForceRefresh();

            if (m_ModelRuleGroups != null)
                m_ModelRuleGroups.ForceRefresh();

            if (m_ModelCubes != null)
                m_ModelCubes.ForceRefresh();

            if (m_ModelStoredProcedures != null)
                m_ModelStoredProcedures.ForceRefresh();

            if (m_ModelApplicationViews != null)
                m_ModelApplicationViews.ForceRefresh();

            if (m_ModelRules != null)
                m_ModelRules.ForceRefresh();

            if (m_ModelDocumentationExcels != null)
                m_ModelDocumentationExcels.ForceRefresh();

            if (m_ModelParameterFiles != null)
                m_ModelParameterFiles.ForceRefresh();

            if (m_ModelTables != null)
                m_ModelTables.ForceRefresh();

            if (m_ModelAttributeTables != null)
                m_ModelAttributeTables.ForceRefresh();

            if (m_ModelReplicationVariableSets != null)
                m_ModelReplicationVariableSets.ForceRefresh();

            if (m_ModelScripts != null)
                m_ModelScripts.ForceRefresh();

            if (m_ModelDocumentationWords != null)
                m_ModelDocumentationWords.ForceRefresh();

            if (m_ModelPreferredRoles != null)
                m_ModelPreferredRoles.ForceRefresh();

            if (m_ModelUserPermissions != null)
                m_ModelUserPermissions.ForceRefresh();

            if (m_ModelRoles != null)
                m_ModelRoles.ForceRefresh();

            if (m_ModelUserSettings != null)
                m_ModelUserSettings.ForceRefresh();
        }


        /// <summary>
        /// Returns false, so names are kept exactly as set.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }


        /// <summary>
        /// Resets this object's scalar members and drops every cached child collection, after the
        /// base class has cleared its own state.
        /// </summary>
        protected internal override void Clear()
        {
            // 
            // chaining of clear 
            // go one class above
            // 
            base.Clear();

            //
            //  all private variables
            //

            m_IDProject = System.Guid.Empty;
            // m_ID, _id and m_Properties are left untouched here. Only the members RefreshMember
            // fills, besides the key, and the child collections are reset.
            m_Name = "";
            m_Description = null;
            m_IDDefaultTarget = System.Guid.Empty;


            // Setting the fields to null makes the next property read build fresh collections with
            // a new filter, instead of reusing stale ones.
            m_ModelViews = null;
            m_ModelAttributes = null;
            m_ModelReplications = null;
            m_ModelDimensions = null;
            m_ModelSQLLists = null;
            m_ModelRuleGroups = null;
            m_ModelCubes = null;
            m_ModelStoredProcedures = null;
            m_ModelApplicationViews = null;
            m_ModelRules = null;
            m_ModelDocumentationExcels = null;
            m_ModelParameterFiles = null;
            m_ModelTables = null;
            m_ModelAttributeTables = null;
            m_ModelReplicationVariableSets = null;
            m_ModelScripts = null;
            m_ModelDocumentationWords = null;
            m_ModelPreferredRoles = null;
            m_ModelUserPermissions = null;
            m_ModelRoles = null;
            m_ModelUserSettings = null;

        }

        /// <summary>
        /// Returns false; LoadLazy below does nothing beyond its validity check.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }

        #region --- refresh / update members ---


        /// <summary>
        /// Copies one database row into the fields. Column access uses the MEMBER_ names, so the
        /// row must contain all five columns.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
        {
            // ID columns are read via ToString and DWConvertion.ToGuid, so any cell type whose
            // text form is a GUID works.
            this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            this.m_IDProject = DWConvertion.ToGuid(dr[MEMBER_IDPROJECT].ToString());
            // Name is cast straight to string, with no DBNull check, so a NULL name in the row
            // throws InvalidCastException.
            this.m_Name = (string)dr[MEMBER_NAME];
            // A DBNull description maps to null, matching the null default that Clear restores.
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
                this.m_Description = (string)dr[MEMBER_DESCRIPTION];
            else
                this.m_Description = null;
            // A DBNull default target maps to Guid.Empty, the mirror of UpdateMember writing
            // Guid.Empty back as DBNull.
            if (!(dr[MEMBER_IDDEFAULTTARGET] is DBNull))
                this.m_IDDefaultTarget = DWConvertion.ToGuid(dr[MEMBER_IDDEFAULTTARGET].ToString());
            else
                this.m_IDDefaultTarget = Guid.Empty;
        }

        /// <summary>
        /// Fills the row value array for a DataTable, placing each member at the index of its
        /// column. DataColumnCollection.IndexOf returns -1 for a missing column, which makes the
        /// array assignment throw.
        /// </summary>
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // The Guid values are stored as Guid objects, not converted to strings.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_IDPROJECT)] = this.m_IDProject;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = this.m_Name;
            // A null description is written into the array as null.
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = this.m_Description;
            // Guid.Empty is written as DBNull.Value, so no default target is stored as a database
            // NULL rather than an all-zero GUID.
            if (this.m_IDDefaultTarget == System.Guid.Empty)
                arr[dt.Columns.IndexOf(MEMBER_IDDEFAULTTARGET)] = System.DBNull.Value;
            else
                arr[dt.Columns.IndexOf(MEMBER_IDDEFAULTTARGET)] = this.m_IDDefaultTarget;
        }


        /// <summary>
        /// This type has nothing to do after its members are written.
        /// </summary>
        protected override void UpdateMemberFinished()
        {
        }

        /// <summary>
        /// Returns early when the object is invalid; a valid object also does nothing here.
        /// </summary>
        protected override void LoadLazy(DataRow dr, bool refresh)
        {

            if (!IsValid)
                return;

        }

        /// <summary>
        /// With recursive true, asks each loaded child collection to unload its own lazy data
        /// recursively; with false, nothing happens, because Model keeps no lazy scalar members.
        /// </summary>
        protected override void FreeUnchangedLazyProperties(bool recursive)
        {
            if (recursive)
            {
                if (m_ModelViews != null)
                    m_ModelViews.UnloadLazyProperties(true);
                if (m_ModelAttributes != null)
                    m_ModelAttributes.UnloadLazyProperties(true);
                if (m_ModelReplications != null)
                    m_ModelReplications.UnloadLazyProperties(true);
                if (m_ModelDimensions != null)
                    m_ModelDimensions.UnloadLazyProperties(true);
                if (m_ModelSQLLists != null)
                    m_ModelSQLLists.UnloadLazyProperties(true);
                if (m_ModelRuleGroups != null)
                    m_ModelRuleGroups.UnloadLazyProperties(true);
                if (m_ModelCubes != null)
                    m_ModelCubes.UnloadLazyProperties(true);
                if (m_ModelStoredProcedures != null)
                    m_ModelStoredProcedures.UnloadLazyProperties(true);
                if (m_ModelApplicationViews != null)
                    m_ModelApplicationViews.UnloadLazyProperties(true);
                if (m_ModelRules != null)
                    m_ModelRules.UnloadLazyProperties(true);
                if (m_ModelDocumentationExcels != null)
                    m_ModelDocumentationExcels.UnloadLazyProperties(true);
                if (m_ModelParameterFiles != null)
                    m_ModelParameterFiles.UnloadLazyProperties(true);
                if (m_ModelTables != null)
                    m_ModelTables.UnloadLazyProperties(true);
                if (m_ModelAttributeTables != null)
                    m_ModelAttributeTables.UnloadLazyProperties(true);
                if (m_ModelReplicationVariableSets != null)
                    m_ModelReplicationVariableSets.UnloadLazyProperties(true);
                if (m_ModelScripts != null)
                    m_ModelScripts.UnloadLazyProperties(true);
                if (m_ModelDocumentationWords != null)
                    m_ModelDocumentationWords.UnloadLazyProperties(true);
                if (m_ModelPreferredRoles != null)
                    m_ModelPreferredRoles.UnloadLazyProperties(true);
                if (m_ModelUserPermissions != null)
                    m_ModelUserPermissions.UnloadLazyProperties(true);
                if (m_ModelRoles != null)
                    m_ModelRoles.UnloadLazyProperties(true);
                if (m_ModelUserSettings != null)
                    m_ModelUserSettings.UnloadLazyProperties(true);
            }
        }

        /// <summary>
        /// Saves this node and then its loaded child collections. The first failure returns false
        /// and stops the rest, and an invalid object returns true without saving anything.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            //
            // if object is not valid     => don't update also do not descend tree
            // if object data not changed => descend tree, may be a child is changed or new
            //

            if (IsValid)
            {

                // 
                // update this node
                //
                if ((IsCheckedout) || (IsNew))
                {
                    // Only a new or checked-out node is written. Otherwise the node itself is
                    // skipped, but its children below are still saved.
                    if (Update(throwException) == false)
                        return false;
                }


                //
                // if existing and childs already loaded save childs too
                //


                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelRoles != null))
                {
                    // The child collections are saved in a fixed order, roles and preferred roles
                    // first and Excel documentation last, not in field order. Changing the order
                    // changes which collections are already saved when a later one fails.
                    if (this.m_ModelRoles.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelPreferredRoles != null))
                {
                    if (this.m_ModelPreferredRoles.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelCubes != null))
                {
                    if (this.m_ModelCubes.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelSQLLists != null))
                {
                    if (this.m_ModelSQLLists.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelDocumentationWords != null))
                {
                    if (this.m_ModelDocumentationWords.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelStoredProcedures != null))
                {
                    if (this.m_ModelStoredProcedures.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelReplicationVariableSets != null))
                {
                    if (this.m_ModelReplicationVariableSets.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelRules != null))
                {
                    if (this.m_ModelRules.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelDimensions != null))
                {
                    if (this.m_ModelDimensions.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelApplicationViews != null))
                {
                    if (this.m_ModelApplicationViews.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelRuleGroups != null))
                {
                    if (this.m_ModelRuleGroups.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelAttributes != null))
                {
                    if (this.m_ModelAttributes.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelAttributeTables != null))
                {
                    if (this.m_ModelAttributeTables.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelUserSettings != null))
                {
                    if (this.m_ModelUserSettings.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelReplications != null))
                {
                    if (this.m_ModelReplications.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelUserPermissions != null))
                {
                    if (this.m_ModelUserPermissions.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelParameterFiles != null))
                {
                    if (this.m_ModelParameterFiles.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelScripts != null))
                {
                    if (this.m_ModelScripts.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelTables != null))
                {
                    if (this.m_ModelTables.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelViews != null))
                {
                    if (this.m_ModelViews.UpdateChilds(recursive, throwException) == false)
                        return false;

                }



                // update all child collections for this node with SS member
                if ((recursive) && (this.m_ModelDocumentationExcels != null))
                {
                    if (this.m_ModelDocumentationExcels.UpdateChilds(recursive, throwException) == false)
                        return false;

                }


            }

            // Also reached for an invalid object, whose children are then never visited.
            return true;
        }


        #endregion

        #endregion

    }

}
