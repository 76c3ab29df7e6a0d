/*
 * Maps each OlapSchemaType value to the XMLA request-type string that names its schema rowset, and
 * holds string constants for authentication-type values. The class cannot be instantiated, and its
 * one method is static.
 */
using EltaNor.DatabaseInterfaces.ODBO;
using System;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Definitions of various things in Xmla like request and schema types
    /// </summary>
    internal class Definitions
    {
        private const string SESSIONS_NOT_SUPPORTED = "SESSIONS_NOT_SUPPORTED";
        public const string AUTHENTICATION_TYPE_TICKET = "UseTicketAuthentication";
        public const string AUTHENTICATION_TYPE_WINDOWS = "UseWindowsAuthentication";

        /// <summary>
        /// The private constructor leaves the class usable only through its constants and static
        /// method.
        /// </summary>
        private Definitions() { }


        /// <summary>
        /// Gets the schema name for the requested schema type
        /// </summary>
        /// <exception cref="NotSupportedException"></exception>
        public static string getSchemaName(OlapSchemaType schema)
        {
            // Example: Cubes yields "MDSCHEMA_CUBES". Catalogs is the one entry with the DBSCHEMA
            // prefix, and SapVariables has neither prefix.
            switch (schema)
            {
                case OlapSchemaType.Catalogs: return "DBSCHEMA_CATALOGS";
                case OlapSchemaType.Cubes: return "MDSCHEMA_CUBES";
                case OlapSchemaType.Dimensions: return "MDSCHEMA_DIMENSIONS";
                case OlapSchemaType.Hierarchies: return "MDSCHEMA_HIERARCHIES";
                case OlapSchemaType.Levels: return "MDSCHEMA_LEVELS";
                case OlapSchemaType.Measures: return "MDSCHEMA_MEASURES";
                case OlapSchemaType.Properties: return "MDSCHEMA_PROPERTIES";
                case OlapSchemaType.Sets: return "MDSCHEMA_SETS";
                case OlapSchemaType.Members: return "MDSCHEMA_MEMBERS";
                case OlapSchemaType.KPIs: return "MDSCHEMA_KPIS";
                case OlapSchemaType.XmlRequest: return "MDSCHEMA_XMLREQUEST";
                case OlapSchemaType.SapVariables: return "SAP_VARIABLES";
                // Reached by any value without a case, including integers cast to the enum. The
                // message uses the enum's ToString, so such integers appear as numbers.
                default: throw new NotSupportedException(schema.ToString() + " is not a valid SchemataType");
            }
        }


    }
}
