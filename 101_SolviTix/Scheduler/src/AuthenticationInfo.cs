using System;
using System.Runtime.Serialization;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>
    /// The account a catalog or job logs in with: Guid.Empty for the repository's own users, else
    /// the SSO provider type; the password is stored encrypted.
    /// </summary>
    [DataContract]
    public class AuthenticationInfo
    {
        public AuthenticationInfo()
        {
        }

        public AuthenticationInfo(Guid authenticationSystem, string userName, string password)
        {
            this.AuthenticationSystem = authenticationSystem;
            this.UserName = userName;
            this.Password = password;
        }

        [DataMember]
        public Guid AuthenticationSystem { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
