/*
 * Maps one model set step between a DataRow and private fields: ID, Ordinal, IDModelSet,
 * IDProjectCommand, four MDX text columns and MDXElementSource. RefreshMember copies a row into
 * the fields. UpdateMember writes them back into a value array indexed by the table's column
 * positions, turning an empty project command Guid and a null IntValue into DBNull. Getters call
 * OnAccess before they return a field. Setters call OnAccess only when the root's
 * AllowSetterToRefreshMember is on, then change the field and call SetChanged only if
 * CanChange(true) allows it. ModelSet and ProjectCommand turn their stored Guids into objects
 * through the root's cache, or else through a collection loaded with an ID filter.
 */
namespace AlnoLix.Tree
{
	using System;
	using System.Data;
	using AlnoLix.Tools;

	/// <summary>
	/// Class that represent ModelSetStep object

	/// </summary>

	public class ModelSetStep : DataObjectBase
	{
        /// <summary>
        /// These column names are shared by DataMembers, RefreshMember and UpdateMember, so
        /// renaming one changes which column all three read and write.
        /// </summary>
        internal const string CLASSNAME = "ModelSetStep";
        internal const string OBJECT_TYPE = "ModelSetStep";
        internal const bool OBJECTGROUP_SSO = false;
        internal const string MEMBER_ID = "ID";
        internal const string MEMBER_ORDINAL = "Ordinal";
        internal const string MEMBER_IDMODELSET = "IDModelSet";
        internal const string MEMBER_IDPROJECTCOMMAND = "IDProjectCommand";
        internal const string MEMBER_MDXCUBE = "MDXCube";
        internal const string MEMBER_MDXDIMENSION = "MDXDimension";
        internal const string MEMBER_MDXHIERARCHY = "MDXHierarchy";
        internal const string MEMBER_MDXPROPERTY = "MDXProperty";
        internal const string MEMBER_MDXELEMENTSOURCE = "MDXElementSource";

		//Data accessors
        public static string Property_ID { get { return ModelSetStep.MEMBER_ID; } }
        public static string Property_Ordinal { get { return ModelSetStep.MEMBER_ORDINAL; } }
        public static string Property_IDModelSet { get { return ModelSetStep.MEMBER_IDMODELSET; } }
        public static string Property_IDProjectCommand { get { return ModelSetStep.MEMBER_IDPROJECTCOMMAND; } }
        public static string Property_MDXCube { get { return ModelSetStep.MEMBER_MDXCUBE; } }
        public static string Property_MDXDimension { get { return ModelSetStep.MEMBER_MDXDIMENSION; } }
        public static string Property_MDXHierarchy { get { return ModelSetStep.MEMBER_MDXHIERARCHY; } }
        public static string Property_MDXProperty { get { return ModelSetStep.MEMBER_MDXPROPERTY; } }
        public static string Property_MDXElementSource { get { return ModelSetStep.MEMBER_MDXELEMENTSOURCE; } }

        /// <summary>
        /// Lists the same nine columns that RefreshMember reads and UpdateMember writes.
        /// </summary>
        internal override System.Collections.Specialized.StringCollection DataMembers()
		{
			return new System.Collections.Specialized.StringCollection() {
				MEMBER_ID,
				MEMBER_ORDINAL,
				MEMBER_IDMODELSET,
				MEMBER_IDPROJECTCOMMAND,
				MEMBER_MDXCUBE,
				MEMBER_MDXDIMENSION,
				MEMBER_MDXHIERARCHY,
				MEMBER_MDXPROPERTY,
				MEMBER_MDXELEMENTSOURCE};
		}

		private System.Guid m_ID = System.Guid.Empty;

		private int m_Ordinal;
		private System.Guid m_IDModelSet = System.Guid.Empty;
		private System.Guid m_IDProjectCommand = System.Guid.Empty;
		private string m_MDXCube;
		private string m_MDXDimension;
		private string m_MDXHierarchy;
		private string m_MDXProperty;
		/// <summary>
		/// IntValue keeps its own null state, which Clear sets through SetNull and UpdateMember
		/// checks through the Null flag.
		/// </summary>
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue, false);

		protected internal ModelSetStep(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly)
		{
		}
		/// <summary>
		/// m_ID is set only by RefreshMember or the internal Identification overload, because the
		/// public ID property has no setter.
		/// </summary>
		public override System.Guid Identification()
		{
			return this.m_ID;
		}

		internal override void Identification(System.Guid ID)
		{
			this.m_ID = ID;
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
			return String.Empty;
		}

		public override string ObjectType()
		{
			return OBJECT_TYPE;
		}

