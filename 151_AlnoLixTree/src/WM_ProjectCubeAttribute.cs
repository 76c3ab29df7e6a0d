using System;
using System.Data;
using System.Collections.Specialized;
using AlnoLix.Tools;
using AlnoLix.LogAPI;
using AlnoLix.ServerLibrary;
using QuateTo.Tools;
#if !SILVERLIGHT	// exclude for SL applications
#endif

namespace AlnoLix.Tree {
	public class ProjectCubeAttribute : DataObjectBase {

		internal const string CLASSNAME = "ProjectCubeAttribute";
		internal const string OBJECT_TYPE = "ProjectCubeAttribute";
		internal const bool OBJECTGROUP_SSO = false;

		internal const string MEMBER_ID = "ID";
		internal const string MEMBER_IDPROJECTALIAS = "IDProjectAlias";
		internal const string MEMBER_IDCUBE = "IDCube";
		internal const string MEMBER_CUBENAME = "CubeName";
		internal const string MEMBER_LASTACCESS = "LastAccess";
		internal const string MEMBER_DISPLAYLEVEL = "DisplayLevel";
		internal const string MEMBER_ISLISTRESULTCACHE = "IsListResultCache";
		internal const string MEMBER_IDPROJECTCACHETYPE = "IDProjectCacheType";
		internal const string MEMBER_REFRESHDEFINITION = "RefreshDefinition";
		internal const string MEMBER_XMLDEFAULTVIEW = "XMLDefaultView";
		internal const string MEMBER_ISATTRIBUTECACHE = "IsAttributeCache";


		public static string Property_ID {
			get { return MEMBER_ID; }
		}
		public static string Property_IDProjectAlias {
			get { return MEMBER_IDPROJECTALIAS; }
		}
		public static string Property_IDCube {
			get { return MEMBER_IDCUBE; }
		}
		public static string Property_CubeName {
			get { return MEMBER_CUBENAME; }
		}
		public static string Property_LastAccess {
			get { return MEMBER_LASTACCESS; }
		}
		public static string Property_DisplayLevel {
			get { return MEMBER_DISPLAYLEVEL; }
		}
		public static string Property_IsListResultCache {
			get { return MEMBER_ISLISTRESULTCACHE; }
		}
		public static string Property_IDProjectCacheType {
			get { return MEMBER_IDPROJECTCACHETYPE; }
		}
		public static string Property_RefreshDefinition {
			get { return MEMBER_REFRESHDEFINITION; }
		}
		public static string Property_XMLDefaultView {
			get { return MEMBER_XMLDEFAULTVIEW; }
		}

		public static string Property_IsAttributeCache {
			get { return MEMBER_ISATTRIBUTECACHE; }
		}


		override internal StringCollection DataMembers()
		{
			return new StringCollection {MEMBER_ID,MEMBER_IDPROJECTALIAS,MEMBER_IDCUBE,MEMBER_CUBENAME,MEMBER_LASTACCESS,MEMBER_DISPLAYLEVEL,MEMBER_ISLISTRESULTCACHE,MEMBER_IDPROJECTCACHETYPE,MEMBER_REFRESHDEFINITION,MEMBER_XMLDEFAULTVIEW,MEMBER_ISATTRIBUTECACHE};
		}

		private System.Guid m_ID;
		private System.Guid m_IDProjectAlias;
		private System.Guid m_IDCube;
		private string m_CubeName;
		private System.DateTime m_LastAccess = System.DateTime.Now;
		private int m_DisplayLevel;
		private bool m_IsListResultCache;
		private System.Guid m_IDProjectCacheType;
		private string m_RefreshDefinition = "";
		private string m_XMLDefaultView;
		private bool m_Lazy_XMLDefaultView;
		private bool m_Changed_XMLDefaultView;
		private bool m_IsAttributeCache;


		// Default constructor (access should only be allowed through collection).
		protected internal ProjectCubeAttribute(DataCollectionBase Parent,bool ReadOnly): base (Parent,ReadOnly) {
		}

