using System;
using System.Runtime.Serialization;
using System.Security.Principal;




namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Represents a class holding information for database authentication via Windows login.
    /// </summary>
    [Serializable]
    [DataContract]
    public class WindowsAuthentication : DatabaseAuthentication
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsAuthentication"/> class.
        /// </summary>
        public WindowsAuthentication() : base(WindowsIdentity.GetCurrent().Name)
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsAuthentication"/> class.
        /// </summary>
        /// <param name="userIdentity">The user identity.</param>
        public WindowsAuthentication(string userIdentity) : base(userIdentity)
        {
        }
        

        /// <summary>
        /// Gets the authentication mode for this instance.
        /// </summary>
        /// <value>
        /// The <see cref="AuthenticationMode">authentication mode</see> for this instance.
        /// </value>
        public override AuthenticationMode AuthenticationMode
        {
            // The mode is fixed by the type and not stored, so it needs no serialization.
            get { return Schema.AuthenticationMode.Windows; }
        }
    }
}
