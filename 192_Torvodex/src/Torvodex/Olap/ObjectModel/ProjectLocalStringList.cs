/*
 * Wraps a string list model that names one string hierarchy of the parent subsystem, unlike the
 * OLAP lists, which need a full alias-to-hierarchy path. The hierarchy name is its only path
 * field, so IsVariable and both lookups depend on that alone. A lookup that misses refreshes the
 * subsystem's string hierarchies once and tries again.
 */
namespace Torvodex.Olap.ObjectModel {
	using QuateTo.Tools.Xml;
	using System.Collections.Generic;
	using EltaNor.Common;
	using EltaNor.DatabaseObjectModel.Olap;

	internal sealed class ProjectLocalStringList : ProjectLocalList<QuaneRa.Executor.ListObjectModel.StringListModel>
		, ILocalStringList {
		#region Construction / Destruction / Initialization

		/// <summary>
		/// A non-empty name becomes UName; otherwise the hierarchy name set by the Hierarchy setter
		/// is kept. Name always takes the hierarchy's unique name.
		/// </summary>
		public ProjectLocalStringList(OlapSubSystem _parent, IContextObject _parentContext, string name, IStringHierarchy hierarchy)
			: base(_parent, _parentContext) {
			this.model.Value = new QuaneRa.Executor.ListObjectModel.StringListModel();
			this.Hierarchy = hierarchy;
			if (!string.IsNullOrEmpty(name)) {
				this.model.Value.UName = name;
			} else
				this.model.Value.UName = this.model.Value.HierarchyUName;
			this.model.Value.Name = hierarchy.UniqueName;
			this.Initialize();
		}

		/// <summary>
		/// A shared model is used unchanged. A clone gets a non-empty name as UName, or the
		/// hierarchy name when its UName is empty, and the hierarchy name as Name when Name is
		/// empty.
		/// </summary>
		public ProjectLocalStringList(OlapSubSystem _parent, IContextObject _parentContext, string name, QuaneRa.Executor.ListObjectModel.StringListModel _model, bool reuseListModel)
			: base(_parent, _parentContext) {
			if (reuseListModel) {
				this.model.Value = _model;
			} else {
				this.model.Value = _model.Clone() as QuaneRa.Executor.ListObjectModel.StringListModel;
				if (0 != name.Length) {
					this.model.Value.UName = name;
				} else if (string.IsNullOrEmpty(this.model.Value.UName)) {
					this.model.Value.UName = (string)_model.HierarchyUName;
				}
				if (string.IsNullOrEmpty(this.model.Value.Name)) {
					this.model.Value.Name = (string)this.model.Value.HierarchyUName;
				}
			}
			this.Initialize();
		}


		#endregion

		#region Properties

		public override ListType Type {
			get { return ListType.String | ListType.Local; }
		}

		public override bool IsVariable {
			get { return (this.model.Value.HierarchyUName.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value); }
		}

		public override QuaneRa.Executor.ListObjectModel.ListModel Model {
			get { return this.model.Value; }
			set {
				base.Model = value;
				// Sets UName to the hierarchy name, overwriting whatever the new model had.
				this.model.Value.UName = this.model.Value.HierarchyUName;
			}
		}

		/// <summary>
		/// Always yields a Name column; a Description column is added only when the hierarchy
		/// resolves and is built in.
		/// </summary>
		public override List<QuaneRa.Executor.ListObjectModel.TypedString> Columns {
			get {
				List<QuaneRa.Executor.ListObjectModel.TypedString> Columns = new List<QuaneRa.Executor.ListObjectModel.TypedString>(2);
				Columns.Add(new QuaneRa.Executor.ListObjectModel.TypedString("Name"));
				IStringHierarchy h = this.Hierarchy;
				if (h != null && h.IsBuiltIn())
					Columns.Add(new QuaneRa.Executor.ListObjectModel.TypedString("Description"));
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

		#region IStringList Members

		public IStringHierarchy Hierarchy {
			get {
				if (this.IsVariable) {
					return null;
				}
				// A miss triggers one Refresh of the string hierarchies and a second lookup, so a
				// hierarchy added since the last load can still be found; a second miss returns
				// null.
				IStringHierarchy ret = parent.StringHierarchies[(string)model.Value.HierarchyUName];
				if (ret == null) {
					parent.StringHierarchies.Refresh();
					ret = parent.StringHierarchies[(string)model.Value.HierarchyUName];
				}
				return ret;
			}
			set {
				if (value == null)
					throw new System.ArgumentNullException("List: Hierarchy cannot be set to null.");
				// Takes the Name of the ProjectStringHierarchyEx, marks it as a plain value and
				// copies it into UName.
				this.model.Value.HierarchyUName = (value as ProjectStringHierarchyEx).Name;
				this.model.Value.HierarchyUName.Type = QuaneRa.Executor.ListObjectModel.ValueType.Value;
				this.model.Value.UName = this.model.Value.HierarchyUName;
			}
		}

		/// <summary>
		/// Resolves the hierarchy name with variables fixed, without the getter's IsVariable check,
		/// then looks it up with the same refresh-and-retry.
		/// </summary>
		public IStringHierarchy GetCalculatedHierarchy() {
			HierarchyResolver hr = new HierarchyResolver(model.Value, ContextObject, parent.ObjectModelRoot.FormulaEvaluator, true);
			OlapSubSystem ss = parent;
			IStringHierarchy ret = ss.StringHierarchies[hr.HierarchyName];
			if (ret == null) {
				ss.StringHierarchies.Refresh();
				ret = ss.StringHierarchies[hr.HierarchyName];
			}
			return ret;
		}

		#endregion
	}
}
