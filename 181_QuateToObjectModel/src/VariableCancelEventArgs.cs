/*
 * Event data pairing a variable with a proposed new value. Handlers can set the inherited Cancel
 * flag, and only this assembly can construct it.
 */
using System.ComponentModel;

namespace QuateTo.ObjectModel
{
	public sealed class VariableCancelEventArgs : CancelEventArgs
	{
		private IVariable variable;
		private string newValue;

		internal VariableCancelEventArgs(IVariable _variable, string _newValue)
		{
			this.variable = _variable;
			this.newValue = _newValue;
		}

		public IVariable Variable
		{
			get
			{
				return this.variable;
			}
		}

		public string NewValue
		{
			get
			{
				return this.newValue;
			}
		}
	}
}
