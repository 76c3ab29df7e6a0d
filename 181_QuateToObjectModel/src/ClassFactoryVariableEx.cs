/*
 * Plugs extended types into the variable factory for the variable collection, each variable, its
 * values and its role values. Every override ignores readOnly and builds from the parent alone.
 */
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	sealed class ClassFactoryVariableEx : ClassFactoryVariable
	{
		protected override ProjectVariables CreateProjectVariables(DataObjectBase parent, bool readOnly)
		{
			return new ProjectVariablesEx(parent);
		}

		protected override ProjectVariable CreateProjectVariable(DataCollectionBase parent, bool readOnly)
		{
			return new ProjectVariableEx(parent);
		}

		protected override ProjectVariableValue CreateProjectVariableValue(DataCollectionBase parent, bool readOnly)
		{
			return new ProjectVariableValueEx(parent);
		}

		protected override ProjectVariableRoleValue CreateProjectVariableRoleValue(DataCollectionBase parent, bool readOnly)
		{
			return new ProjectVariableRoleValueEx(parent);
		}
	}
}
