/*
 * Wraps one list definition model of type T as a project-local repository object with its own
 * Guid, exposing the model's name, comment and serialized XML, and returning fixed values for
 * permission and state. The model sits in a HashedListModel. Update saves a serialized snapshot
 * between the Updating and Updated events, and Refresh deserializes that snapshot back. The
 * dependency queries and UpdateDependencies scan the model's formulas with the formula parser
 * reached through the parent chain. CreateCalculationParameters builds the settings that the
 * Calculate methods pass to the list executor.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections;
using System.Collections.Generic;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using QuaneRa.Executor;
using EltaNor.DatabaseObjectModel;
using QuaneRa.Executor.ListObjectModel;
using System.Xml;

namespace Torvodex.Olap.ObjectModel
{
	internal abstract partial class ProjectLocalList<T>:ILocalList where T:ListModel
	{
		protected readonly OlapSubSystem parent;
		private readonly IContextObject contextObject;
		/// <summary>
		/// Holds the current T: IsModified and Update defer to it, and every serialization reads
		/// model.Value.
		/// </summary>
		protected readonly HashedListModel<T> model = new HashedListModel<T>();
		private readonly Guid id;
		/// <summary>
		/// Serialized snapshot that Refresh restores; it stays null until Update or Initialize
		/// runs, and while it is null Refresh leaves the model as it is.
		/// </summary>
		private String backupDefinition;
		IPickedMembers pickedMembers;

		/// <summary>
		/// Without a parent context the list gets a DummyContextObject. Both constructors assign a
		/// new Guid, so two lists with identical definitions still have different IDs and hash
		/// codes.
		/// </summary>
		public ProjectLocalList(OlapSubSystem _parent)
		{
			parent = _parent;
			contextObject = new DummyContextObject();
			id = Guid.NewGuid();
		}

		public ProjectLocalList(OlapSubSystem _parent, IContextObject _parentContext)
		{
			parent = _parent;
			// The context object wraps this list together with the given parent context.
			contextObject = new ProjectListContextObject(this, _parentContext);
			id = Guid.NewGuid();
		}

		#region IRepositoryObject Members

		public Guid ID
		{
			get { return id; }
		}

		public string UniqueName
		{
			get { return model.Value.Name; }
			set { T m = model.Value; m.Name = value; }
		}

		public string Description
		{
			get { return model.Value.Comment; }
			set { T m = model.Value; m.Comment = value; }
		}

		public ObjectPermissionAccess Permission
		{
			// Returns Read, Modify and Administer combined, whatever the model holds.
			get { return ObjectPermissionAccess.Read | ObjectPermissionAccess.Modify | ObjectPermissionAccess.Administer; }
		}

		public CheckStatus CheckStatus
		{
			get { return CheckStatus.Error; }
		}

		public string CheckedOutBy
		{
			get { return null; }
		}

		public bool HasNewParent
		{
			get { return false; }
		}

		public bool IsDeleted
		{
			get { return false; }
		}

		public bool IsNew
		{
			get { return false; }
		}

		public bool IsModified
		{
			get { return model.IsModified(); }
		}

		public abstract bool IsVariable
		{
			get;
		}

		public abstract ListType Type
		{
			get;
		}

		public abstract List<TypedString> Columns
		{
			get;
		}

		public abstract void Copy(XmlBuilder builder, ContextObjectIDManager coManager);

		public abstract void Overwrite(XmlLoader loader, ContextObjectIDManager coManager, bool protectPosition, bool updateDependencies);

		public XmlDocument Definition
		{
			get
			{
				// Each get parses a new XmlDocument from the serialized string, so editing the
				// returned document does not change the model.
				XmlDocument def = new XmlDocument();
				def.LoadXml(model.Value.Serialize());
				return def;
			}
		}

		public string InnerDefinition
		{
			get { return model.Value.Serialize(); }
		}

		public virtual ListModel Model
		{
			get { return model.Value; }
			// The cast to T throws InvalidCastException when given a ListModel of another type.
			set { model.Value = (T)value; }
		}
		#endregion

		#region IContextObjectSupplier Members

		public IContextObject ContextObject
		{
			get { return contextObject; }
		}

		#endregion

		#region IDependencyDemander Members       
        public IEnumerable<IContextObject> Dependencies
        {
            get
            {
                List<IContextObject> dependencies = new List<IContextObject>();
                ScanDependencies(dependencies, false);
                return dependencies;
            }
        }

		public IEnumerable<IContextObject> DependenciesRecursive
		{
			get
			{
				List<IContextObject> dependencies = new List<IContextObject>();
				// A recursive scan can return to this list through lists that refer back to it,
				// which adds its own context object; Remove drops it, and the Contains check in
				// ScanDependencies keeps at most one copy.
				ScanDependencies(dependencies, true);
				dependencies.Remove(ContextObject);
				return dependencies;
			}
		}

		public void CollectDependencies(ContextObjectIDManager manager, bool recursive)
		{
			ScanDependencies2(manager, recursive);
		} 
		#endregion

		#region IObjectSaver Members

		public bool Update()
		{
			// Updating fires before the snapshot is taken and Updated fires after it, so Updated
			// handlers run before model.Update is reached; the method returns true in every case.
			if (Updating != null)
				Updating(this, EventArgs.Empty);
			backupDefinition = model.Value.Serialize();
			if (Updated != null)
				Updated(this, EventArgs.Empty);
			model.Update();
			return true;
		}

		public bool Delete()
		{
			return false;
		}

		/// <summary>
		/// Goes back to the definition of the last Update, if any.
		/// </summary>
		public bool Refresh()
		{
			if (backupDefinition != null)
				model.Value = (T)ListModel.Deserialize(backupDefinition);
			// Refreshed is raised, and true returned, whether or not a snapshot existed.
			if (Refreshed != null)
				Refreshed(this, EventArgs.Empty);
			return true;
		}

		public void UpdateDependencies(ContextObjectIDManager manager)
		{
			// The predicate accepts every property, so the scanner reports all formulas and
			// properties.
			IListModelScanner scanner = Model.GetScanner(false, delegate (ListPropertyValueType type, TypedBase property){ return true; });
			IFormulaParser parser = parent.Parent.Parent.Parent.Parent.FormulaParser;
			foreach (TypedBase f in scanner.Formulas)
			{
				IFormula formula = parser.ParseUniqueName(f.FormulaUName, ContextObject);
				// Names for which ParseUniqueName returns null are skipped. Otherwise the
				// formula's new persistent definition is written back by typed kind: Value for
				// TypedString, StringValue for TypedBool and TypedEnum; any other kind keeps its
				// text.
				if (formula != null)
				{
					formula.UpdateDependencies(manager);
					if (f is TypedString)
						(f as TypedString).Value = formula.PersistentDefinition;
                    else if (f is TypedBool)
						(f as TypedBool).StringValue = formula.PersistentDefinition;
					else if (f is TypedEnum)
						(f as TypedEnum).StringValue = formula.PersistentDefinition;
				}
			}
			foreach (ITypedProperty p in scanner.Properties)
			{
				StringIDType type = StringIDType.None;
				// Filters map to Filter IDs and Computes to ComputeList IDs. Pages map to Constant
				// IDs only when the list type has the String flag. The continue statements move on
				// to the next property rather than leaving the switch.
				switch (p.Type)
				{
					case ListPropertyValueType.Filters:
						type = StringIDType.Filter;
						break;
					case ListPropertyValueType.Pages:
						type = StringIDType.Constant;
						if (!(Type.HasFlag( ListType.String )) )
							continue;
					break;
					case ListPropertyValueType.Computes:
						type = StringIDType.ComputeList;
						break;
					default:
						continue;
				}
				string Column = p.Property.Caption;
				// manager.Update may rewrite the caption through the ref argument; when it returns
				// true, the new caption replaces the property value.
				if(manager.Update(type, ref Column))
					(p.Property as TypedString).Value = Column;
			}
		}
		#endregion

		public IPickedMembers PickedMembers
		{
			get { return pickedMembers; }
			set { pickedMembers = value; }
		}

		protected CalculationParameters CreateCalculationParameters()
		{
			CalculationParameters parameters = new CalculationParameters();
			// HasCalculations is set only when this list also implements ILocalServerOlapList and
			// has a calculated hierarchy. In that case it is true only if the server capabilities
			// allow calculations and the hierarchy holds at least one calculation.
			IHierarchy metaObject = ((this as ILocalServerOlapList) != null) ? (this as ILocalServerOlapList).GetCalcedHierarchy() : null;
			if (((this as ILocalServerOlapList) != null) && (metaObject != null))
			{
				if (metaObject.Parent.Parent.Parent.Capabilities.HasCalculations)
				{
					parameters.HasCalculations = metaObject.Calculations.Count > 0;
				}
				else
				{
					parameters.HasCalculations = false;
				}
			}

			// Pick-list members are passed only when a picked-members object is set and it reports
			// IsPickList.
			if (PickedMembers != null && PickedMembers.IsPickList)
				parameters.PickListMembers = PickedMembers.ToArray();
			return parameters;
		}
	}
}
