using System;
using System.Data;

using AlnoLix.Tools.Configuration;
using AlnoLix.ServerAPI;

namespace AlnoLix.Replication
{
    #region DataConverter Class

    public class DataConverter
    {
        #region Enum Definitions

        private enum ConversionDirection
        {
            NoConversion, OracleToSQL, SQLToOracle
        };

        #endregion Enum Definitions

        #region Private Fields

        private ConversionDirection m_ConvDir;
        private DatabaseProviderType m_TargetType ;

        #endregion Private Fields

        #region Constructor

        public DataConverter(DatabaseProviderType source, DatabaseProviderType target)
        {
            // Equal providers mean values pass through ConvertedValue untouched; any source other
            // than MsSqlServer that differs from the target is treated as Oracle.
            if (source == target)
            {
                m_ConvDir = ConversionDirection.NoConversion;
            }
            else if (source == DatabaseProviderType.SqlServer2000)
            {
                m_ConvDir = ConversionDirection.SQLToOracle;
            }
            else
            {
                m_ConvDir = ConversionDirection.OracleToSQL;
            }

            m_TargetType = target;
        } //constructor

        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// This method takes the original field (sourceValue) value and converts it to the type associated with the target Column (targetCol) type.
        /// Conversion happens one way - the corrected value is returned.
        /// </summary>
        /// <param name="sourceValue">The Original field value of the source field</param>
        /// <param name="targetCol">The DataColumn of the target of interest</param>
        /// <returns>an object that is a clone of the source value or the value after conversion to the type used by thr target schema</returns>
        /// <remarks>it is referenced by DR card in EDW documentation</remarks>
        public object ConvertedValue(DataColumn targetCol, object sourceValue)
        {
            if (m_ConvDir == ConversionDirection.NoConversion)
            {
                return sourceValue ;
            }

            object result = sourceValue;

            if (m_ConvDir == ConversionDirection.SQLToOracle)
            {
            //from SQL to Oracle:

                //first make sure the object passed in is part of any of the allowed SQL types:
                //(Other type cannot map to an oracle type.)
                string sourceType = sourceValue.GetType().ToString(); //e.g. System.String
                switch (sourceType)
                {
                    case "System.DBNull":
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                    case "System.Decimal":
                    case "System.Double":
                    case "System.DateTime":
                    case "System.Byte[]":
                    case "System.Single":
                        //nothing to do, it's allowed
                        break;

                    case "System.Guid":
                        // Guid.ToString gives the lowercase "D" form with hyphens, so ToUpper
                        // produces e.g. "0A1B...-..." in uppercase hex; Oracle receives the guid
                        // as text, not as a Guid.
                        result = sourceValue.ToString().ToUpper();
                        break;

                    case "System.String":
                    {
                        // Both null and "" become DBNull here, and the Oracle to SQL branch turns
                        // DBNull back into "" for string columns, so an empty string survives a
                        // round trip as empty.
                        if (String.IsNullOrEmpty((string) sourceValue))
                        {
                            result = DBNull.Value;
                        }
                        break;
                    }
                    case "System.Boolean":
                        {
                            // The bool travels as a char, '1' for true and '0' for false; the
                            // Oracle to SQL branch reads it back by comparing ToString with "1".
                            result = ((bool)sourceValue)? '1' : '0';
                        }
                        break;

                    default:
                        {
                            //it should never get here, but if we get some unexpecte type, return NULL as a safety fall-back.
                            result = DBNull.Value;
                        }
                        break;
                } //switch

            } //from SQL to Oracle
            else
            {
            //from Oracle to SQL:

                result = sourceValue; //start with initial value

                // In this direction the switch keys on the target column type, not the source
                // value type, so a value that does not match its column is passed through
                // unchanged for the listed types.
                string targetType = targetCol.DataType.ToString() ; //e.g. System.String

                if (m_ConvDir == ConversionDirection.OracleToSQL) //this is true but the if was not collapsed in case of the future expansion
                {
                    switch (targetType)
                    {
                        //all the cases we accept should match corrsponding cases in SQLToOracleMethod:
                        //anynthing else will be trreated as a fall-back.
                        case "System.DBNull":
                        case "System.Int16":
                        case "System.Int32":
                        case "System.Int64":
                        case "System.Decimal":
                        case "System.Double":
                        case "System.Single": 
                        case "System.DateTime":
                        case "System.Byte[]":
                        {
                            break; //nothing to do - they are compatible
                        }

                        case "System.Guid":
                        {
                            //no need to do anything: just make sure it's not a special case of DBNull
                            if (sourceValue != DBNull.Value)
                            {
                                // Parsing goes through ToString so both a string and a Guid source
                                // value are accepted; a string that is not in guid format throws
                                // FormatException.
                                result = new System.Guid(sourceValue.ToString());
                            }
                            break;
                        }

						case "System.String":
							{
								if (result == DBNull.Value)
								{
									result = string.Empty;
								}
								break;
							}

                        case "System.Boolean":
                        {
                            if (sourceValue != DBNull.Value)
                            {
                                // Any value other than "1", including "0", "Y" or "true", becomes
                                // false.
                                result = sourceValue.ToString() == "1" ? true : false;
                            }
                            break;
                        }

                        // Column types not listed here, such as Byte or Char, are sent as DBNull,
                        // so their data is dropped rather than copied.
                        default:
                        {
                            //ok, we may have an unknown type
                            result = DBNull.Value;
                            break;
                        }
                    } //switch on the target Type of column
                } //if from Oracle to SQL

            } //from Oracle to SQL

