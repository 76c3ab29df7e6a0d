/*
 * Typed value for an export-service parameter. Its flags mark a range, described by minimum and
 * maximum values, or a list, described by Values.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IParameterValue : ITypedValue
	{
		IExportServiceParameter Parameter { get; }
		bool IsRange { get; }
		bool IsList { get; }
		ITypedValue MinimumValue { get; }
		ITypedValue MaximumValue { get; }
		ITypedValues Values { get; }
	}
}
