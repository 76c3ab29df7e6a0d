/*
 * Wraps a server-side list model bound to one OLAP hierarchy, resolving its alias, cube, dimension
 * and hierarchy path the same way as the client list, and adds query support. GetMDXStatement
 * turns the model into MDX through the parent's list transformer once it has found a connected
 * alias. GetRealChildrenCardinality builds on it: it places the list's named sets and row set in a
 * query with one calculated member, runs it on the alias's database and returns a child count per
 * row member. Lookup failures in the path members become null, while GetMDXStatement throws when
 * the alias is missing or not connected.
 */
namespace Torvodex.Olap.ObjectModel {
	using QuateTo.Tools.Xml;
	using System.Collections.Generic;
	using AlnoLix.ServerAPI;
	using EltaNor.Common;
	using EltaNor.DatabaseObjectModel.Olap;
	using System;
	using EltaNor.CommonObjectModel;
	using QuateTo.Tools;

	internal sealed class ProjectLocalServerOlapList : ProjectLocalList<QuaneRa.Executor.ListObjectModel.ServerListModel>
		, ILocalServerOlapList {


		#region Construction / destruction / initialization
		/// <summary>
		/// Unlike the client list, the given name goes into Name and UName is always dimension '.'
		/// hierarchy, built after the Hierarchy setter has filled those fields. Without a name,
		/// Name is the hierarchy's unique name. This overload passes no parent context to the base.
		/// </summary>
		public ProjectLocalServerOlapList(OlapSubSystem _parent, string name, IHierarchy hierarchy)
			: base(_parent) {
			this.model.Value = new QuaneRa.Executor.ListObjectModel.ServerListModel();
			this.Hierarchy = hierarchy;
			this.model.Value.UName = this.model.Value.DimensionUName + '.' + this.model.Value.HierarchyUName;
			if (!string.IsNullOrEmpty(name)) {
				this.model.Value.Name = name;
			} else
				this.model.Value.Name = hierarchy.UniqueName;
			this.Initialize();
		}

		public ProjectLocalServerOlapList(OlapSubSystem _parent, IContextObject _parentContext, string name, IHierarchy hierarchy)
			: base(_parent, _parentContext) {
			this.model.Value = new QuaneRa.Executor.ListObjectModel.ServerListModel();
			this.Hierarchy = hierarchy;
			this.model.Value.UName = this.model.Value.DimensionUName + '.' + this.model.Value.HierarchyUName;
			if (!string.IsNullOrEmpty(name)) {
				this.model.Value.Name = name;
			} else
				this.model.Value.Name = hierarchy.UniqueName;
			this.Initialize();
		}
		/// <summary>
		/// A reused model is taken as it is. A clone only gets an empty UName rebuilt as dimension
		/// '.' hierarchy, a non-empty name written to Name, and, if Name is still empty, the
		/// hierarchy name.
		/// </summary>
		public ProjectLocalServerOlapList(OlapSubSystem _parent, IContextObject _parentContext, string name, QuaneRa.Executor.ListObjectModel.ServerListModel _model, bool reuseListModel)
			: base(_parent, _parentContext) {
			if (reuseListModel) {
				this.model.Value = _model;
			} else {
				this.model.Value = _model.Clone() as QuaneRa.Executor.ListObjectModel.ServerListModel;
				if (string.IsNullOrEmpty(this.model.Value.UName)) {
					this.model.Value.UName = _model.DimensionUName + '.' + _model.HierarchyUName;
				}
				if (!string.IsNullOrEmpty(name)) {
					this.model.Value.Name = name;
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
			get { return ListType.Olap | ListType.Server | ListType.Local; }
		}

		/// <summary>
		/// Any path part that is not a plain value makes the list variable, which makes Alias,
		/// Hierarchy and GetRealChildrenCardinality return null.
		/// </summary>
		public override bool IsVariable {
			get { return (this.model.Value.Alias.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value
				|| this.model.Value.CubeUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value
				|| this.model.Value.DimensionUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value
				|| this.model.Value.HierarchyUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value); }
		}

		/// <summary>
		/// Replacing the model always rebuilds UName from the new model's dimension and hierarchy
		/// names.
		/// </summary>
		public override QuaneRa.Executor.ListObjectModel.ListModel Model {
			get { return this.model.Value; }
			set {
				base.Model = value;
				this.model.Value.UName = this.model.Value.DimensionUName + '.' + this.model.Value.HierarchyUName;
			}
		}

		/// <summary>
		/// Each member property becomes a deep-copied column, but only when member properties exist
		/// and are enabled; otherwise the list is empty.
		/// </summary>
		public override List<QuaneRa.Executor.ListObjectModel.TypedString> Columns {
			get {
				List<QuaneRa.Executor.ListObjectModel.TypedString> Columns = new List<QuaneRa.Executor.ListObjectModel.TypedString>();
				if (this.model.Value.MemberProperties != null && this.model.Value.MemberProperties.Enable)
					foreach (QuaneRa.Executor.MemberProperty MemberProperty in this.model.Value.MemberProperties.Properties)
						Columns.Add(MemberProperty.Value.DeepCopy());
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
				if (this.IsVariable)
					return null;
				return parent.DatabaseAliases[(string)model.Value.Alias];
			}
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
		/// Same walk as the client list: alias, cube, dimension or else measure, then hierarchy. It
		/// throws InvalidListParentException with the raw model text at the first level that is
		/// missing or resolves to an empty name.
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
			// Marks all four path parts as plain values, so the list stops being variable, then
			// rebuilds UName.
			set {
				if (value == null)
					throw new ArgumentNullException("List: Hierarchy cannot be set to null.");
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
		/// Resolves with variables fixed and no IsVariable check, mapping any unresolved step to
		/// null.
		/// </summary>
		public IHierarchy GetCalcedHierarchy() {
			IHierarchy ret = null;
			try {
				ret = GetHierarchy(true);
			} catch (InvalidListParentException) {
			}
			return ret;
		}

		public IDatabaseAlias GetCalcedAlias() {
			IDatabaseAlias ret = null;
			try {
				ret = this.GetAlias(true);
			} catch(InvalidListParentException) {
			}
			return ret;
		}

		/// <summary>
		/// Maps each row member's unique name to its number of children. Returns null for a
		/// variable list, an unresolved hierarchy, a cube with no other usable dimension, a missing
		/// data set or reader, or any query error.
		/// </summary>
		public Dictionary<string, int> GetRealChildrenCardinality() {
			if (IsVariable || (this.Type & ListType.Server) == ListType.Client) {
				return null;
			}
			IHierarchy hierarchy = Hierarchy;
			if (hierarchy == null)
				return null;
			string hierUName = hierarchy.UniqueName;
			string parentDimUName = hierarchy.Parent.UniqueName;
			ICube cube = hierarchy.Parent.Parent;
			DatabaseAlias alias = cube.Parent as DatabaseAlias;
			IOlapDatabase idb = alias.Database as IOlapDatabase;
			string firstHierUName = String.Empty;
			// Picks the first dimension other than the list's own, taking its default hierarchy or
			// else its first hierarchy; dimensions with neither are skipped. The calculated member
			// is placed on that hierarchy, which lies outside the dimension shown on rows.
			foreach (IDimension dim in cube.Dimensions) {
				if (string.Compare(dim.UniqueName, parentDimUName, true) == 0) {
					continue;
				}
				if (!string.IsNullOrEmpty(dim.DefaultHierarchyUniqueName)) {
					firstHierUName = dim.DefaultHierarchyUniqueName;
					break;
				} else if (dim.Hierarchies.Count > 0) {
					firstHierUName = dim.Hierarchies[0].UniqueName;
					break;
				}
			}
			if (string.IsNullOrEmpty(firstHierUName)) {
				return null;
			}
			// Example: a first hierarchy [Time].[Year] gives the calculated member
			// [Time].[Year].[DORVEREN_CARDINALITY].
			string MemberName = String.Format("{0}.[DORVEREN_CARDINALITY]", firstHierUName);
			string withClause = null;
			// Worked through with MemberName M and list hierarchy H, the msolap branch formats to
			// Member M as 'Count({H.CurrentMember.Children})', because the tripled and doubled
			// braces become single ones. The other branch formats to Member M as
			// 'H.CurrentMember.Children.Count'.
			if (alias.Descriptor.Provider == EltaNor.DatabaseInterfaces.ProviderType.msolap) {
				//Exceptie voor microsoft OLEDB inconsitentie.. Microsoftleert
				withClause = "Member {0} as 'Count({{{1}.CurrentMember.Children}})' ";
			} else {
				withClause = "Member {0} as '{1}.CurrentMember.Children.Count' ";
			}
			withClause = String.Format(withClause, MemberName, hierUName);
			// The named sets are placed right after the WITH member, so it must be
			// further WITH definitions or empty.
			string MdxSourceCube = GetMDXStatement(QuaneRa.Executor.ListToMdx.MdxFormat.SetsOnly, false);
			string MdxSourceRows = GetMDXStatement(QuaneRa.Executor.ListToMdx.MdxFormat.Set, false);
			// Both GetMDXStatement calls above pass calculateVariables false, so only an alias
			// formula is evaluated. The result reads With <member> <named sets> SELECT {M} on
			// columns, {<row set>} on rows FROM [cube].
			string mdx = "With ";
			mdx += withClause;
			mdx += MdxSourceCube;
			mdx += "SELECT ";
			mdx += "{" + MemberName + "} on columns, ";
			mdx += "{" + MdxSourceRows + "} on rows ";
			mdx += "FROM [" + cube.UniqueName + "]";

			IDataSet idset = null;
			try {
				idset = idb.ExecuteDataSet(mdx);
				if (idset == null)
					return null;
				// Reads the row axis and the cells in step, one cell per row because the columns
				// hold only the calculated member; the loop stops when either reader runs out.
				ITupleDataReader axisReader = idset.RowAxis.CachedTupleDataReader;
				ICellDataReader cellReader = idset.CachedCellDataReader;
				if (axisReader == null || cellReader == null)
					return null;
				Dictionary<string, int> ret = new Dictionary<string, int>(axisReader.GetRowCount());
				while (axisReader.Read() && cellReader.Read()) {
					object value = cellReader.Value;
					int cardinality = 0;
					if (value != null) {
						// A null or non-numeric cell leaves the count at 0, since TryParse sets
						// its output to 0 on failure.
						Int32.TryParse(value.ToString(), out cardinality);
					}
					// A repeated row member name makes Add throw, and the catch below turns that
					// into a message and a null result.
					ret.Add(axisReader.GetMemberUniqueName(0), cardinality);
				}
				return ret;
			} catch (Exception e) {
				this.parent.MessageStack.Add(e);
			} finally {
				if (idset != null)
					idset.Close();
			}
			return null;
		}

		/// <summary>
		/// With calculateVariables true, the formula evaluator produces a model with its variables
		/// fixed, and that model's alias is used. Otherwise the live model is used and only an
		/// alias that is a formula is computed in the list's context. The alias must exist and be
		/// connected, or a NullReferenceException is thrown before the transformer renders the
		/// model in the requested format for that alias's descriptor.
		/// </summary>
		public string GetMDXStatement(QuaneRa.Executor.ListToMdx.MdxFormat mdxFormat, bool calculateVariables) {
			QuaneRa.Executor.ListObjectModel.ServerListModel curModel = null;
			string aliasName = null;
			if (calculateVariables) {
				curModel = this.parent.ObjectModelRoot.FormulaEvaluator.FixVariablesInList(this.Model, this.ContextObject) as QuaneRa.Executor.ListObjectModel.ServerListModel;
				aliasName = curModel.Alias.Value;
			} else {
				curModel = this.Model as QuaneRa.Executor.ListObjectModel.ServerListModel;
				aliasName = curModel.Alias.Value;
				if (curModel.Alias.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
					aliasName = this.parent.ObjectModelRoot.FormulaEvaluator.Calculate(aliasName, ContextObject);
			}
			DatabaseAlias dbalias = this.parent.DatabaseAliases[aliasName] as DatabaseAlias;
			if (dbalias == null)
				throw new NullReferenceException("Database alias '" + aliasName + " ' not found.");
			if (!dbalias.Connected)
				throw new NullReferenceException("Database alias '" + aliasName + "' not connected.");

			QuaneRa.Executor.ListToMdx.IListTransformer ExportHelper = this.parent.GetListTransformer(dbalias.Database as IOlapDatabase);
			return ExportHelper.GetMDXStatement(curModel, mdxFormat, dbalias.Descriptor);
		}

		#endregion
	}
}
