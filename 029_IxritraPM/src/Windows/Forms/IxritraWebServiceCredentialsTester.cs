/*
 * Checks whether a set of credentials and a proxy work against a SOAP web service, by handing them
 * to the service proxy for a while and running a test call the caller supplies. TestCredentials
 * maps the outcome to a CredentialsState. A successful call counts as valid, recognised
 * authentication failures count as invalid, and other failures are thrown. The service's own
 * Credentials, Proxy and PreAuthenticate are saved first and restored after every attempt, except
 * that a PreAuthenticate value that led to success is kept. Callers set Credentials, and
 * optionally Proxy and InvalidWhenAnonymous, before calling TestCredentials.
 */
using System;
using System.Windows.Forms;
using System.Web.Services.Protocols;
using System.Net;
using System.ComponentModel;
using Ixritra.PM.Diagnostics;	// For TraceFormat
using Ixritra.PM.Web.Services;	// For ExceptionSerialization

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// Testing credentials for a Ixritra web service is unnecessarily tortuous.
	/// Since almost all of our web services are exposed over HTTP and authenticate client
	/// credentials, we need a class to verify if a user entered a valid set of credentials.
	/// </summary>
	public class IxritraWebServiceCredentialsTester : ICredentialsTester
	{
		/// <summary>
		/// The category used for every trace line written by TestCredentials.
		/// </summary>
		private const string TraceCategory = "ConnLoginDlg";
		
		/// <summary>
		/// A user supplied callback method to actually test the credentials.
		/// </summary>
		public delegate string TestCredentialsCallback();

		/// <summary>
		/// This is a shared service proxy; TestCredentials changes its settings during a test, so
		/// other users of the same proxy see the test settings while a test runs.
		/// </summary>
		private SoapHttpClientProtocol _webService;
		/// <summary>
		/// The callback is expected to make a web call through _webService and return the user name
		/// the service reports; its result becomes FullyQualifiedUserName.
		/// </summary>
		private TestCredentialsCallback _testCredentialsMethod;
		private string _serviceName;
		/// <summary>
		/// This is set only when the callback returns, so after a failed test it still holds the
		/// value from an earlier one.
		/// </summary>
		private string _fullyQualifiedUserName;
		private IWin32Window _parentWindow;
		private bool _invalidWhenAnonymous;
		private System.Net.ICredentials _credentials;
		private System.Net.IWebProxy _proxy;

		public IxritraWebServiceCredentialsTester(SoapHttpClientProtocol webService,
			TestCredentialsCallback testCredentialsMethod, string serviceName) : this(webService, testCredentialsMethod, serviceName, null)
		{
		}

		/// <summary>
		/// A null service, callback or service name, or an empty service name, throws; parentWindow
		/// may be null.
		/// </summary>
		public IxritraWebServiceCredentialsTester(SoapHttpClientProtocol webService,
			TestCredentialsCallback testCredentialsMethod, string serviceName, IWin32Window parentWindow)
		{
			if (webService == null)
			{
				throw new ArgumentNullException("webService");
			}
			if (testCredentialsMethod == null)
			{
				throw new ArgumentNullException("testCredentialsMethod");
			}
			if (serviceName == null)
			{
				throw new ArgumentNullException("serviceName");
			}
			if (serviceName.Length == 0)
			{
				throw new ArgumentException("The service name cannot be empty.", "serviceName");
			}
				
			_webService = webService;
			_testCredentialsMethod = testCredentialsMethod;
			_serviceName = serviceName;
			_parentWindow = parentWindow;
		}

		#region ICredentialsTester Members

		public IWin32Window ParentWindow
		{
			get { return _parentWindow; }
			set { _parentWindow = value; }
		}

		/// <summary>
		/// Determines if the tester should return invalid credentials if the web service returns
		/// a result indicating that anonymous access is allowed and the current credentials have 
		/// a username of empty string.  Most of the time that will be the situation that occurs
		/// when the credentials aren't setup on the web service. 
		/// (Default is false)
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool InvalidWhenAnonymous
		{
			get { return _invalidWhenAnonymous; }
			set { _invalidWhenAnonymous = value; }
		}

		public string FullyQualifiedUserName
		{
			get { return _fullyQualifiedUserName; }
		}

		public System.Net.ICredentials Credentials
		{
			get { return _credentials; }
			set { _credentials = value; }
		}

		public System.Net.IWebProxy Proxy
		{
			get { return _proxy; }
			set { _proxy = value; }
		}

		/// <summary>
		/// Test the credentials by calling the remote web service through the supplied callback.
		/// </summary>
		/// <returns>The state of the tested credentials.</returns>
		public virtual CredentialsState TestCredentials()
		{
			// Credentials must be assigned before testing; the exception names the field.
			if ( _credentials == null )
			{
				throw new ArgumentNullException("_credentials", "No credentials were set to test.");
			}

			string userName = string.Empty;
			// Only NetworkCredential exposes a user name here. Other ICredentials types, such as a
			// CredentialCache, leave userName empty and so count as empty credentials in the
			// anonymous check.
			if (_credentials is NetworkCredential)
			{
				userName = ((NetworkCredential)_credentials).UserName;
			}
			// Save the current web service state
			ICredentials savedCredentials = _webService.Credentials;
			IWebProxy savedProxy = _webService.Proxy;
			// The finally restores this after every pass, but it is overwritten after a successful
			// call so the PreAuthenticate setting that worked is the one that remains.
			bool savedPreAuthenticateState = _webService.PreAuthenticate;

			// Loop twice only if the first time we try with PreAuthenticate=true
			bool allowPreAuthenticateRetry = false;
			// Unknown keeps the loop running; every path either sets another state, throws, or
			// continues once to retry. If PreAuthenticate starts true, a failed first pass retries
			// with it false, and a second failure is then handled normally because the flag is now
			// false.
			CredentialsState returnValue = CredentialsState.Unknown;
			while (returnValue == CredentialsState.Unknown)
			{
				try
				{
					// Give the right credentials to the web service so the ESS callback gets the right credentials
					_webService.Credentials = _credentials;
					_webService.Proxy = _proxy;
					if (allowPreAuthenticateRetry)
					{
						TraceFormat.Info("Connection error for user [" + userName + "] with PreAuthenticate=true, retrying with PreAuthenticate=false.", TraceCategory);
						_webService.PreAuthenticate = false;
					}

					// An exception thrown by the callback is sorted by the catch blocks below.
					_fullyQualifiedUserName = _testCredentialsMethod();
					
					_fullyQualifiedUserName = _testCredentialsMethod();

					// This is captured after success so the finally keeps the working value, for
					// example false after a retry.
					savedPreAuthenticateState = _webService.PreAuthenticate;

					returnValue = CredentialsState.ValidCredentials;

					// An empty name returned and an empty name sent mean the call probably went
					// through anonymously; this counts as valid unless InvalidWhenAnonymous is
					// set.
					if ( (_fullyQualifiedUserName == string.Empty) && ( userName == string.Empty ) )
					{
						// For whatever strange reason, someone changed credential caching so that 
						// logging in with Test/Test worked even when the web service wasn't setup
						// to have windows authentication, so it passed anonymous access.  Now
						// the credentials won't work if the web service doesn't setup windows authentication 
						// or accept anonymous credentials.
						// It's almost optimal to show that the credentials are not valid, but there are
						// rare situations when this is valid.  That is one webservice that gets called,
						// authenticates the client using server-to-server credentials, where the client
						// has no credentials and then passes those credentials (emtpy credentials = empty string userName)
						// to another web service that allows anonymous access.  The likelyhood of that
						// is slim and most of the time a user entering empty credentials means that
						// the web service isn't configured to have windows authentication
						// and instead has anonymous access allowed.
						TraceFormat.Info("Detected web service has anonymous authentication enabled.", TraceCategory);
						if (_invalidWhenAnonymous)
						{
							returnValue = CredentialsState.InvalidCredentials;
							TraceFormat.Info("Web service has anonymous authentication, but current credentials have empty userName.", TraceCategory);
						}
					}
					else
					{
						TraceFormat.Info("Credentials worked for user [" + userName + "].", TraceCategory);
					}
				}
				catch (SoapException soapException)
				{
					// If WebService is anonymous then the surrogate get used and This exception will 
					// be triggered on the web call to the method passed in for testing the credentials
					if (_webService.PreAuthenticate)
					{
						// On a first failure with PreAuthenticate on, the finally still restores
						// the state, and then the next pass turns PreAuthenticate off.
						allowPreAuthenticateRetry = true;
						continue;
					}
					// The SOAP fault is turned back into an exception object. Only a
					// CommunicationException is read as bad credentials; anything else is traced
					// and thrown to the caller.
					Exception deserializedException = ExceptionSerialization.DeserializeSoapException(soapException);
					if( deserializedException is CommunicationException )
					{
						// Really simple.  Either a security exception or some other error exepection.  
						// If the credentials are no good, try to either
						// throw an exception if needed, or return null for the username (no exceptions)
						TraceFormat.Info("Able to connect to the web service but the service was " +
							"unable to use the credentials to connect to the resources it needs using credentials for user [" + userName + "].", TraceCategory);
						returnValue = CredentialsState.InvalidCredentials;
					}
					else
					{
						string constructedMessage = "Unable to test credentials for user [" + userName + "] due to service exception.";
						TraceFormat.Exception(constructedMessage, deserializedException);
						throw deserializedException;
					}
				}
				catch (WebException webException)
				{
					// If WebService is anonymous then the surrogate get used and This exception will 
					// be triggered on the web call to the method passed in for testing the credentials
					if (_webService.PreAuthenticate)
					{
						allowPreAuthenticateRetry = true;
						continue;
					}
					// Statuses other than ProtocolError, such as connect or name resolution
					// failures, mean the service was not reached, so they are wrapped in a
					// CommunicationException carrying the service name and URL.
					if (webException.Status != WebExceptionStatus.ProtocolError)
					{
						string constructedMessage = "Unable to contact the web service while testing credentials for user [" + userName + "].";
						TraceFormat.Exception(constructedMessage, webException);
						throw new CommunicationException(constructedMessage, "Can't connect", _serviceName,
							_webService.Url, webException);
					}
					else
					{
						// If we get a 401 HTTP error code, then it's assumed that the credentials were incorrect.
						if (webException.Message.Contains("407"))
						{
							TraceFormat.Info("Unable to connect to the web service due to a proxy server while testing credentials for user [" + userName + "].  Error=" + webException.Message, TraceCategory);
							// A 407 is detected only by searching the exception text; a 401 or any
							// other protocol error takes the else branch and returns
							// InvalidCredentials.
							returnValue = CredentialsState.InvalidProxyCredentials;
						}
						else
						{
							// Other error codes would be something more serious.  Probably won't see ProtocolError outside of IIS not being installed correctly.
							TraceFormat.Info("Unable to connect to the web service while testing credentials for user [" + userName + "].  Error=" + webException.Message, TraceCategory);
							returnValue = CredentialsState.InvalidCredentials;
						}
					}
				}
				catch (Exception exception)
				{
					if (_webService.PreAuthenticate)
					{
						allowPreAuthenticateRetry = true;
						continue;
					}
					// Any other failure after the retry is traced and rethrown unchanged.
					string constructedMessage = "Unable to test credentials for user [" + userName + "].";
					TraceFormat.Exception(constructedMessage, exception);
					throw;
				}
				finally
				{
					// Restore the web service
					_webService.Credentials = savedCredentials;
					// This runs on every pass, including continue and throw, so a failed attempt
					// never leaves the test credentials or proxy on the shared service.
					_webService.Proxy = savedProxy;
					_webService.PreAuthenticate = savedPreAuthenticateState;
				}
			}
			// This is never Unknown here, because the loop only exits once a definite state has
			// been set.
			return returnValue;
		}

		#endregion
	}
}
