using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Carries the variable whose value changed (<see cref="IVariable.ValueChanged"/>).
	/// </summary>
	public sealed class VariableEventArgs : EventArgs
	{
		public VariableEventArgs(IVariable variable)
		{
			Variable = variable;
		}

		public IVariable Variable { get; private set; }
	}
}
