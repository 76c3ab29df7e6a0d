/*
 * Two DataContract wrappers, one for OracleConnectionType and one for OracleDbaPrivilege, pair an
 * enum value with its display text. The single-argument constructors take the text from
 * OracleEnumsExtensions.Caption. The two-argument ones store whatever description is passed,
 * including null. Both members are serialized and have no public setters.
 */
using System.Runtime.Serialization;

namespace ZalneZa.Common.Database.Oracle
{
    /// <summary>
    /// Used in only in UI
    /// </summary>
    [DataContract]
    public sealed class OracleNetServiceConnectionType
    {
        public OracleNetServiceConnectionType(OracleConnectionType value)
        {
            Value = value;
            Description = OracleEnumsExtensions.Caption(value);
        }

        public OracleNetServiceConnectionType(OracleConnectionType value, string description)
        {
            Value = value;
            Description = description;
        }

        [DataMember]
        public OracleConnectionType Value { get; private set; }

        [DataMember]
        public string Description { get; private set; }
    }

    /// <summary>
    /// Used in only in UI
    /// </summary>
    [DataContract]
    public class OracleNetServiceDbaPrivileg
    {
        public OracleNetServiceDbaPrivileg(OracleDbaPrivilege value)
        {
            Value = value;
            Description = OracleEnumsExtensions.Caption(value);
        }

        /// <summary>
        /// The description is stored as given and is not checked against the value.
        /// </summary>
        public OracleNetServiceDbaPrivileg(OracleDbaPrivilege value, string description)
        {
            Value = value;
            Description = description;
        }

        [DataMember]
        public string Description { get; private set; }

        [DataMember]
        public OracleDbaPrivilege Value { get; private set; }
    }
}
