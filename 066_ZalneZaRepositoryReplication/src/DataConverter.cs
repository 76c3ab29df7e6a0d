using System;
using System.Data;
using ZalneZa.Common.Database;

namespace ZalneZa.Repository.Replication
{
    /// <summary>
    /// Datenkonvertierung bei Replikation mit unterschiedlichen Datenbanktypen    
    /// </summary>
    /// <remarks>Eine Konvertierung kann immer nur in eine Richtung stattfinden (entweder SQL nach Oracle oder Oracle nach SQL).
    /// <br/>
    /// Während der Konvertierung SQL nach Oracle wird ein bit-Wert zu einem Zeichen '1' bzw. '0' und 
    /// ein Guid-Wert zu seiner Zeichenkette in Großbuchstaben umgewandelt.
    /// <br/>
    /// Während der Konvertierung Oracle nach SQL wird für bit-Zielspalten der Wert "1" zu true, jeder andere zu false,
    /// und für Guid-Zielspalten die Zeichenkette in eine Guid umgewandelt.
    /// </remarks>
    internal  class DataConverter
    {
        #region Nested Type definitions 
        /// <summary>
        /// Konvertierungsrichtung
        /// </summary>
        private enum ConversionDirection
        {
            /// <summary>
            /// Keine Konvertierung
            /// </summary>
            NoConversion = 0,
            /// <summary>
            ///  conversion from Oracle to SQL
            /// </summary>
            OracleToSQL = 1,
            /// <summary>
            /// Conversion from SQL to oracle 
            /// </summary>
            SQLToOracle = 2
        }

        #endregion 
        
        #region Private Variablen 
        /// <summary>
        /// Konvertierungsrichtung
        /// </summary>
        private ConversionDirection m_ConvDir;
        /// <summary>
        /// ProviderTyp der Zieldatenbank
        /// </summary>
        /// <remarks>Wird für die Bildung der Parameternamen auf der Targetseite benötigt.</remarks>
        private ProviderType m_TargetType;

        #endregion 
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="source">Datenbanktypus des Quellsystems.</param>
        /// <param name="target">Datenbanktypus des Zielsystems.</param>
        public DataConverter(ProviderType source, ProviderType target)
        {
            if (source == target)
            {
                m_ConvDir = ConversionDirection.NoConversion;
            }
            else if (source == ProviderType.SqlServer)
            {
                // Any pair with a SQL Server source and a different target counts as SQL to
                // Oracle; every other mismatch counts as Oracle to SQL.
                m_ConvDir = ConversionDirection.SQLToOracle;
            }
            else
            {
                m_ConvDir = ConversionDirection.OracleToSQL;
            }
            // The target type alone decides the parameter name style.
            m_TargetType = target;
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Liefert den konvertierten Wert
        /// </summary>
        /// <param name="targetCol">Targetspalte, in welche der Wert zu setzen ist.</param>
        /// <param name="sourceValue">Wert, der in targetCol einzutragen ist.</param>
        /// <returns>Korrigierter Wert.</returns>
        /// <remarks>Bei SQL nach Oracle wird nach dem Typ des Quellwertes, sonst nach dem Datentyp der Zielspalte unterschieden.</remarks>
        public object ConvertedValue(DataColumn targetCol, object sourceValue)
        {
            if (m_ConvDir == ConversionDirection.NoConversion)
            {
                return sourceValue;
            }
            // Erst Quellseite wg. if switch(case Quelle)
            object val;
            if  (m_ConvDir == ConversionDirection.SQLToOracle)
            {
                val = sourceValue;
                #region case sourceValue.GetType().ToString()

                // In this direction the CLR type of the source value decides; a null reference
                // would throw here, while DBNull passes through unchanged.
                switch (sourceValue.GetType().ToString())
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
                        break;
                    case "System.Guid":
                        // Example: a Guid becomes its text with hyphens, all in upper case.
                        val = sourceValue.ToString().ToUpper();
                        break;
                    case "System.Boolean":
                        // Gives a char '1' or '0', not a string.
                        val = ((bool)sourceValue)?'1':'0';
                        break;
                    default:
                        break;
                }
                #endregion
            }
            else
            {
                //--- Sicher ist sicher
                val = sourceValue;

                #region case targetCol.DataType.ToString()

                // In this direction the column type decides, because Oracle delivers Guids and
                // booleans as text.
                switch (targetCol.DataType.ToString())
                {
                    case "System.DBNull":
                    case "System.Int16":
                    case "System.Int32":
                    case "System.Int64":
                    case "System.Decimal":
                    case "System.Double":
                    case "System.Single":
                    case "System.DateTime":
                    case "System.Byte[]":
                        break;
                    case "System.Guid":
                        if (sourceValue != DBNull.Value)
                        {
                            // Throws FormatException if the text is not a valid Guid.
                            val = new Guid(sourceValue.ToString());
                        }
                        break;
                    case "System.Boolean":
                        if (sourceValue != DBNull.Value)
                        {

                            // Only the exact text "1" becomes true; "0", "true" and any other
                            // value become false.
                            val = (sourceValue.ToString() == "1" ? true : false);
                        }
                        break;
                    default:
                        break;
                }
                #endregion
            }
            return val;
        }
               
        /// <summary>
        /// Liefert der Name der Datenbankparameter an dem entsprechenden Verbinfungsystem
        /// </summary>
        /// <param name="columnName">Spaltenname</param>
        /// <param name="columnPosition">Spaltenposition, mit Null beginnend</param>
        /// <returns>Parametername an dem Verbindungssystem als string</returns>
        public string TargetParameterName(string columnName, int columnPosition)
        {
 			if( m_TargetType == ProviderType.SqlServer )
			{
                // Example: column "Name" becomes "@Name".
                return "@" + columnName;
			}
            // Oracle parameters are numbered from 1; example: position 0 becomes ":1".
            return string.Format( ":{0}", columnPosition +1);
        }
        /// <summary>
        /// Gibt die konvertierte Version einer Guid-Zeichenkette zurück.
        /// </summary>
        /// <param name="sourceGuid">Eingangswert</param>
        /// <returns>bei Umwandlung in SQL Server Richtung uppercase, sonst über Guid neu formatiert.</returns>
        public string ConvertGuid(String sourceGuid)
        {
            if (m_ConvDir == ConversionDirection.OracleToSQL) // in SQL Server Richtung
            {
                return sourceGuid.ToUpper();
            }
            // sonst Umformatierung des Spaltenwertes über Guid
            if (m_ConvDir == ConversionDirection.SQLToOracle)
            {
                return (new System.Guid(sourceGuid)).ToString().ToUpper();
            }
            return (new System.Guid(sourceGuid)).ToString();
        }

        /// <summary>
        /// Gibt einen vom Ziel gelesenen Guid-Wert im Format der Quelle zurück
        /// </summary>
        /// <param name="targetGuid">der vom Ziel gelesene Wert</param>
        /// <returns>Guid bei Richtung SQL nach Oracle, uppercase bei Richtung Oracle nach SQL, sonst unverändert</returns>
        public object ConvertGuidToSource(String targetGuid)
        {
            if (m_ConvDir == ConversionDirection.SQLToOracle) // aus SQL Server Quelle
            {
                // Throws FormatException if the target text is not a valid Guid.
                return new Guid(targetGuid);
            }
            if (m_ConvDir == ConversionDirection.OracleToSQL)
            {
                return targetGuid.ToUpper();
            }
            return targetGuid;
        }

        #endregion
    }
}
