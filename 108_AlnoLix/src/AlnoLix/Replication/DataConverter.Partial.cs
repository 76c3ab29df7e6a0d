using System;
using System.Data;
using AlnoLix.Tools;
using AlnoLix.Tools.Exceptions;
using AlnoLix.Data;
using AlnoLix.Security;
using AlnoLix.ValueConvert ;
using AlnoLix.Tools.Config;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Handle database type specific data conversions
    /// </summary>
    public class DataConverter
    {
        /// <summary>
        /// The direction is fixed once in the constructor, and every conversion method branches on
        /// it instead of on the value being converted.
        /// </summary>
        private enum ConversionDirection { NoConversion, OracleToSQL, SQLToOracle }
        private ConversionDirection m_ConvDir;
        private AlnoLix.Tools.Configuration.DatabaseProviderType m_TargetType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="source">Source database type </param>
        /// <param name="target">Target database type </param>
        /// <remarks>
        /// </remarks>
        public DataConverter(AlnoLix.Tools.Configuration.DatabaseProviderType source, AlnoLix.Tools.Configuration.DatabaseProviderType target)
        {
            // Any source other than SQL Server that differs from the target is treated as Oracle,
            // so a pair of two different non-SQL providers would still get Oracle to SQL
            // conversion.
            if (source == target)
                m_ConvDir = ConversionDirection.NoConversion;
            else if (source == AlnoLix.Tools.Configuration.DatabaseProviderType.MsSQLServer)
                m_ConvDir = ConversionDirection.SQLToOracle;
            else
                m_ConvDir = ConversionDirection.OracleToSQL;

            // The target type is kept apart from the direction because parameter naming depends
            // only on the target, even when no conversion is needed.
            m_TargetType = target;
        }

        /// <summary>
        /// Convert source column data to target column data type
        /// </summary>
        /// <param name="targetCol">Target column data column </param>
        /// <param name="sourceValue">Source column value </param>
        /// <returns>Column value converted</returns>
        /// <remarks>
        /// </remarks>
        public object ConvertedValue(DataColumn targetCol, object sourceValue)
        {
            //no data conversion needed
            if (this.m_ConvDir == ConversionDirection.NoConversion)
                return sourceValue;

            //convert
            object convertedValue = sourceValue;
            
            // SQL to Oracle switches on the runtime type of the source value, so a DBNull source
            // is never matched and passes through unchanged; a null source reference would throw
            // here.
            if (m_ConvDir == ConversionDirection.SQLToOracle)       //SQL to Oracle
            {
                switch(sourceValue.GetType().ToString ())
                {
                    // guid->char(32)
                    case "System.Guid":
                        // A Guid becomes its hyphenated string in upper case, for example 36
                        // characters such as "0A1B...-..."; any code comparing these keys must use
                        // the same upper-case form.
                        convertedValue = sourceValue.ToString().ToUpper();
                        break;

                    case "System.Boolean":
                        // Booleans are stored on the Oracle side as a single char, '1' for true
                        // and '0' for false.
                        convertedValue = (bool)sourceValue ? '1' : '0';
                        break;
                }
            }
            else           //Oracle to SQL
            {
                // Oracle to SQL switches on the target column type instead, because Oracle values
                // arrive as strings or numbers and only the column tells whether a bool or Guid is
                // expected.
                switch (targetCol.DataType.ToString())
                {
                    // Only the exact text "0" maps to false; any other non-null value, including
                    // "N" or an empty string, becomes true.
                    case "System.Boolean":
                        if (sourceValue != System.DBNull.Value)
                            convertedValue = sourceValue.ToString() == "0" ? false : true;
                        break;

                    // char(32)->guid
                    case "System.Guid":
                        // DBNull is passed through untouched; any non-null value must parse as a
                        // Guid or the constructor throws.
                        if (sourceValue != System.DBNull.Value)
                            convertedValue = new Guid(sourceValue.ToString());
                        break;
                }
            }

            // Values of any other type, and every value whose type matched no case, are returned
            // as they came in.
            return convertedValue;
        }

        /// <summary>
        /// Return target database specific parmeter placeholder
        /// </summary>
        /// <param name="columnName">Parameter name - may be unused</param>
        /// <param name="columnPosition">Parameter position in query (0-based)</param>
        /// <returns>Parameter name</returns>
        /// <remarks>
        /// </remarks>
        public string TargetParameterName(string columnName, int columnPosition)
        {
            //assume that source is always SQL format
            if (this.m_TargetType == AlnoLix.Tools.Configuration.DatabaseProviderType.MsSQLServer)
                return "@" + columnName;
            else
                return string.Format(":{0}", columnPosition + 1);
        }

        /// <summary>
        /// Return valid target database specific guid value
        /// </summary>
        /// <param name="sourceGuid">Input guid string</param>
        /// <returns>Valid guid value for target database</returns>
        /// <remarks>
        /// </remarks>
        public string ConvertGuid(string sourceGuid)
        {
            // Oracle to SQL only upper-cases the text, while the other directions reparse it so an
            // invalid Guid string throws; reparsing yields the standard lower-case hyphenated
            // form.
            if (this.m_ConvDir == ConversionDirection.OracleToSQL)
                return sourceGuid.ToUpper();
            else
                return new System.Guid(sourceGuid).ToString();
        }

        /// <summary>
        /// Return guid value in format suitable for input to source database
        /// </summary>
        /// <param name="targetGuid">Guid from target database</param>
        /// <returns>Valid guid for source database</returns>
        /// <remarks>
        /// </remarks>
        public object ConvertGuidToSource(string targetGuid)
        {
            // This reverses the direction of ConvertedValue for Guids: SQL sources get a Guid
            // object back, Oracle sources get upper-case text, and with no conversion the string
            // is returned as given.
            if (m_ConvDir == ConversionDirection.SQLToOracle)
                return new Guid(targetGuid);
            else if (m_ConvDir == ConversionDirection.OracleToSQL)
                return targetGuid.ToUpper();
            else
                return targetGuid;
        }

    }
}
