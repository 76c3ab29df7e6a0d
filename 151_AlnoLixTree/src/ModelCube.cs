/*
 * Represents one model cube row together with four lazily built child collections: subcubes,
 * steps, dimensions and rules. RefreshMember and UpdateMember map ID, IDModel, Name, Description
 * and five boolean flag columns between a DataRow and private fields, and the setters change those
 * fields through CanChange and SetChanged. Each child collection is created by the root's factory
 * on first read, filtered by this cube's ID, and afterwards refreshed, unloaded or saved together
 * with the cube. The Model property resolves IDModel through the root's cache and falls back to a
 * filtered Models query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Used from class 'ModelCubes'.
	/// 
	/// </summary>
	public class ModelCube : DataObjectBase
	{
		internal const string CLASSNAME = "ModelCube";
		internal const string OBJECT_TYPE = "ModelCube";
		internal const bool OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names used by DataMembers, RefreshMember, UpdateMember and the Property_
		/// accessors; the child collections filter on a different column, IDModelCube.
		/// </summary>
		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDMODEL = "IDModel";
		internal const string MEMBER_NAME = "Name";
		internal const string MEMBER_DESCRIPTION = "Description";
		internal const string MEMBER_USEZEROOUT = "UseZeroOut";
		internal const string MEMBER_USEALEAPROTOCOL = "UseAleaProtocol";
		internal const string MEMBER_USEALEATABLERIGHT = "UseAleaTableRight";
		internal const string MEMBER_ISALEADAC = "IsAleaDAC";
		internal const string MEMBER_FACTFILL = "FactFill";
	
		private Guid	m_ID;
		private Guid	m_IDModel;
		private string	m_Description;
		private bool	m_UseZeroOut;
		private bool	m_UseAleaProtocol;
		private bool	m_UseAleaTableRight;
		private bool	m_IsAleaDAC;
		private bool	m_FactFill;
	
		#region Property-Name
		public static string Property_ID
		{
			 get { return MEMBER_ID; }
		}

		public static string Property_IDModel
		{
			 get { return MEMBER_IDMODEL; }
		}

		public static string Property_Name
		{
			 get { return MEMBER_NAME; }
		}

		public static string Property_Description
		{
			 get { return MEMBER_DESCRIPTION; }
		}

		public static string Property_UseZeroOut
		{
			 get { return MEMBER_USEZEROOUT; }
		}

		public static string Property_UseAleaProtocol
		{
			 get { return MEMBER_USEALEAPROTOCOL; }
		}

		public static string Property_UseAleaTableRight
		{
			 get { return MEMBER_USEALEATABLERIGHT; }
		}

		public static string Property_IsAleaDAC
		{
			 get { return MEMBER_ISALEADAC; }
		}

		public static string Property_FactFill
		{
			 get { return MEMBER_FACTFILL; }
		}
		#endregion
	
		#region ObjectBase-Members
		/// <summary>
		/// Names the nine columns this object maps, and must stay in step with RefreshMember and
		/// UpdateMember.
		/// </summary>
		internal override StringCollection DataMembers() {
			return new StringCollection {
				MEMBER_ID,
				MEMBER_IDMODEL,
				MEMBER_NAME,
				MEMBER_DESCRIPTION,
				MEMBER_USEZEROOUT,
				MEMBER_USEALEAPROTOCOL,
				MEMBER_USEALEATABLERIGHT,
				MEMBER_ISALEADAC,
				MEMBER_FACTFILL};
		}
		/// <summary>
		/// Starts empty rather than null, and Clear resets it to the same value, so
		/// IdentificationName returns "" before a row is loaded.
		/// </summary>
		private string m_Name = String.Empty;
		#endregion
	
		
		#region Construction
		internal protected ModelCube(DataCollectionBase Parent, Boolean ReadOnly)
			: base(Parent, ReadOnly) {
		}
		#endregion

		#region ObjectBase implementations
		/// <summary>
		/// Returns the identification of the business object (usually 'ID').
		/// </summary>
		public override Guid Identification() {
			return m_ID;
		}
		
		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		internal override string IdentificationColumn() {
			return MEMBER_ID;
		}
		
		internal override bool IsSsoMember() {
			return OBJECTGROUP_SSO;
		}

		internal override bool MultipleParentType(){
			return true;
		}
		
		/// <summary>
		/// Returns a name to identify the business object (see NameColumn).
		/// </summary>
		public override string IdentificationName() {
			OnAccess();
			return m_Name;
		}
	
		/// <summary>
		/// Returns the object type of the business object.
		/// </summary>
		public override string ObjectType() {
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// Returns the object type of the business object.
		/// </summary>
		public static string  ObjectName() {
			return OBJECT_TYPE;
		}
		
		/// <summary>
		/// An empty ID returns at once, since the children are keyed by it. Only child collections
		/// that have already been created are forced to refresh; ones never read stay null and are
		/// built fresh on their next access.
		/// </summary>
		protected override void RefreshCollections() {
			if (ID == Guid.Empty) {
				return;
			}
			if (m_ModelSubcubes != null) {
				m_ModelSubcubes.ForceRefresh();
			}
			if (m_ModelCubeSteps != null) {
				m_ModelCubeSteps.ForceRefresh();
			}
			if (m_ModelCubeDimensions != null) {
				m_ModelCubeDimensions.ForceRefresh();
			}
			if (m_ModelCubeRules != null) {
				m_ModelCubeRules.ForceRefresh();
			}
		}
		
		protected override Boolean MakeNameUnique() {
			return false;
		}
		
		/// <summary>
		/// Besides resetting the fields, this drops all four child collection references, so the
		/// next getter call builds and initializes each of them again for the current ID. This
		/// method itself does not touch m_ID.
		/// </summary>
		protected internal override void Clear() {
			base.Clear();
			
			m_IDModel = Guid.Empty;
			m_Name = String.Empty;
			m_Description = null;
			m_UseZeroOut = false;
			m_UseAleaProtocol = false;
			m_UseAleaTableRight = false;
			m_IsAleaDAC = false;
			m_FactFill = false;
			m_ModelSubcubes = null;
			m_ModelCubeSteps = null;
			m_ModelCubeDimensions = null;
			m_ModelCubeRules = null;
		}
		
		internal override Boolean SupportLazyLoading() {
			return false;
		}

		/// <summary>
		/// ID and IDModel are parsed from their string form, and the five flags go through
		/// DWConvertion.ToBoolean. Description maps DBNull to null, while Name is cast with no
		/// check and so must hold a string.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModel = DWConvertion.ToGuid(dr[MEMBER_IDMODEL].ToString());
			m_Name = (String)dr[MEMBER_NAME];
			if (!(dr[MEMBER_DESCRIPTION] is System.DBNull)) {
				m_Description = (String)dr[MEMBER_DESCRIPTION];
			}
			else {
				m_Description = null;
			}
			m_UseZeroOut = DWConvertion.ToBoolean(dr[MEMBER_USEZEROOUT]);
			m_UseAleaProtocol = DWConvertion.ToBoolean(dr[MEMBER_USEALEAPROTOCOL]);
			m_UseAleaTableRight = DWConvertion.ToBoolean(dr[MEMBER_USEALEATABLERIGHT]);
			m_IsAleaDAC = DWConvertion.ToBoolean(dr[MEMBER_ISALEADAC]);
			m_FactFill = DWConvertion.ToBoolean(dr[MEMBER_FACTFILL]);
		}
		
		/// <summary>
		/// Each value lands at the index dt gives for its column name, so the array follows the
		/// table's column order rather than the order of these lines.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref object[] arr) {
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODEL)] = m_IDModel;
			arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
			arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
			arr[dt.Columns.IndexOf(MEMBER_USEZEROOUT)] = m_UseZeroOut;
			arr[dt.Columns.IndexOf(MEMBER_USEALEAPROTOCOL)] = m_UseAleaProtocol;
			arr[dt.Columns.IndexOf(MEMBER_USEALEATABLERIGHT)] = m_UseAleaTableRight;
			arr[dt.Columns.IndexOf(MEMBER_ISALEADAC)] = m_IsAleaDAC;
			arr[dt.Columns.IndexOf(MEMBER_FACTFILL)] = m_FactFill;
		}
		
		
		protected override void UpdateMemberFinished() {
		}
		
		protected override void LoadLazy(DataRow dr, Boolean refresh) {
			if (!IsValid) {
				return;
			}
		}
		
		/// <summary>
		/// Only when recursive is true, it unloads the lazy properties of child collections that
		/// already exist; the cube keeps no lazy members of its own, since SupportLazyLoading
		/// returns false.
		/// </summary>
		protected override void FreeUnchangedLazyProperties(Boolean recursive) {
			if (recursive) {
				if (m_ModelSubcubes != null) {
					m_ModelSubcubes.UnloadLazyProperties(recursive);
				}
				if (m_ModelCubeSteps != null) {
					m_ModelCubeSteps.UnloadLazyProperties(recursive);
				}
				if (m_ModelCubeDimensions != null) {
					m_ModelCubeDimensions.UnloadLazyProperties(recursive);
				}
				if (m_ModelCubeRules != null) {
					m_ModelCubeRules.UnloadLazyProperties(recursive);
				}
			}
		}
		
		/// <summary>
		/// Saves the cube row first when it is checked out or new. Then, if recursive, it saves the
		/// created collections in the order steps, dimensions, rules, subcubes. The first false
		/// stops the chain and leaves the later collections unsaved. Collections never read are
		/// null and are skipped, and an invalid cube returns true without saving anything.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) {
			if (IsValid) {
				if ((IsCheckedout) || (IsNew)) {
					if (!Update(throwException)) {
						return false;
					}
				}
				if ((recursive) && (m_ModelCubeSteps != null)) {
					if (!m_ModelCubeSteps.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if ((recursive) && (m_ModelCubeDimensions != null)) {
					if (!m_ModelCubeDimensions.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if ((recursive) && (m_ModelCubeRules != null)) {
					if (!m_ModelCubeRules.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
				if ((recursive) && (m_ModelSubcubes != null)) {
					if (!m_ModelSubcubes.UpdateChilds(recursive, throwException)) {
						return false;
					}
				}
			}
			return true;
		}
		#endregion

		#region Properties
	
		public Guid ID {
			get {
				// no OnAccess() for identity-property!
				return m_ID;
			}
		}
		public new ModelCubes Parent {
			get {
				OnAccess();
				return (ModelCubes)m_Parent;
			}
		}
	
		/// <summary>
		/// Nothing is kept in a field here, so each read calls the factory again with the root and
		/// this cube.
		/// </summary>
		public ModelCubeHistories History {
			get {
				ModelCubeHistories Temp;
				Temp = Root().Factory.CreateModelCubeHistories(Root(), this);
				return Temp;
			}
		}
	
		public Guid IDModel  {
			get {
				OnAccess();
				return m_IDModel;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IDModel = value;
					SetChanged();		
				}
			}
		}
		
		/// <summary>
		/// Returns null for an empty IDModel. Otherwise it returns a Model already held in the root
		/// cache. If the cache holds something else or nothing, it initializes a parentless Models
		/// collection filtered to the uppercase ID and indexes it by that ID.
		/// </summary>
		public Model Model {
			get {
				if (m_IDModel != Guid.Empty) {
					Object Temp = Root().Cache.GetObject(m_IDModel);
					if (Temp is Model) {
						return (Model)Temp;
					}
					else {
						Models Coll = Root().Factory.CreateModels(null, IsReadOnly);
						Coll.Init(WC_PREFIX + "ID='" + m_IDModel.ToString().ToUpper() + "'");
						return Coll[m_IDModel];
					}
				}
				else {
					return null;
				}
			}
		}
		

		public String Name {
			get {
				OnAccess();
				return m_Name;
			}
			// When the root allows it, OnAccess runs before the write. The value is stored and
			// SetChanged is called only if CanChange(true) returns true; otherwise the field keeps
			// its old value. Every setter below works the same way.
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Name = value;
					SetChanged();		
				}
			}
		}
	
		public String Description {
			get {
				OnAccess();
				return m_Description;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Description = value;
					SetChanged();		
				}
			}
		}
	
		public bool UseZeroOut  {
			get {
				OnAccess();
				return m_UseZeroOut;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_UseZeroOut = value;
					SetChanged();		
				}
			}
		}
	
		public bool UseAleaProtocol  {
			get {
				OnAccess();
				return m_UseAleaProtocol;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_UseAleaProtocol = value;
					SetChanged();		
				}
			}
		}
	
		public bool UseAleaTableRight  {
			get {
				OnAccess();
				return m_UseAleaTableRight;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_UseAleaTableRight = value;
					SetChanged();		
				}
			}
		}
	
		public bool IsAleaDAC  {
			get {
				OnAccess();
				return m_IsAleaDAC;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_IsAleaDAC = value;
					SetChanged();		
				}
			}
		}
	
		public bool FactFill  {
			get {
				OnAccess();
				return m_FactFill;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_FactFill = value;
					SetChanged();		
				}
			}
		}

		#endregion

		/// <summary>
		/// Child collection caches: null until first read and set back to null by Clear.
		/// RefreshCollections, FreeUnchangedLazyProperties and UpdateWithChildCollections act only
		/// on the ones that are set.
		/// </summary>
		private ModelSubcubes m_ModelSubcubes = null;
		private ModelCubeSteps m_ModelCubeSteps = null;
		private ModelCubeDimensions m_ModelCubeDimensions = null;
 		private ModelCubeRules m_ModelCubeRules = null;

 		/// <summary>
 		/// Built on first read, but only once the cube has a non-empty ID; before that the getter
 		/// returns null. The collection gets this cube as its parent, the cube's read-only flag and
 		/// a filter on IDModelCube with the ID in uppercase. The second Init argument is false for
 		/// a new cube and true for a stored one.
 		/// </summary>
 		public ModelSubcubes ModelSubcubes {
			get {
				if (m_ModelSubcubes == null) {
					if (Identification() != Guid.Empty){
						m_ModelSubcubes = Root().Factory.CreateModelSubcubes(this, IsReadOnly);
						m_ModelSubcubes.Init(WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ModelSubcubes;
			}
		}
 		/// <summary>
 		/// Follows the same lazy pattern and the same IDModelCube filter as ModelSubcubes; the
 		/// dimensions and rules getters below repeat it as well.
 		/// </summary>
 		public ModelCubeSteps ModelCubeSteps {
			get {
				if (m_ModelCubeSteps == null) {
					if (Identification() != Guid.Empty){
						m_ModelCubeSteps = Root().Factory.CreateModelCubeSteps(this, IsReadOnly);
						m_ModelCubeSteps.Init(WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ModelCubeSteps;
			}
		}
 		public ModelCubeDimensions ModelCubeDimensions {
			get {
				if (m_ModelCubeDimensions == null) {
					if (Identification() != Guid.Empty){
						m_ModelCubeDimensions = Root().Factory.CreateModelCubeDimensions(this, IsReadOnly);
						m_ModelCubeDimensions.Init(WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ModelCubeDimensions;
			}
		}
 		public ModelCubeRules ModelCubeRules {
			get {
				if (m_ModelCubeRules == null) {
					if (Identification() != Guid.Empty){
						m_ModelCubeRules = Root().Factory.CreateModelCubeRules(this, IsReadOnly);
						m_ModelCubeRules.Init(WC_PREFIX + "IDModelCube='" + Identification().ToString().ToUpper() + "'", !IsNew);
					}
				}
				return m_ModelCubeRules;
			}
		}
	}
}
