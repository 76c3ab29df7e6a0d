using System;
using System.Collections.Generic;


namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// DefaultValue is read through the accessor matching its Type. Any other accessor throws
	/// InvalidOperationException, and List values come through Element.
	/// </summary>
	public interface IReportParameter
	{
		/// <summary>
		/// An unique identifier for the parameter.
		/// </summary>
		string UniqueName { get; }

		/// <summary>
		/// The localized name of the parameter.
		/// </summary>
		string DisplayName { get; }

		/// <summary>
		/// The localized description of the parameter.
		/// </summary>
		string Description { get; }

		/// <summary>
		/// The value type of the report parameter.
		/// </summary>
		DataType ValueType { get; }

		/// <summary>
		/// A read-only property indicating whether the report user can modify
		/// the parameter.
		/// </summary>
		bool IsFixed { get; }

		/// <summary>
		/// Indicates whether the parameter must be instantiated before a report
		/// is rendered.
		/// </summary>
		bool IsRequired { get; }

		/// <summary>
		/// Provides the default value for the report parameter.
		/// </summary>
		ParameterTypedValue DefaultValue { get; }

		/// <summary>
		/// Returns all possible values of the parameter.
		/// </summary>
		List<ParameterTypedValue> GetAllowedValues();
	}
}
