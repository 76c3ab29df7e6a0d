/*
 * Declares a credentials-testing contract: callers set the window, credentials and proxy as
 * properties, then TestCredentials reports a CredentialsState.
 */
namespace Ixritra.PM.Windows.Forms
{
    using System.Net;
    using System.Windows.Forms;
   
    /// <summary>
    /// The interface for Credentials Testers.
    /// </summary>
    public interface ICredentialsTester
    {
        IWin32Window ParentWindow{get; set;}
        ICredentials Credentials{get; set;}
        IWebProxy Proxy{get; set;}
        CredentialsState TestCredentials();
    }
}
