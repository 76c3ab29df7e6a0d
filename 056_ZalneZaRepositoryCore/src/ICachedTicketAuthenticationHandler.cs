using ZalneZa.Repository.Contracts.DataContracts;
using System;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Defines the interface that has to be implemented by a cached ticket authentication handler.
    /// </summary>
    public interface ICachedTicketAuthenticationHandler
    {
        /// <summary>
        /// Revalidates an existing authenticate result with the authentication cache in order to find a fitting cache item.
        /// </summary>
        /// <param name="existingAuthentication">The authentication data to search for in the cache.</param>
        /// <param name="timestamp">The timestamp to check for the user. This investigates if the passwords were changed later on which is not needed. Can be DateTime.MinValue.</param>
        AuthenticationResult Authenticate(AuthenticationResult existingAuthentication, DateTime timestamp);
    }
}
