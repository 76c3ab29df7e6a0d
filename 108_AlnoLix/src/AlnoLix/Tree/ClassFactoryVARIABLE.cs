namespace AlnoLix.Tree {

	/// <summary>
	/// This is the classfactory for classes in Namespace VARIABLE in Scope Metadata.
	/// </summary>
	public class ClassFactoryVariable {

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal ClassFactoryVariable() {
		}

		/// <summary>
		/// Factory method creating an instance of a single object of class ProjectVariable. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual ProjectVariable CreateProjectVariable(DataCollectionBase<ProjectVariable> Parent, bool ReadOnly) {
			// Objects must be made here rather than with new, so a factory override takes effect.
			return new ProjectVariable(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of a collection of class ProjectVariable. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual ProjectVariables CreateProjectVariables(DataObjectBase Parent, bool ReadOnly) {
			// A collection is given the owning object as its Parent, while a single item is given
			// its collection.
			return new ProjectVariables(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryBase for class ProjectVariable. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		protected internal virtual ProjectVariableHistory CreateProjectVariableHistory(DataObjectBase Parent) {
			// History objects take only the parent object; they have no read-only flag.
			return new ProjectVariableHistory(Parent);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryCollectionBase for class ProjectVariable. You must use this function instead of the normal constructor.
		/// </summary>
		protected internal virtual ProjectVariableHistories CreateProjectVariableHistories() {
			// History collections take no arguments here; their root and parent are set elsewhere.
			return new ProjectVariableHistories();
		}

		/// <summary>
		/// Factory method creating an instance of a single object of class ProjectVariableRoleValue. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual ProjectVariableRoleValue CreateProjectVariableRoleValue(DataCollectionBase<ProjectVariableRoleValue> Parent, bool ReadOnly) {
			// Same pattern for ProjectVariableRoleValue: single object, collection, history entry
			// and history collection.
			return new ProjectVariableRoleValue(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of a collection of class ProjectVariableRoleValue. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual ProjectVariableRoleValues CreateProjectVariableRoleValues(DataObjectBase Parent, bool ReadOnly) {
			return new ProjectVariableRoleValues(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryBase for class ProjectVariableRoleValue. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		protected internal virtual ProjectVariableRoleValueHistory CreateProjectVariableRoleValueHistory(DataObjectBase Parent) {
			return new ProjectVariableRoleValueHistory(Parent);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryCollectionBase for class ProjectVariableRoleValue. You must use this function instead of the normal constructor.
		/// </summary>
		protected internal virtual ProjectVariableRoleValueHistories CreateProjectVariableRoleValueHistories() {
			return new ProjectVariableRoleValueHistories();
		}

		/// <summary>
		/// Factory method creating an instance of a single object of class ProjectVariableValue. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual ProjectVariableValue CreateProjectVariableValue(DataCollectionBase<ProjectVariableValue> Parent, bool ReadOnly) {
			// Same pattern for ProjectVariableValue.
			return new ProjectVariableValue(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of a collection of class ProjectVariableValue. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual ProjectVariableValues CreateProjectVariableValues(DataObjectBase Parent, bool ReadOnly) {
			return new ProjectVariableValues(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryBase for class ProjectVariableValue. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		protected internal virtual ProjectVariableValueHistory CreateProjectVariableValueHistory(DataObjectBase Parent) {
			return new ProjectVariableValueHistory(Parent);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryCollectionBase for class ProjectVariableValue. You must use this function instead of the normal constructor.
		/// </summary>
		protected internal virtual ProjectVariableValueHistories CreateProjectVariableValueHistories() {
			return new ProjectVariableValueHistories();
		}
	}
}