		public static string ObjectName()
		{
			return OBJECT_TYPE;
		}

		protected override void RefreshCollections()
		{
			//This object have no collections
		}

		protected override bool MakeNameUnique()
		{
			return false;
		}

		/// <summary>
		/// base.Clear runs first, then the fields are reset. m_ID is left alone, so a cleared step
		/// keeps its identity.
		/// </summary>
		protected internal override void Clear()
		{
			base.Clear();
			this.m_Ordinal = 0;
			this.m_IDModelSet = System.Guid.Empty;
			this.m_IDProjectCommand = System.Guid.Empty;
			this.m_MDXCube = null;
			this.m_MDXDimension = null;
			this.m_MDXHierarchy = null;
			this.m_MDXProperty = null;
			this.m_MDXElementSource.SetNull();
		}

		internal override bool SupportLazyLoading()
		{
			return false;
		}

		internal override void RefreshMember(DataRow dr)
		{
			// ID, Ordinal and IDModelSet are read without a DBNull test. Each later column maps
			// DBNull to Guid.Empty, null or the IntValue null state.
			this.m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			this.m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
			this.m_IDModelSet = DWConvertion.ToGuid(dr[MEMBER_IDMODELSET].ToString());
			if ((!(dr[MEMBER_IDPROJECTCOMMAND] is System.DBNull))) {
				this.m_IDProjectCommand = DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCOMMAND].ToString());
			} else {
				this.m_IDProjectCommand = System.Guid.Empty;
			}
			if ((!(dr[MEMBER_MDXCUBE] is System.DBNull))) {
				this.m_MDXCube = (string)dr[MEMBER_MDXCUBE];
			} else {
				this.m_MDXCube = null;
			}
			if ((!(dr[MEMBER_MDXDIMENSION] is System.DBNull))) {
				this.m_MDXDimension = (string)dr[MEMBER_MDXDIMENSION];
			} else {
				this.m_MDXDimension = null;
			}
			if ((!(dr[MEMBER_MDXHIERARCHY] is System.DBNull))) {
				this.m_MDXHierarchy = (string)dr[MEMBER_MDXHIERARCHY];
			} else {
				this.m_MDXHierarchy = null;
			}
			if ((!(dr[MEMBER_MDXPROPERTY] is System.DBNull))) {
				this.m_MDXProperty = (string)dr[MEMBER_MDXPROPERTY];
			} else {
				this.m_MDXProperty = null;
			}
			if ((!(dr[MEMBER_MDXELEMENTSOURCE] is System.DBNull))) {
				this.m_MDXElementSource.Value = System.Convert.ToInt32(dr[MEMBER_MDXELEMENTSOURCE]);
			} else {
				this.m_MDXElementSource.SetNull();
			}
		}

		/// <summary>
		/// Each value goes into the slot that dt reports for its column name, so arr must follow
		/// the layout of dt.Columns.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr)
		{
			arr[dt.Columns.IndexOf(MEMBER_ID)] = this.m_ID;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = this.m_Ordinal;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELSET)] = this.m_IDModelSet;
			// Guid.Empty means no project command and is stored as DBNull. IDModelSet is written
			// as it is, even when it is empty.
			if (this.m_IDProjectCommand == System.Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCOMMAND)] = this.m_IDProjectCommand;
			}
			arr[dt.Columns.IndexOf(MEMBER_MDXCUBE)] = this.m_MDXCube;
			arr[dt.Columns.IndexOf(MEMBER_MDXDIMENSION)] = this.m_MDXDimension;
			arr[dt.Columns.IndexOf(MEMBER_MDXHIERARCHY)] = this.m_MDXHierarchy;
			arr[dt.Columns.IndexOf(MEMBER_MDXPROPERTY)] = this.m_MDXProperty;

			if (this.m_MDXElementSource.Null) {
				arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_MDXELEMENTSOURCE)] = this.m_MDXElementSource.Value;
			}
		}

		protected override void UpdateMemberFinished()
		{
		}

		protected override void LoadLazy(DataRow dr, bool refresh)
		{
			if (this.IsValid) {
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive)
		{
		}

		/// <summary>
		/// Saves only a valid step that is checked out or new. Returns false only when Update
		/// fails, and true when nothing needed saving.
		/// </summary>
		internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
		{
			if (this.IsValid) {
				if (this.IsCheckedout | this.IsNew) {
					if (!this.Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}

		public System.Guid ID {
			get { return this.m_ID; }
		}

		/// <summary>
		/// Hides the base Parent and casts the stored parent to ModelSetSteps, after OnAccess has
		/// run.
		/// </summary>
		new public ModelSetSteps Parent {
			get {
				this.OnAccess();
				return (ModelSetSteps)this.m_Parent;
			}
		}
		/// <summary>
		/// Return all ModelSetStep histories belong to current instance ModelSetStep.
		/// </summary>
		/// <value>Type of collection is ModelSetStepHistories</value>
		public ModelSetStepHistories History {
			// Every read asks the factory for a new histories collection for this step; nothing is
			// kept between reads.
			get { return Root().Factory.CreateModelSetStepHistories(Root(), this); }
		}

		/// <summary>
		/// Int32
		/// </summary>
		public int Ordinal {
			get {
				this.OnAccess();
				return this.m_Ordinal;
			}
			set {
				// When CanChange(true) refuses, the new value is dropped with no exception and
				// SetChanged is not called.
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					this.m_Ordinal = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// Guid
		/// </summary>
		public System.Guid IDModelSet {
			get {
				this.OnAccess();
				return this.m_IDModelSet;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					this.m_IDModelSet = value;
					this.SetChanged();
				}
			}
		}

		public ModelSet ModelSet {
			get {
				this.OnAccess();
				// An empty IDModelSet returns null without touching the cache. Otherwise the cache
				// is tried first. If it holds no ModelSet under this Guid, a ModelSets collection
				// is loaded with the filter WC_PREFIX followed by ID='<Guid in upper case>', and
				// then indexed by the same Guid.
				if (this.m_IDModelSet != System.Guid.Empty) {
					ITreeBase tmp = this.Root().Cache.GetObject(this.m_IDModelSet);
					if (tmp is ModelSet) {
						return (ModelSet)(tmp);
					} else {
						ModelSets ls = this.Root().Factory.CreateModelSets(null, this.IsReadOnly);
						ls.Init((WC_PREFIX + ("ID='" + (this.m_IDModelSet.ToString().ToUpper() + "'"))));
						return ls[this.m_IDModelSet];
					}
				} else {
					return null;
				}
			}
		}

		public System.Guid ProjectCommandID {
			// The getter skips OnAccess, and the internal setter skips CanChange and SetChanged,
			// so setting it here does not mark the step changed.
			get { return m_IDProjectCommand; }
			internal set { m_IDProjectCommand = value;  }
		}
		public ProjectCommand ProjectCommand {

			get {
				this.OnAccess();
				if (m_IDProjectCommand != System.Guid.Empty) {
					ITreeBase tmp = this.Root().Cache.GetObject(m_IDProjectCommand);
					if (tmp is ProjectCommand) {
						return (ProjectCommand)(tmp);
					}
					else {
						ProjectCommands ls = this.Root().Factory.CreateProjectCommands(null, IsReadOnly);
						ls.Init(WC_PREFIX + "ID='" + m_IDProjectCommand.ToString().ToUpper() + "'");
						return ls[m_IDProjectCommand];
					}
				} else {
					return null;
				}
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					if (value != null) {
							// A command that belongs to another Root is not linked. The reference
							// is set to Guid.Empty, as for null, and SetChanged still runs.
							if (this.Root() == value.Root()) {
							this.m_IDProjectCommand = value.Identification();
						}
						else {
							this.m_IDProjectCommand = System.Guid.Empty;
						}
					}
					else {
						this.m_IDProjectCommand = System.Guid.Empty;
					}
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// String
		/// </summary>
		public string MDXCube {
			get {
				this.OnAccess();
				return this.m_MDXCube;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					this.m_MDXCube = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// String
		/// </summary>
		public string MDXDimension {
			get {
				this.OnAccess();
				return this.m_MDXDimension;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					this.m_MDXDimension = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// String
		/// </summary>
		public string MDXHierarchy {
			get {
				this.OnAccess();
				return this.m_MDXHierarchy;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					this.m_MDXHierarchy = value;
					this.SetChanged();
				}
			}
		}
		/// <summary>
		/// String
		/// </summary>
		public string MDXProperty {
			get {
				this.OnAccess();
				return this.m_MDXProperty;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					this.m_MDXProperty = value;
					this.SetChanged();
				}
			}
		}
		public IntValue MDXElementSource {
			get {
				this.OnAccess();
				return this.m_MDXElementSource;
			}
			set {
				if (this.Root().AllowSetterToRefreshMember) {
					this.OnAccess();
				}
				if (this.CanChange(true)) {
					// The whole IntValue instance is replaced, and UpdateMember later reads its
					// Null flag and Value.
					this.m_MDXElementSource = value;
					this.SetChanged();
				}
			}
		}
	}
}
