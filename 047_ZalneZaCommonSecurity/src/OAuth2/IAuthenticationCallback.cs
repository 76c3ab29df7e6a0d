using System;

namespace ZalneZa.Common.Security.OAuth2
{
    /// <summary>
    /// Interface for authentication callback. Implementors of this interface are
    /// responsible to launch an embedded browser window and navigate to the authorize_uri.
    /// This method should either return the response uri or throw an exception if the
    /// operation timed out.
    /// </summary>
    public interface IAuthenticationCallback
    {
        /// <summary>
        /// Shows the authentication window.
        /// </summary>
        /// <param name="startUrl">The start URL.</param>
        /// <returns></returns>
        bool ShowAuthenticationWindow(Uri startUrl);

        /// <summary>
        /// Gets the authentication response url.
        /// </summary>
        /// <returns></returns>
        Uri GetAuthenticationResponse();
    }
}
