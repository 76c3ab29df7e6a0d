/*
 * Supplies fresh instances of the project variable object types: the variable, its role values and
 * its values. Each of these three kinds has a collection and a pair of history types. Every method
 * does a single `new` and holds no state, so there is no required call order and repeated calls
 * never share an instance. Items and history collections are created without an owner. Item
 * collections and single history entries are bound to the parent passed in.
 */
using System.Xml.Serialization;

using ZalneZa.Common;
using ZalneZa.Common.Collections;

using ZalneZa.Repository.Contracts;

using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects
{
	public class ClassFactoryVariable
	{
		/// <summary>
		/// The constructor is protected internal, so only derived factories or code in this
		/// assembly can create a factory.
		/// </summary>
		protected internal ClassFactoryVariable()
		{
		}

		#region [===============------PROJECTVARIABLE------================]

		/// <summary>
		/// All methods are virtual. An override can return a derived object so that callers of the
		/// base factory get a specialized variable type without changing their calls.
		/// </summary>
		protected internal virtual ProjectVariable CreateProjectVariable()
		{
			return new ProjectVariable();
		}

		protected internal virtual ProjectVariables CreateProjectVariables(DataObjectBase parent)
		{
			return new ProjectVariables(parent);
		}
		
		/// <summary>
		/// A single history entry needs its parent when it is constructed, while the matching
		/// history collection below takes none. The role value and value kinds repeat the same
		/// signatures. An override must match these signatures, so changing one breaks derived
		/// factories.
		/// </summary>
		protected internal virtual ProjectVariableHistory CreateProjectVariableHistory(DataObjectBase parent)
		{
			return new ProjectVariableHistory(parent);
		}

		protected internal virtual ProjectVariableHistories CreateProjectVariableHistories()
		{
			return new ProjectVariableHistories();
		}
		
		protected internal virtual ProjectVariableRoleValue CreateProjectVariableRoleValue()
		{
			return new ProjectVariableRoleValue();
		}

		protected internal virtual ProjectVariableRoleValues CreateProjectVariableRoleValues(DataObjectBase parent)
		{
			return new ProjectVariableRoleValues(parent);
		}
		
		protected internal virtual ProjectVariableRoleValueHistory CreateProjectVariableRoleValueHistory(DataObjectBase parent)
		{
			return new ProjectVariableRoleValueHistory(parent);
		}

		protected internal virtual ProjectVariableRoleValueHistories CreateProjectVariableRoleValueHistories()
		{
			return new ProjectVariableRoleValueHistories();
		}
		
		protected internal virtual ProjectVariableValue CreateProjectVariableValue()
		{
			return new ProjectVariableValue();
		}

		protected internal virtual ProjectVariableValues CreateProjectVariableValues(DataObjectBase parent)
		{
			return new ProjectVariableValues(parent);
		}
		
		protected internal virtual ProjectVariableValueHistory CreateProjectVariableValueHistory(DataObjectBase parent)
		{
			return new ProjectVariableValueHistory(parent);
		}

		protected internal virtual ProjectVariableValueHistories CreateProjectVariableValueHistories()
		{
			return new ProjectVariableValueHistories();
		}

	
		#endregion
	}
}