            return result;
        }//ConvertedValue

        /// <summary>
        /// returns the string representation of the parameter name for this column in the target database:
        /// "@" followed by the column name for SQL, or ":" followed by the one-based column position otherwise.
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        /// <param name="columnPosition">The zero-based position of the column</param>
        /// <returns>the parameter name used by the target database</returns>
        public string TargetParameterName(string columnName, int columnPosition)
        {
            // SQL Server binds by name, Oracle by ":n" position; for columnPosition 0 the Oracle
            // name is ":1", so positions must match the order parameters are added.
            string result = m_TargetType == DatabaseProviderType.SqlServer2000 ? "@" + columnName :
                string.Format(":{0}", columnPosition + 1);
            return result;
        }

        /// <summary>
        /// Converts the string representation of the guid id to its target type and return it as a value of Object type that can be bound to the SQL parameter value.
        /// If nothing needs to be converted, it is completely unchanged.
        /// </summary>
        /// <param name="sourceGuid">the string representation (guid ) in the format of the particular database formatted by database neutral DWProviderAPI</param>
        /// <returns>string representation of guid in SQL and Oracle provider format</returns>
        public string ConvertGuid(string sourceGuid)
        {
            // Outside OracleToSQL the string is reparsed to normalise it to the hyphenated form,
            // uppercased for SQLToOracle to match ConvertedValue and lowercase otherwise, which
            // throws if sourceGuid is not a guid; for OracleToSQL it is only uppercased.
            string result = m_ConvDir == ConversionDirection.SQLToOracle ? new System.Guid(sourceGuid).ToString().ToUpper() :
                m_ConvDir != ConversionDirection.OracleToSQL ? new System.Guid(sourceGuid).ToString() : sourceGuid.ToUpper() ;

            return result;
        }

        /// <summary>
        /// Converts the string representation of the guid id to its target type and return it as a value of Object type that can be bound to the SQL parameter value.
        /// If nothing needs to be converted, it is completely unchanged.
        /// </summary>
        /// <param name="targetGuid">the string representation of guid in the format of the particular database provider</param>
        /// <returns>the same value but in the format of database neutral DWProviderAPI</returns>
        public object ConvertGuidToSource(string targetGuid)
        {
            // NoConversion returns the string as given, OracleToSQL returns it uppercased, and
            // SQLToOracle returns a boxed Guid, so callers must accept either a string or a Guid.
            object result = m_ConvDir == ConversionDirection.OracleToSQL ? targetGuid.ToUpper() :
                                m_ConvDir == ConversionDirection.SQLToOracle ? new System.Guid(targetGuid) : targetGuid;
            return result;
        }

        #endregion Public Methods

    } //class DataConverter

    #endregion class DataConverter

} //namespace AlnoLix.Replication
