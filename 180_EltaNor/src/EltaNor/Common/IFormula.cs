using System.Collections.Generic;

namespace EltaNor.Common
{
    /// <summary>
    /// A parsed formula, available both in localized and in persistent notation.
    /// </summary>
    public interface IFormula
    {
        // Gets the formula in the localized notation
        string LocalizedDefinition { get; }

        // Gets the formula in persistent notation
        string PersistentDefinition { get; }

        // Returns all dependencies of this formula
        IEnumerable<IContextObject> Dependencies { get; }

        // specify a ContextObjectIDManager if the updates should be followed
        void UpdateDependencies(ContextObjectIDManager coManager);
    }
}
