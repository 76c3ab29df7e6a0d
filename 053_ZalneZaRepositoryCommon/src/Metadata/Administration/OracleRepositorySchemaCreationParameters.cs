using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ZalneZa.Common.Utils;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
    /// <summary>
    /// This class contains several properties used as input parameter for setup tool.
    /// </summary>
    [DataContract]
    public class OracleRepositorySchemaCreationParameters : RepositorySchemaCreationParameters
    {
        /// <summary>
        /// System user password - used temporarily
        /// </summary> 
        public string SystemPassword
        {
            get
            {
                // Values are held in SecuredValue wrappers, and those wrappers rather than these
                // properties are the serialized members.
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
        [StringLength(int.MaxValue, MinimumLength = 1, ErrorMessage = "SystemUser must be set.")]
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
        /// Gets or sets a value indicating whether existing tablespace can be used.
        /// </summary>
        [DataMember]
        public bool UseExistingTablespace { get; set; }

        /// <summary>
        /// Gets or sets Tablespace where the schema user will be created.
        /// </summary>
        [StringLength(int.MaxValue, MinimumLength = 1, ErrorMessage = "Tablespace must be set.")]
        [DataMember]
        public string Tablespace { get; set; }

        /// <summary>
        /// Serialized under the public property name so the wire contract reads SystemUser even
        /// though the member is a private field.
        /// </summary>
        [DataMember(Name = "SystemUser")]
        private SecuredValue<string> _systemUser = new SecuredValue<string>();

        [DataMember(Name = "SystemPassword")]
        private SecuredValue<string> _systemPassword = new SecuredValue<string>();
    }
}
