using System.Runtime.Serialization;
using ZalneZa.Common.Utils;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
    /// <summary>
    /// This class contains several properties used as input parameter for DeleteRepository.
    /// </summary>
    [DataContract]
    [KnownType(typeof(OracleRepositorySchemaDeleteParameters))]
    public class RepositorySchemaDeleteParameters
    {
    }

    /// <summary>
    /// This class contains several properties used as input parameter for DeleteRepository.
    /// </summary>
    [DataContract]
    public class OracleRepositorySchemaDeleteParameters : RepositorySchemaDeleteParameters
    {
        /// <summary>
        /// System user password - used temporarily
        /// </summary> 
        public string SystemPassword
        {
            get
            {
                // Reads through a SecuredValue that is created at construction, so the wrapper is
                // never null after normal construction.
                return _systemPassword.Value;
            }

            set
            {
                _systemPassword.Value = value;
            }
        }

        /// <summary>
        /// System user name - used temporarily
        /// </summary>
        public string SystemUser
        {
            get
            {
                return _systemUser.Value;
            }

            set
            {
                _systemUser.Value = value;
            }
        }

        /// <summary>
        /// The Name keeps the wire member as SystemUser; renaming the field alone does not change
        /// the contract.
        /// </summary>
        [DataMember(Name = "SystemUser")]
        private SecuredValue<string> _systemUser = new SecuredValue<string>();

        /// <summary>
        /// Holds the password in a SecuredValue; the SystemPassword property is not itself a data
        /// member.
        /// </summary>
        [DataMember(Name = "SystemPassword")]
        private SecuredValue<string> _systemPassword = new SecuredValue<string>();
    }
}
