/*
 * Builds the variable-related tree objects through virtual methods that a subclass can override to
 * return derived types. It covers project variables, their role values and their values, each with
 * an item, a collection, a history record and a history collection. Items get a DataCollectionBase
 * parent, collections and history records a DataObjectBase parent, and history collections none.
 * Every method passes its arguments straight to the matching constructor and adds no logic of its
 * own.
 */
namespace AlnoLix.Tree
{
    public class ClassFactoryVariable
    {
        /// <summary>
        /// Protected internal, so instances come only from this assembly or from subclasses.
        /// </summary>
        protected internal ClassFactoryVariable()
        {
        }

        protected internal virtual ProjectVariable CreateProjectVariable(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectVariable(Parent, ReadOnly);
        }

        protected internal virtual ProjectVariables CreateProjectVariables(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectVariables(Parent, ReadOnly);
        }

        protected internal virtual ProjectVariableHistory CreateProjectVariableHistory(DataObjectBase Parent)
        {
            return new ProjectVariableHistory(Parent);
        }

        /// <summary>
        /// Returns a parentless collection; unlike the item and collection methods it takes no
        /// parent or read-only flag.
        /// </summary>
        protected internal virtual ProjectVariableHistories CreateProjectVariableHistories()
        {
            return new ProjectVariableHistories();
        }

        /// <summary>
        /// Role values follow the same four-method pattern as variables; overriding the method for
        /// one kind leaves the others unchanged.
        /// </summary>
        protected internal virtual ProjectVariableRoleValue CreateProjectVariableRoleValue(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectVariableRoleValue(Parent, ReadOnly);
        }

        protected internal virtual ProjectVariableRoleValues CreateProjectVariableRoleValues(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectVariableRoleValues(Parent, ReadOnly);
        }

        protected internal virtual ProjectVariableRoleValueHistory CreateProjectVariableRoleValueHistory(DataObjectBase Parent)
        {
            return new ProjectVariableRoleValueHistory(Parent);
        }

        protected internal virtual ProjectVariableRoleValueHistories CreateProjectVariableRoleValueHistories()
        {
            return new ProjectVariableRoleValueHistories();
        }

        protected internal virtual ProjectVariableValue CreateProjectVariableValue(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectVariableValue(Parent, ReadOnly);
        }

        protected internal virtual ProjectVariableValues CreateProjectVariableValues(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectVariableValues(Parent, ReadOnly);
        }

        protected internal virtual ProjectVariableValueHistory CreateProjectVariableValueHistory(DataObjectBase Parent)
        {
            return new ProjectVariableValueHistory(Parent);
        }

        protected internal virtual ProjectVariableValueHistories CreateProjectVariableValueHistories()
        {
            return new ProjectVariableValueHistories();
        }
    }
}
