/*
 * Maps one stored step of a model cube onto an object in the tree. A step is a row holding an ID,
 * an ordinal, the owning model cube's Guid, an optional project command Guid and three MDX text
 * columns. RefreshMember copies a DataRow into the m_ fields and turns DBNull into Guid.Empty or
 * null. UpdateMember writes the fields back into a value array laid out by the table's columns,
 * and writes an empty project command Guid as DBNull. Public setters store a value only when
 * CanChange allows it and then call SetChanged. The reference properties look up their Guid in the
 * root cache first, then load a filtered collection, and setting IDModelCube can move the step
 * into the new cube's step collection.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Security;
using AlnoLix.ServerAPI.Authentication;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Summary description for ModelCubeStep.
    /// </summary>
    public class ModelCubeStep : DataObjectBase
    {
        /// <summary>
        /// Type name constants; OBJECT_TYPE is the string both ObjectType and the static ObjectName
        /// return.
        /// </summary>
        internal const string CLASSNAME = "ModelCubeStep";
        internal const string OBJECT_TYPE = "ModelCubeStep";
        /// <summary>
        /// Kept false here, and IsSsoMember likewise returns the literal false.
        /// </summary>
        internal const bool OBJECTGROUP_SSO = false;

        /// <summary>
        /// Column names of the step's table; DataMembers lists all seven, and RefreshMember and
        /// UpdateMember read and write columns by exactly these names.
        /// </summary>
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_ORDINAL = "Ordinal";
        internal const string MEMBER_IDMODELCUBE = "IDModelCube";
        internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
        internal const string MEMBER_MDXELEMENTCOLUMNSOURCE = "MDXElementColumnSource";
        internal const string MEMBER_MDXELEMENTROWSOURCE = "MDXElementRowSource";
        internal const string MEMBER_MDXSLICERMAP = "MDXSlicerMap";
        /// <summary>
        /// ObjectId built by Oid from m_ID on first use; nothing in this class resets it once
        /// built.
        /// </summary>
        private ZalneZa.Common.ObjectId _id;
        /// <summary>
        /// Set from the row in RefreshMember or through Identification(Guid); Clear does not reset
        /// it.
        /// </summary>
        private Guid m_ID;
        private int m_Ordinal;
        /// <summary>
        /// Guid.Empty in m_IDModelCube or m_IDProjectCommand means no reference, and ModelCube and
        /// ProjectCommand then return null.
        /// </summary>
        private Guid m_IDModelCube;
        private Guid m_IDProjectCommand;
        /// <summary>
        /// The three MDX strings hold null whenever their columns held DBNull in the last refreshed
        /// row.
        /// </summary>
        private string m_MDXElementColumnSource;
        private string m_MDXElementRowSource;
        private string m_MDXSlicerMap;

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
        public static string Property_Ordinal
        {
            get
            {
                return MEMBER_ORDINAL;
            }
        }
        public static string Property_IDModelCube
        {
            get
            {
                return MEMBER_IDMODELCUBE;
            }
        }
        public static string Property_IDProjectCommand
        {
            get
            {
                return MEMBER_IDPROJECTCOMMAND;
            }
        }
        public static string Property_MDXElementColumnSource
        {
            get
            {
                return MEMBER_MDXELEMENTCOLUMNSOURCE;
            }
        }
        public static string Property_MDXElementRowSource
        {
            get
            {
                return MEMBER_MDXELEMENTROWSOURCE;
            }
        }
        public static string Property_MDXSlicerMap
        {
            get
            {
                return MEMBER_MDXSLICERMAP;
            }
        }
        #endregion

        #region Lists of database field names per table belonging to this object

        /// <summary>
        /// Builds a new collection on each call, in the same order as the constants, so a caller
        /// may change the result without affecting later calls.
        /// </summary>
        internal override StringCollection DataMembers()
        {
            return new StringCollection()
			{
				MEMBER_ID,
				MEMBER_ORDINAL,
				MEMBER_IDMODELCUBE,
				MEMBER_IDPROJECTCOMMAND,
				MEMBER_MDXELEMENTCOLUMNSOURCE,
				MEMBER_MDXELEMENTROWSOURCE,
				MEMBER_MDXSLICERMAP};
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Only forwards the owning collection and the read-only flag to DataObjectBase; the fields
        /// keep their defaults until Clear or RefreshMember sets them.
        /// </summary>
        protected internal ModelCubeStep(DataCollectionBase<ModelCubeStep> Parent, bool ReadOnly)
            : base(Parent, ReadOnly)
        {
        }

        #endregion

        /// <summary>
        /// Returns m_ID directly, without the OnAccess call the column getters make.
        /// </summary>
        public override Guid Identification()
        {
            return this.m_ID;
        }
        // Use this only on NEW objects.
        internal override void Identification(Guid ID)
        {
            this.m_ID = ID;
        }

        /// <summary>
        /// Names the key column, the same one RefreshMember reads into m_ID and UpdateMember writes
        /// from it.
        /// </summary>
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

        /// <summary>
        /// A step has no name column, so its identifying name is the empty string.
        /// </summary>
        public override string IdentificationName()
        {

            return "";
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
        }

        /// <summary>
        /// Returns false; a step has no name column to make unique.
        /// </summary>
        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // After the base reset, every column field except m_ID goes back to its empty value,
            // and the MDX strings go to null just as RefreshMember stores a DBNull column.
            base.Clear();

            // Database columns
            m_Ordinal = 0;
            m_IDModelCube = Guid.Empty;
            m_IDProjectCommand = Guid.Empty;
            m_MDXElementColumnSource = null;
            m_MDXElementRowSource = null;
            m_MDXSlicerMap = null;
        }

        /// <summary>
        /// Returns false; RefreshMember reads all columns at once, and LoadLazy loads nothing.
        /// </summary>
        internal override bool SupportLazyLoading()
        {
            return false;
        }


        #region Refresh, Update and Load internal methods

        internal override void RefreshMember(DataRow dr)
        {
            // ID, Ordinal and IDModelCube are read without a DBNull check, so the row must carry
            // values for them; a DBNull ordinal makes Convert.ToInt32 throw InvalidCastException.
            // The nullable columns below map DBNull to Guid.Empty or null.
            this.m_ID = DWConvertion.ToGuid((dr[MEMBER_ID].ToString()));

            this.m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);

            this.m_IDModelCube = DWConvertion.ToGuid((dr[MEMBER_IDMODELCUBE].ToString()));

            if (!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull))
            {
                this.m_IDProjectCommand = DWConvertion.ToGuid((dr[MEMBER_IDPROJECTCOMMAND].ToString()));
            }
            else
            {
                this.m_IDProjectCommand = Guid.Empty;
            }

            if (!(dr[MEMBER_MDXELEMENTCOLUMNSOURCE] is System.DBNull))
            {
                // A direct cast, so a non-string value in this column throws InvalidCastException;
                // the same holds for the other two MDX columns.
                this.m_MDXElementColumnSource = (string)dr[MEMBER_MDXELEMENTCOLUMNSOURCE];
            }
            else
            {
                this.m_MDXElementColumnSource = null;
            }

            if (!(dr[MEMBER_MDXELEMENTROWSOURCE] is System.DBNull))
            {
                this.m_MDXElementRowSource = (string)dr[MEMBER_MDXELEMENTROWSOURCE];
            }
            else
            {
                this.m_MDXElementRowSource = null;
            }

            if (!(dr[MEMBER_MDXSLICERMAP] is System.DBNull))
            {
                this.m_MDXSlicerMap = (string)dr[MEMBER_MDXSLICERMAP];
            }
            else
            {
                this.m_MDXSlicerMap = null;
            }

        }

        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Each value goes to its column's position in dt, so dt must contain every column
            // named in DataMembers; IndexOf returns -1 for a missing column and the indexing then
            // throws IndexOutOfRangeException.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
            arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = this.m_Ordinal;
            arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = this.m_IDModelCube;
            // An empty project command Guid is written as DBNull. For example, a step whose
            // ProjectCommand was set to null is saved with no project command, and RefreshMember
            // reads that back as Guid.Empty.
            if (this.m_IDProjectCommand == Guid.Empty)
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
            }
            else
            {
                arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = this.m_IDProjectCommand;;
            }
            // The strings are written as they are, null included, with no DBNull conversion;
            // IDModelCube above is likewise written even when empty.
            arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTCOLUMNSOURCE)] = this.m_MDXElementColumnSource;
            arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTROWSOURCE)] = this.m_MDXElementRowSource;
            arr[dt.Columns.IndexOf(MEMBER_MDXSLICERMAP)] = this.m_MDXSlicerMap;
        }
        protected override void UpdateMemberFinished()
        {

        }

        /// <summary>
        /// Returns early when IsValid is false; a valid step has no lazy columns either, so both
        /// paths leave the object unchanged.
        /// </summary>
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
            // Saves only a valid step that is checked out or new; any other step writes nothing
            // and returns true. A step owns no child collections, so recursive has no effect here.
            if (this.IsValid)
            {
                if (this.IsCheckedout || this.IsNew)
                {
                    // A failed Update is passed back as false to the caller.
                    if (!Update(throwException))
                    {
                        return false;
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
                // Built from m_ID on first read and kept, so later reads return the same ObjectId
                // even if m_ID has since been set through Identification(Guid).
                return _id ?? (_id = new ObjectId(this.m_ID));
            }
        }

        /// <summary>
        /// Gives access to the history of this object. Using the History property returns the history sorted ascending by the revision modified date.
        /// Changing the sort is possible via the ModelCubeStepHistories.Refresh(string, bool). Returns history of this object
        /// </summary>
        public ModelCubeStepHistories History
        {
            get
            {
                // A fresh history collection is created on every read; callers that use it
                // repeatedly should keep the result.
                ModelCubeStepHistories col = Root().Factory.CreateModelCubeStepHistories(Root(), this);
                return col;
            }
        }

        /// <summary>
        /// Returns physically the Ordinal property.
        /// </summary>
        public int Ordinal
        {
            get
            {
                // OnAccess runs before the field is read, as in every column getter of this class.
                OnAccess();
                return this.m_Ordinal;
            }
            set
            {
                // OnAccess runs before a write only when the root allows setters to refresh the
                // member. In either case the value is stored only if CanChange returns true, and a
                // refused assignment is dropped without an error.
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_Ordinal = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the ID of the Model Cube Return Model Cube ID.
        /// </summary>
        public Guid IDModelCube
        {
            get
            {
                OnAccess();
                return this.m_IDModelCube;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    // Stored before the lookup below, because the ModelCube getter resolves the
                    // cube from m_IDModelCube.
                    m_IDModelCube = value;
                    ModelCube parent = this.ModelCube;
                    // The step is re-parented only when the referenced cube exists and its
                    // ModelCubeSteps is not already the Parent; an empty or unresolved Guid leaves
                    // Parent as it was.
                    if (parent != null && !Parent.Equals(parent.ModelCubeSteps))
                    {
                        ApplicationContext.Log.Debug(this.GetType(), 101, "ModelCubeStep {0} is changing Parent to {1}", Identification(), parent.Identification());
                        Parent = parent.ModelCubeSteps;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns logically the Model Cube
        /// </summary>
        public ModelCube ModelCube
        {
            get
            {
                // Guid.Empty gives null. Otherwise a cached object of type ModelCube is returned
                // as is; failing that, a new ModelCubes collection with no parent is filtered on
                // the Guid and indexed by it. This getter does not call OnAccess.
                if (this.m_IDModelCube != Guid.Empty)
                {
                    ITreeBase ret = Root().Cache.GetObject(this.m_IDModelCube);
                    if (ret is ModelCube)
                    {
                        return (ModelCube)ret;
                    }
                    ModelCubes ModelCubes = Root().Factory.CreateModelCubes(null, this.IsReadOnly);
                    // The filter uses the upper-case string form of the Guid. For example, a cube
                    // Guid of 3f2504e0-4f89-11d3-9a0c-0305e82c3301 gives
                    // ID='3F2504E0-4F89-11D3-9A0C-0305E82C3301'.
                    ModelCubes.Init(WC_PREFIX + "ID='" + this.m_IDModelCube.ToString().ToUpper() + "'");
                    return ModelCubes[this.m_IDModelCube];
                }
                return null;
            }
        }

        /// <summary>
        /// Returns physically the ID of the Project Command. This function gives direct access to the Guid.
        /// </summary>
        public Guid ProjectCommandID
        {
            get
            {
                // Reads the field directly, without OnAccess.
                return m_IDProjectCommand;
            }
            // Bypasses CanChange and SetChanged, so this assignment is not marked as a change.
            internal set
            {
                m_IDProjectCommand = value;
            }
        }

        /// <summary>
        /// Returns logically the Project Command.
        /// </summary>
        public ProjectCommand ProjectCommand
        {
            get
            {
                // Unlike ModelCube, this getter calls OnAccess before resolving through the cache
                // and then a filtered ProjectCommands load.
                OnAccess();
                if (m_IDProjectCommand != Guid.Empty)
                {
                    ITreeBase ret = Root().Cache.GetObject(m_IDProjectCommand);
                    if (ret is ProjectCommand)
                    {
                        return (ProjectCommand)ret;
                    }
                    ProjectCommands ProjectCommands = Root().Factory.CreateProjectCommands(null, this.IsReadOnly);
                    ProjectCommands.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
                    return ProjectCommands[m_IDProjectCommand];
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
                    // A null value, or a command that belongs to another root, clears the
                    // reference to Guid.Empty. SetChanged is called in all three cases once
                    // CanChange has allowed the write.
                    if (value != null)
                    {
                        if (this.Root() == value.Root())
                        {
                            m_IDProjectCommand = value.Identification();
                        }
                        else
                        {
                            m_IDProjectCommand = Guid.Empty;
                        }
                    }
                    else
                    {
                        m_IDProjectCommand = Guid.Empty;
                    }
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the MDXElementColumnSource property.
        /// </summary>
        public string MDXElementColumnSource
        {
            get
            {
                OnAccess();
                return this.m_MDXElementColumnSource;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_MDXElementColumnSource = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the MDXElementRowSource property.
        /// </summary>
        public string MDXElementRowSource
        {
            get
            {
                OnAccess();
                return this.m_MDXElementRowSource;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_MDXElementRowSource = value;
                    SetChanged();
                }
            }
        }

        /// <summary>
        /// Returns physically the MDXSlicerMap property.
        /// </summary>
        public string MDXSlicerMap
        {
            get
            {
                OnAccess();
                return this.m_MDXSlicerMap;
            }
            set
            {
                if (this.Root().AllowSetterToRefreshMember)
                {
                    OnAccess();
                }
                if (CanChange())
                {
                    this.m_MDXSlicerMap = value;
                    SetChanged();
                }
            }
        }
        #endregion

    }
}
