/*
 * Wraps a client-side list model that points at one OLAP hierarchy through an alias, cube,
 * dimension and hierarchy name, and resolves that path against the parent subsystem's database
 * aliases. Each constructor fills the model before it calls Initialize. The Hierarchy setter
 * writes the path from a hierarchy object. The getter and GetCalcedHierarchy walk that path back
 * through the private GetHierarchy, which throws at the first missing step, and the public members
 * turn that into null. IsVariable decides whether the path can be read literally or needs the
 * formula evaluator.
 */
namespace Torvodex.Olap.ObjectModel {
	using QuateTo.Tools.Xml;
	using System.Collections.Generic;
	using AlnoLix.ServerAPI;
	using EltaNor.Common;
	using EltaNor.DatabaseObjectModel.Olap;

	internal sealed class ProjectLocalClientOlapList : ProjectLocalList<QuaneRa.Executor.ListObjectModel.ClientListModel>
		, ILocalClientOlapList {
		#region Construction / Destruction / Initialization

		/// <summary>
		/// Sets Hierarchy first because its setter fills the path fields that the default UName is
		/// built from. A non-empty name replaces UName, while Name always becomes the hierarchy's
		/// unique name.
		/// </summary>
		public ProjectLocalClientOlapList(OlapSubSystem _parent, IContextObject _parentContext, string name, IHierarchy hierarchy)
			: base(_parent, _parentContext) {
			this.model.Value = new QuaneRa.Executor.ListObjectModel.ClientListModel();
			this.Hierarchy = hierarchy;
			if (!string.IsNullOrEmpty(name)) {
				this.model.Value.UName = name;
			} else
				this.model.Value.UName = this.model.Value.DimensionUName + '.' + this.model.Value.HierarchyUName;
			this.model.Value.Name = hierarchy.UniqueName;
			this.Initialize();
		}

		/// <summary>
		/// With reuseListModel true the caller's model object is used as it is. Otherwise a clone
		/// is adjusted: a non-empty name replaces UName, an empty UName is rebuilt as dimension '.'
		/// hierarchy, and an empty Name falls back to the hierarchy name.
		/// </summary>
		public ProjectLocalClientOlapList(OlapSubSystem _parent, IContextObject _parentContext, string name, QuaneRa.Executor.ListObjectModel.ClientListModel _model, bool reuseListModel)
			: base(_parent, _parentContext) {
			if (reuseListModel) {
				this.model.Value = _model;
			} else {
				this.model.Value = _model.Clone() as QuaneRa.Executor.ListObjectModel.ClientListModel;
				if (0 != name.Length) {
					this.model.Value.UName = name;
				} else if (string.IsNullOrEmpty(this.model.Value.UName)) {
					this.model.Value.UName = _model.DimensionUName + '.' + _model.HierarchyUName;
				}
				if (string.IsNullOrEmpty(this.model.Value.Name)) {
					this.model.Value.Name = (string)_model.HierarchyUName;
				}
			}
			this.Initialize();
		}

		#endregion

		#region Properties

		public override ListType Type {
			get { return ListType.Olap | ListType.Client | ListType.Local; }
		}

		/// <summary>
		/// True when any of the four path parts is not a plain value; Alias and Hierarchy then
		/// return null instead of looking anything up.
		/// </summary>
		public override bool IsVariable {
			get { return (model.Value.Alias.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value
				|| this.model.Value.CubeUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value
				|| this.model.Value.DimensionUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value
				|| this.model.Value.HierarchyUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value); }
		}

		public override QuaneRa.Executor.ListObjectModel.ListModel Model {
			get { return this.model.Value; }
			// After base.Model is assigned, UName is rebuilt from the model's dimension and
			// hierarchy names, replacing any UName the incoming model carried; for example,
			// dimension [Time] and hierarchy [Calendar] give [Time].[Calendar].
			set {
				base.Model = value;
				this.model.Value.UName = this.model.Value.DimensionUName + '.' + this.model.Value.HierarchyUName;
			}
		}

		/// <summary>
		/// Yields at most one column: a deep copy of the Attribute3 field, only when member
		/// properties exist and Attribute3's Enabled value is exactly "1".
		/// </summary>
		public override List<QuaneRa.Executor.ListObjectModel.TypedString> Columns {
			get {
				List<QuaneRa.Executor.ListObjectModel.TypedString> Columns = new List<QuaneRa.Executor.ListObjectModel.TypedString>();
				if (this.model.Value.MemberProperties != null
					&& this.model.Value.MemberProperties.Attribute3 != null
					&& this.model.Value.MemberProperties.Attribute3.Enabled.Value == "1") {
					Columns.Add(this.model.Value.MemberProperties.Attribute3.Field.DeepCopy());
				}
				return Columns;
			}
		}
		#endregion

		#region streaming

		public override void Copy(XmlBuilder builder, ContextObjectIDManager coManager) {
		}

		public override void Overwrite(XmlLoader loader, ContextObjectIDManager coManager, bool protectPosition, bool updateDependencies) {
		}

		#endregion

		#region IOlapList Members

		public IDatabaseAlias Alias {
			get {
				if (IsVariable)
					return null;
				return parent.DatabaseAliases[(string)model.Value.Alias];
			}
		}

		/// <summary>
		/// Walks alias, cube, dimension and hierarchy in that order, using names from
		/// HierarchyResolver. Each level that is missing, or whose resolved name is empty, throws
		/// InvalidListParentException with the raw model text for that level.
		/// </summary>
		private IHierarchy GetHierarchy(bool fixVariables) {
			HierarchyResolver hr = new HierarchyResolver(model.Value, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, fixVariables);
			IOlapDatabaseAlias alias = null;
			if (hr.AliasName != string.Empty)
				alias = parent.DatabaseAliases[hr.AliasName] as IOlapDatabaseAlias;
			if (alias == null)
				throw new InvalidListParentException(this, InvalidListParentException.ParentType.Alias, (string)this.model.Value.Alias);
			ICube cube = null;
			if (alias.Cubes != null)
				cube = alias.Cubes[hr.CubeName];
			if (cube == null)
				throw new InvalidListParentException(this, InvalidListParentException.ParentType.Cube, (string)this.model.Value.CubeUName);
			IDimension dimension = null;
			if (hr.DimensionName != string.Empty) {
				// A name not found among the cube's dimensions is tried again among its Measures.
				dimension = cube.Dimensions[hr.DimensionName];
				if (dimension == null)
					dimension = cube.Measures[hr.DimensionName];
			}
			if (dimension == null)
				throw new InvalidListParentException(this, InvalidListParentException.ParentType.Dimension, (string)this.model.Value.DimensionUName);
			IHierarchy hierarchy = null;
			if (hr.HierarchyName != string.Empty)
				hierarchy = dimension.Hierarchies[hr.HierarchyName];
			if (hierarchy == null)
				throw new InvalidListParentException(this, InvalidListParentException.ParentType.Hierarchy, (string)this.model.Value.HierarchyUName);
			return hierarchy;
		}

		private IDatabaseAlias GetAlias(bool fixVariables) {
			HierarchyResolver hr = new HierarchyResolver(model.Value, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, fixVariables);
			IDatabaseAlias alias = null;
			if (hr.AliasName != string.Empty)
				alias = parent.DatabaseAliases[hr.AliasName];
			if (alias == null)
				throw new InvalidListParentException(this, InvalidListParentException.ParentType.Alias, (string)this.model.Value.Alias);
			return alias;
		}


		/// <summary>
		/// Returns null both for variable lists and for a path that no longer resolves, because
		/// InvalidListParentException is swallowed.
		/// </summary>
		public IHierarchy Hierarchy {
			get {
				if (this.IsVariable) {
					return null;
				}
				IHierarchy ret = null;
				try {
					ret = GetHierarchy(false);
				} catch (InvalidListParentException) {
				}
				return ret;
			}
			// Copies each path part from the Hierarchy's unique path and marks it as a plain
			// value, so IsVariable becomes false, then rebuilds UName.
			set {
				if (value == null)
					throw new System.ArgumentNullException("List: Hierarchy cannot be set to null.");
				HierarchyUniquePath path = (value as Hierarchy).HierarchyUniquePath;
				this.model.Value.Alias = path.AliasUniqueName;
				this.model.Value.Alias.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
				this.model.Value.CubeUName = path.CubeUniqueName;
				this.model.Value.CubeUName.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
				this.model.Value.DimensionUName = path.DimensionUniqueName;
				this.model.Value.DimensionUName.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
				this.model.Value.HierarchyUName = path.HierarchyUniqueName;
				this.model.Value.HierarchyUName.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
				this.model.Value.UName = this.model.Value.DimensionUName + '.' + this.model.Value.HierarchyUName;
			}
		}

		/// <summary>
		/// Passes fixVariables true and skips the IsVariable check, so lists whose path holds
		/// variables can still resolve; any failed step gives null.
		/// </summary>
		public IDatabaseAlias GetCalcedAlias() {
			IDatabaseAlias ret = null;
			try {
				ret = GetAlias(true);
			} catch (InvalidListParentException) {
			}
			return ret;
		}

		public IHierarchy GetCalcedHierarchy() {
			IHierarchy ret = null;
			try {
				ret = GetHierarchy(true);
			} catch (InvalidListParentException) {
			}
			return ret;
		}

		#endregion
	}
}
