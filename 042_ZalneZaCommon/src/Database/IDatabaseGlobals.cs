/*
 * Provider-specific SQL helpers: timestamp command text, parameter marks, and value formatting and
 * conversion, with settable default option flags. Passing null options differs from passing None.
 */
namespace ZalneZa.Common.Database
{
  public interface IDatabaseGlobals
  {
    string TimestampCommand();
    string AddParameterMark(string parameterName);

    FormattingOptions DefaultFormattingOptions { get; set; }
    ConversionOptions DefaultConversionOptions { get; set; }

    string FormatValue(object value, FormattingOptions? options = null);
    object ConvertValue(object value, ConversionOptions? options = null);
  }
}