		public override System.Guid Identification()
		{
			return m_ID;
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

		protected override void RefreshCollections()
		{
		}
		protected override bool MakeNameUnique()
		{
			return false;
		}

		protected internal override void Clear() {
			base.Clear();
			m_IDProjectAlias = System.Guid.Empty;
			m_IDCube = System.Guid.Empty;
			m_CubeName = null;
			m_DisplayLevel = 0;
			m_IsListResultCache = false;
			m_IDProjectCacheType = System.Guid.Empty;
			m_RefreshDefinition = "";
			m_XMLDefaultView = null;
			m_IsAttributeCache = false;
		}

		internal override bool SupportLazyLoading() { return true; }

		override internal void RefreshMember(System.Data.DataRow dr)
		{
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDProjectAlias = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTALIAS].ToString());
			if(!(dr[MEMBER_IDCUBE] is DBNull)) {
				m_IDCube = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDCUBE].ToString());
			} else {
				m_IDCube = System.Guid.Empty ;
			}
			if(!(dr[MEMBER_CUBENAME] is DBNull)) {
				m_CubeName = (string)dr[MEMBER_CUBENAME];
			} else {
				m_CubeName = null ;
			}
			m_LastAccess = (System.DateTime)dr[MEMBER_LASTACCESS];
			m_DisplayLevel = System.Convert.ToInt32(dr[MEMBER_DISPLAYLEVEL]);
			m_IsListResultCache = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ISLISTRESULTCACHE]);
			m_IDProjectCacheType = AlnoLix.Tools.DWConvertion.ToGuid(dr[MEMBER_IDPROJECTCACHETYPE].ToString());
			m_RefreshDefinition = (string)dr[MEMBER_REFRESHDEFINITION];
			m_IsAttributeCache = AlnoLix.Tools.DWConvertion.ToBoolean(dr[MEMBER_ISATTRIBUTECACHE]);
		}

		protected override void UpdateMember(System.Data.DataTable dt, ref object[] arr)
		{
			if(!LazyLoaded()) {
				LoadLazyProperties(true);
			}
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTALIAS)] = m_IDProjectAlias;
			if(m_IDCube == System.Guid.Empty) {
				arr[dt.Columns.IndexOf(MEMBER_IDCUBE)] = System.DBNull.Value;
			} else {
				arr[dt.Columns.IndexOf(MEMBER_IDCUBE)] = m_IDCube;
			}
			arr[dt.Columns.IndexOf(MEMBER_CUBENAME)] = m_CubeName;
			arr[dt.Columns.IndexOf(MEMBER_LASTACCESS)] = m_LastAccess;
			arr[dt.Columns.IndexOf(MEMBER_DISPLAYLEVEL)] = m_DisplayLevel;
			arr[dt.Columns.IndexOf(MEMBER_ISLISTRESULTCACHE)] = m_IsListResultCache;
			arr[dt.Columns.IndexOf(MEMBER_IDPROJECTCACHETYPE)] = m_IDProjectCacheType;
			arr[dt.Columns.IndexOf(MEMBER_REFRESHDEFINITION)] = m_RefreshDefinition;
			arr[dt.Columns.IndexOf(MEMBER_XMLDEFAULTVIEW)] = m_XMLDefaultView;
			arr[dt.Columns.IndexOf(MEMBER_ISATTRIBUTECACHE)] = m_IsAttributeCache;
		}

		protected override void UpdateMemberFinished() {
			m_Changed_XMLDefaultView = false;
		}

		protected override void LoadLazy(System.Data.DataRow dr, bool refresh) {
			if(IsValid) {
				if(!m_Lazy_XMLDefaultView || (m_Lazy_XMLDefaultView && refresh != false)) {
					if(!(dr[MEMBER_XMLDEFAULTVIEW] is DBNull)) {
						m_XMLDefaultView = (string)dr[MEMBER_XMLDEFAULTVIEW];
					} else {
						m_XMLDefaultView = null ;
					}
					m_Lazy_XMLDefaultView = true;
					m_Changed_XMLDefaultView = false;
				}
			}
		}

		protected override void FreeUnchangedLazyProperties(bool recursive) {
			if(m_Lazy_XMLDefaultView && !m_Changed_XMLDefaultView) {
				m_Lazy_XMLDefaultView = false;
				m_XMLDefaultView = null;
			}
		}

		override internal bool UpdateWithChildCollections(bool recursive, bool throwException) {
			if(IsValid) {
				if(IsCheckedout || IsNew) {
					if(!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}

		public System.Guid ID {
			get {
				return m_ID;
			}
		}

		public new ProjectCubeAttributes Parent {
			get {
				OnAccess();
				return (ProjectCubeAttributes)m_Parent;
			}
		}

		public ProjectCubeAttributeHistories History {
			get {
				ProjectCubeAttributeHistories ret = Root().Factory.CreateProjectCubeAttributeHistories(Root(), this);
				return ret;
			}
		}

		public System.Guid IDProjectAlias {
			get {
				OnAccess();
				return m_IDProjectAlias;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_IDProjectAlias = value;
					SetChanged();
				}
			}
		}

		public ProjectAlias ProjectAlias {
			get {
				if(m_IDProjectAlias != System.Guid.Empty) {
					ITreeBase o = Root().Cache.GetObject(m_IDProjectAlias);
					if(o is ProjectAlias) {
						return (ProjectAlias)o;
					} else {
						ProjectAliass coll = Root().Factory.CreateProjectAliass(null, IsReadOnly);
						coll.Init(WC_PREFIX + "ID='" + m_IDProjectAlias.ToString().ToUpper() + "'");
						return coll[m_IDProjectAlias];
					}
				} else {
					return null;
				}
			}
		}

		public System.Guid CubeID {
			get {
				return m_IDCube;
			}
			internal set {
				m_IDCube = value;
			}
		}

		public ModelCube Cube {
			get {
				OnAccess();
				if(m_IDCube != System.Guid.Empty) {
					ITreeBase o = Root().Cache.GetObject(m_IDCube);
					if(o is ModelCube) {
						return (ModelCube)o;
					} else {
						ModelCubes coll = Root().Factory.CreateModelCubes(null, IsReadOnly);
						coll.Init(WC_PREFIX + "ID='" + m_IDCube.ToString().ToUpper() + "'");
						return coll[m_IDCube];
					}
				} else {
					return null;
				}
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					if(value != null) {
						if(Root() == value.Root()) {
							m_IDCube = value.Identification();
						} else {
							m_IDCube = System.Guid.Empty;
						}
					} else {
						m_IDCube = System.Guid.Empty;
					}
					SetChanged();
				}
			}
		}

		public string CubeName {
			get {
				OnAccess();
				return m_CubeName;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_CubeName = value;
					SetChanged();
				}
			}
		}

		public System.DateTime LastAccess {
			get {
				OnAccess();
				return m_LastAccess;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_LastAccess = value;
					SetChanged();
				}
			}
		}

		public int DisplayLevel {
			get {
				OnAccess();
				return m_DisplayLevel;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_DisplayLevel = value;
					SetChanged();
				}
			}
		}

		public bool IsListResultCache {
			get {
				OnAccess();
				return m_IsListResultCache;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_IsListResultCache = value;
					SetChanged();
				}
			}
		}

		public EProjectCacheType ProjectCacheTypeEnum {
			get {
				OnAccess();
				System.Type t = typeof(EProjectCacheType);
				foreach(System.Reflection.FieldInfo fi in t.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static)) {
					foreach(System.Attribute atr in fi.GetCustomAttributes(false)) {
						if(atr.GetType() == typeof(EnumMetaIdentificationAttribute) && m_IDProjectCacheType.ToString().ToUpper() == ((EnumMetaIdentificationAttribute)atr).ID) {
							EProjectCacheType val = (EProjectCacheType)fi.GetValue(fi);
							return val;
						}
					}
				}
				return EProjectCacheType.Unknown;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				System.Type t = value.GetType();
				System.Reflection.FieldInfo fi = t.GetField(value.ToString(), System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
				if(CanChange(true) && fi != null) {
					foreach(System.Attribute atr in fi.GetCustomAttributes(false)) {
						if(atr.GetType() == typeof(EnumMetaIdentificationAttribute)) {
							m_IDProjectCacheType = new Guid(((EnumMetaIdentificationAttribute)atr).ID);
							SetChanged();
						}
					}
				}
			}
		}

		public System.Guid ProjectCacheTypeID {
			get {
				return m_IDProjectCacheType;
			}
			internal set {
				m_IDProjectCacheType = value;
			}
		}

		public ProjectCacheType ProjectCacheType {
			get {
				OnAccess();
				if(m_IDProjectCacheType != System.Guid.Empty) {
					ITreeBase o = Root().Cache.GetObject(m_IDProjectCacheType);
					if(o is ProjectCacheType) {
						return (ProjectCacheType)o;
					} else {
						ProjectCacheTypes coll = Root().Factory.CreateProjectCacheTypes(null, IsReadOnly);
						coll.Init(WC_PREFIX + "ID='" + m_IDProjectCacheType.ToString().ToUpper() + "'");
						return coll[m_IDProjectCacheType];
					}
				} else {
					throw new EmptyMemberPropertyException(ObjectType(), Identification(), "ProjectCacheType");
				}
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					if(value != null) {
						if(Root() == value.Root()) {
							m_IDProjectCacheType = value.Identification();
						} else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					} else {
						throw new DWCoreEmptyArgumentException("ProjectCacheType");
					}
					SetChanged();
				}
			}
		}

		public string RefreshDefinition {
			get {
				OnAccess();
				return m_RefreshDefinition;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_RefreshDefinition = value;
					SetChanged();
				}
			}
		}

		public string XMLDefaultView {
			get {
				OnAccess();
				if(!m_Lazy_XMLDefaultView && !LazyLoaded()) {
					LoadLazyProperties(true);
				}
				return m_XMLDefaultView;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_XMLDefaultView = value;
					m_Lazy_XMLDefaultView = true;
					m_Changed_XMLDefaultView = true;
					SetChanged();
				}
			}
		}

		public bool IsAttributeCache {
			get {
				OnAccess();
				return m_IsAttributeCache;
			}
			set {
				if(Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if(CanChange(true)) {
					m_IsAttributeCache = value;
					SetChanged();
				}
			}
		}


	}

	public class ProjectAliasHistory : HistoryBase {


		private System.Guid m_ID;
		private System.Guid m_IDProject;
		private System.Guid m_IDProjectDataSource;
		private string m_Name;
		private string m_Description;
		private string m_DatabaseName;
		private string m_OldName;


		internal ProjectAliasHistory(DataObjectBase Parent) : base (Parent) {
		}

		override internal void RefreshMember(System.Data.DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProject"]);
			m_IDProjectDataSource = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectDataSource"]);
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is DBNull)) {
				m_Description = (string)dr["Description"];
			} else {
				m_Description = null ;
			}
			if(!(dr["DatabaseName"] is DBNull)) {
				m_DatabaseName = (string)dr["DatabaseName"];
			} else {
				m_DatabaseName = null ;
			}
			if(!(dr["OldName"] is DBNull)) {
				m_OldName = (string)dr["OldName"];
			} else {
				m_OldName = null ;
			}
		}

		public System.Guid ID {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}

		public System.Guid IDProject {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDProject;
			}
		}

		public System.Guid IDProjectDataSource {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDProjectDataSource;
			}
		}

		public string Name {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Name;
			}
		}

		public string Description {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Description;
			}
		}

		public string DatabaseName {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_DatabaseName;
			}
		}

		public string OldName {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_OldName;
			}
		}

	}

	public class ModelViewHistory : HistoryBase {


		private System.Guid m_ID;
		private System.Guid m_IDModel;
		private string m_Name;
		private string m_Description;
		private System.Guid m_IDProjectCommand;


		internal ModelViewHistory(DataObjectBase Parent) : base (Parent) {
		}

		override internal void RefreshMember(System.Data.DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModel"]);
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is DBNull)) {
				m_Description = (string)dr["Description"];
			} else {
				m_Description = null ;
			}
			if(!(dr["IDProjectCommand"] is DBNull)) {
				m_IDProjectCommand = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectCommand"]);
			} else {
				m_IDProjectCommand = System.Guid.Empty;
			}
		}

		public System.Guid ID {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}

		public System.Guid IDModel {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDModel;
			}
		}

		public string Name {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Name;
			}
		}

		public string Description {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Description;
			}
		}

		public System.Guid IDProjectCommand {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDProjectCommand;
			}
		}

	}

	public class ModelSubcubeHistory : HistoryBase {


		private System.Guid m_ID;
		private System.Guid m_IDModelCube;
		private string m_Name;
		private string m_Description;
		private bool m_UseZeroOut;
		private bool m_FactFill;
		private string m_Definition;
		private bool m_FillCheck;


		internal ModelSubcubeHistory(DataObjectBase Parent) : base (Parent) {
		}

		override internal void RefreshMember(System.Data.DataRow dr) {
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_IDModelCube = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDModelCube"]);
			m_Name = (string)dr["Name"];
			if(!(dr["Description"] is DBNull)) {
				m_Description = (string)dr["Description"];
			} else {
				m_Description = null ;
			}
			m_UseZeroOut = AlnoLix.Tools.DWConvertion.ToBoolean(dr["UseZeroOut"]);
			m_FactFill = AlnoLix.Tools.DWConvertion.ToBoolean(dr["FactFill"]);
			if(!(dr["Definition"] is DBNull)) {
				m_Definition = (string)dr["Definition"];
			} else {
				m_Definition = null ;
			}
			m_FillCheck = AlnoLix.Tools.DWConvertion.ToBoolean(dr["FillCheck"]);
		}

		public System.Guid ID {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_ID;
			}
		}

		public System.Guid IDModelCube {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_IDModelCube;
			}
		}

		public string Name {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Name;
			}
		}

		public string Description {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Description;
			}
		}

		public bool UseZeroOut {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_UseZeroOut;
			}
		}

		public bool FactFill {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_FactFill;
			}
		}

		public string Definition {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_Definition;
			}
		}

		public bool FillCheck {
			get {
				if(!Loaded) {
					GetMembers();
				}
				return m_FillCheck;
			}
		}

	}

}
