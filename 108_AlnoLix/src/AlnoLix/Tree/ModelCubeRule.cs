/*
 * Holds one link record between a model cube and a model rule, together with an ordinal, mapped to
 * four columns. RefreshMember fills the fields from a DataRow, and UpdateMember writes them back
 * into a row array for the base class to save. The ModelCube and ModelRule properties resolve the
 * stored ids to objects, first through the root cache and otherwise by loading a collection
 * filtered on that id. Their setters store only the id, and only of an object from the same root.
 * The record has no child collections, so refresh, unload and save act only on its own row.
 */
using System;
using System.Data;
using System.Collections.Specialized;

using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.Tree {
	public class ModelCubeRule : DataObjectBase {
		/* class constants */
		internal const String CLASSNAME = "ModelCubeRule";
		internal const String OBJECT_TYPE = "ModelCubeRule";
		internal const Boolean OBJECTGROUP_SSO = false;

		/// <summary>
		/// Column names used by DataMembers, RefreshMember and UpdateMember; the two foreign-key
		/// columns hold the ids of the linked cube and rule.
		/// </summary>
		internal const String MEMBER_ID = "ID";
		internal const String MEMBER_IDMODELCUBE = "IDModelCube";
		internal const String MEMBER_IDMODELRULE = "IDModelRule";
		internal const String MEMBER_ORDINAL = "Ordinal";

		/* member variables */
		private ZalneZa.Common.ObjectId _id;
		private Guid m_ID = Guid.Empty;
		/// <summary>
		/// Guid.Empty means the link is unset; the ModelCube and ModelRule getters then throw
		/// EmptyMemberPropertyException.
		/// </summary>
		private Guid m_IDModelCube = Guid.Empty;
		private Guid m_IDModelRule = Guid.Empty;
		private Int32 m_Ordinal = 0;

		/* getter property constants */
		public static String Property_ID {
			get {
				return MEMBER_ID;
			}
		}

		public static String Property_IDModelCube {
			get {
				return MEMBER_IDMODELCUBE;
			}
		}

		public static String Property_IDModelRule {
			get {
				return MEMBER_IDMODELRULE;
			}
		}

		public static String Property_Ordinal {
			get {
				return MEMBER_ORDINAL;
			}
		}

		/* methods */
		internal override StringCollection DataMembers() {
			// A new collection is built per call, listing the four columns.
			StringCollection members = new StringCollection();
			members.Add(MEMBER_ID);
			members.Add(MEMBER_IDMODELCUBE);
			members.Add(MEMBER_IDMODELRULE);
			members.Add(MEMBER_ORDINAL);
			return members;
		}

		/* constructor */
		protected internal ModelCubeRule(DataCollectionBase<ModelCubeRule> Parent, Boolean ReadOnly) : base(Parent, ReadOnly) {
		}

		/* ITreeBase implementation */
		public override Guid Identification() {
			return m_ID;
		}

		internal override void Identification(Guid ID) {
			m_ID = ID;
		}

		internal override String IdentificationColumn() {
			return MEMBER_ID;
		}

		internal override Boolean IsSsoMember() {
			return OBJECTGROUP_SSO;
		}

		internal override Boolean MultipleParentType() {
			return true;
		}

		public override String IdentificationName() {
			// The record has no name, so an empty string is returned without calling OnAccess.
			return String.Empty;
		}

		public override String ObjectType() {
			return ModelCubeRule.OBJECT_TYPE;
		}

		public static String ObjectName() {
			return ModelCubeRule.CLASSNAME;
		}

		/* Implentations */
		protected override void RefreshCollections() {
			if (ID != Guid.Empty) {
				// nothing to do
			}
		}

		protected override Boolean MakeNameUnique() {
			return false;
		}

		/// <summary>
		/// After base.Clear, both links fall back to Guid.Empty and the ordinal to 0. m_ID is kept,
		/// so Identification() keeps its value.
		/// </summary>
		protected internal override void Clear() {
			base.Clear();
			m_IDModelCube = Guid.Empty;
			m_IDModelRule = Guid.Empty;
			m_Ordinal = 0;
		}

		internal override Boolean SupportLazyLoading() {
			return false; // LazyLoading-Properties werden für dieses Objekt nicht unterstützt
		}

		/// <summary>
		/// Both foreign keys go through ToString before DWConvertion.ToGuid, and Ordinal goes
		/// through Convert.ToInt32; no column is checked for DBNull here.
		/// </summary>
		internal override void RefreshMember(DataRow dr) {
			// Refresh-Member generieren
			m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
			m_IDModelCube = DWConvertion.ToGuid(dr[MEMBER_IDMODELCUBE].ToString());
			m_IDModelRule = DWConvertion.ToGuid(dr[MEMBER_IDMODELRULE].ToString());
			m_Ordinal = Convert.ToInt32(dr[MEMBER_ORDINAL]);
		}

		/// <summary>
		/// Values are placed by column name, so the table must contain all four columns.
		/// </summary>
		protected override void UpdateMember(DataTable dt, ref Object[] arr) {
			// Update-Member generieren
			arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELCUBE)] = m_IDModelCube;
			arr[dt.Columns.IndexOf(MEMBER_IDMODELRULE)] = m_IDModelRule;
			arr[dt.Columns.IndexOf(MEMBER_ORDINAL)] = m_Ordinal;
		}

		protected override void UpdateMemberFinished() {
			// Update Members finished
		}

		protected override void LoadLazy(DataRow dr, Boolean refresh) {
			if (this.IsValid) {
				// nothing to do
			}
		}

		protected override void FreeUnchangedLazyProperties(Boolean recursive) {
			if (recursive) {
				// nothing to do
			}
		}

		/// <summary>
		/// Saves only its own row, and only when valid and either checked out or new. The recursive
		/// flag has no effect because there are no child collections.
		/// </summary>
		internal override Boolean UpdateWithChildCollections(Boolean recursive, Boolean throwException) {
			if (IsValid) {
				if (IsCheckedout || IsNew) {
					if (!Update(throwException)) {
						return false;
					}
				}
			}
			return true;
		}


		/* Implementations */
		public Guid ID {
			get {
				return m_ID;
			}
		}

		public ZalneZa.Common.ObjectId Oid {
			get {
				if (_id == null) {
					_id = new ZalneZa.Common.ObjectId(m_ID);
				}
				return _id;
			}
		}

		public ModelCubeRuleHistories History {
			get {
				ModelCubeRuleHistories history = Root().Factory.CreateModelCubeRuleHistories(Root(), this);
				return history;
			}
		}

		public Guid ModelCubeID {
			get {
				return m_IDModelCube;
			}
			// Writes the id directly, bypassing CanChange and SetChanged, so the object is not
			// flagged as changed.
			internal set {
				m_IDModelCube = value;
			}
		}

		public ModelCube ModelCube {
			get {
				// The root cache is tried first. If the cached object is missing or of another
				// type, a new ModelCubes collection without a parent is filtered to ID equal to
				// the upper-case id text, and the result is indexed by the id.
				if (m_IDModelCube != Guid.Empty) {
					ITreeBase obj = Root().Cache.GetObject(m_IDModelCube);
					if (obj is ModelCube) {
						return (ModelCube)obj;
					}
					else {
						ModelCubes mc = Root().Factory.CreateModelCubes(null, IsReadOnly);
						mc.Init(WC_PREFIX + "ID='" + m_IDModelCube.ToString().ToUpper() + "'");
						return mc[m_IDModelCube];
					}
				}
				else {
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ModelCube");
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// If CanChange(true) is false, nothing is checked or stored, not even the null
				// test. Otherwise a null value throws DWCoreEmptyArgumentException, and an object
				// whose Root() differs throws InconsistentMemberPropertyException with both CosID
				// values. Only the object's id is kept.
				if (CanChange(true)) {
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDModelCube = value.Identification();
						}
						else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else {
						throw new DWCoreEmptyArgumentException("ModelCube");
					}
					SetChanged();
				}
			}
		}

		public Guid ModelRuleID {
			get {
				return m_IDModelRule;
			}
			internal set {
				m_IDModelRule = value;
			}
		}

		public ModelRule ModelRule {
			get {
				// Resolved the same way as ModelCube: cache first, then a ModelRules collection
				// filtered on the id.
				if (m_IDModelRule != Guid.Empty) {
					ITreeBase obj = Root().Cache.GetObject(m_IDModelRule);
					if (obj is ModelRule) {
						return (ModelRule)obj;
					}
					else {
						ModelRules mc = Root().Factory.CreateModelRules(null, IsReadOnly);
						mc.Init(WC_PREFIX + "ID='" + m_IDModelRule.ToString().ToUpper() + "'");
						return mc[m_IDModelRule];
					}
				}
				else {
					throw new EmptyMemberPropertyException(ObjectType(), this.Identification(), "ModelRule");
				}
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				// Same checks as the ModelCube setter, applied to the rule.
				if (CanChange(true)) {
					if (value != null) {
						if (Root() == value.Root()) {
							m_IDModelRule = value.Identification();
						}
						else {
							throw new InconsistentMemberPropertyException(InconsistentMemberPropertyException.Property.Root, ObjectType(), Root().CosID, value.Root().CosID);
						}
					}
					else {
						throw new DWCoreEmptyArgumentException("ModelRule");
					}
					SetChanged();
				}
			}
		}

		public Int32 Ordinal {
			get {
				// Unlike the two id properties, Ordinal reads go through OnAccess and writes go
				// through CanChange and SetChanged.
				OnAccess();
				return m_Ordinal;
			}
			set {
				if (Root().AllowSetterToRefreshMember) {
					OnAccess();
				}
				if (CanChange(true)) {
					m_Ordinal = value;
					SetChanged();
				}
			}
		}
	}
}
