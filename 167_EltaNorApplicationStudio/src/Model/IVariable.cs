using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Defines the means and methods of a report catalog object.
	/// </summary>
	public interface IVariable
	{
		Guid ID { get; }

		string Name { get; set; }

		string Description
		{
			get;set;
		}

		/// <summary>
		/// Kept as a plain string, so callers parse it into the type they need.
		/// </summary>
		string DefaultValue { get; set; }

		string Value { get; set; }

		bool IsPersistent { get; set; }

		bool IsSystem { get; }

		ObjectPermissionAccess Permission { get; }

		bool Update();

		bool Refresh();

		event EventHandler<VariableEventArgs> ValueChanged;
	}
}
