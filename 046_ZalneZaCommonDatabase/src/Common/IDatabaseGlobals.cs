using System.Data.Common;
using ZalneZa.Common.Database.Exceptions;

namespace ZalneZa.Common.Database.Common
{
    /// <summary>
    /// Utilities specific for this database provider.
    /// </summary>
    public interface IDatabaseGlobals
    {
        /// <summary>
        /// Command text for get the datetime of the server
        /// </summary>
        string TimestampCommand();

        /// <summary>
        /// Adds the parameter mark.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        string AddParameterMark(string parameterName);

        /// <summary>
        /// Gets or sets the default value formatting options.
        /// </summary>
        /// <value>
        /// The default formatting options.
        /// </value>
        FormattingOptions DefaultFormattingOptions { get; set; }

        /// <summary>
        /// Gets or sets the default value conversion options.
        /// </summary>
        /// <value>
        /// The default conversion options.
        /// </value>
        ConversionOptions DefaultConversionOptions { get; set; }

        /// <summary>
        /// Formats the value.
        /// </summary>
        /// <param name="value">Value to format.</param>
        /// <param name="options">Formatting options.</param>
        string FormatValue(object value, FormattingOptions? options = null);

        /// <summary>
        /// Converts a value to the form the provider stores. A null options argument means
        /// DefaultConversionOptions is used, so changing that property affects every call that
        /// passes no options. FormatValue, by contrast, produces literal text for a statement.
        /// </summary>
        object ConvertValue(object value, ConversionOptions? options = null);
    }
}
