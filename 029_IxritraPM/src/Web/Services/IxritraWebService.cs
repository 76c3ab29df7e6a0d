#region Using Statements

// Resharper disable UnusedUsingDirective
// ReSharper disable RedundantUsingDirective
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Cache;
using System.Text;
using System.Web;
using System.Web.Configuration;
using System.Web.Caching;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Security.Principal;
using System.Threading;
using System.Runtime.Serialization.Formatters.Soap;
using Ixritra.PM.Diagnostics;
// ReSharper restore RedundantUsingDirective
// Resharper restore UnusedUsingDirective

#endregion // Using Statements

namespace Ixritra.PM.Web.Services
{
	/// <summary>
	/// Base Web service providing tracing, security key checks and request authentication
	/// </summary>
	[WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
	[WebService(Namespace="http://ixritra.example/webservices/")]
	public class IxritraWebService : WebService
	{
		#region WebServiceName

		/// <summary>
				/// The web service name.
				/// </summary>
		protected static string s_webServiceName = "DorverenWebService";

		#endregion  //WebServiceName

		#region Trace Settings

		/// <summary>
		/// Category under which this base class logs trace setup and credential checks.
		/// </summary>
		private const string IxritraWebSvcTraceCategory = "DorverenWebSvc";
		/// <summary>
		/// Resolved with Server.MapPath relative to the current request when tracing is first set
		/// up.
		/// </summary>
		private const string TraceSettingsDefaultFileName = "DetailedTraceSettings.xml";
		// ReSharper disable InconsistentNaming

		/// <summary>
		/// The lock timeout milliseconds to acquire the read and write lock on the trace settings file.
		/// </summary>
		private const int TraceSettingsLockTimeout_ms = 10000; //10 seconds

		/// <summary>
		/// The Http Authorization settings key 
		/// </summary>
		private const string HTTPAuthorizationTypeKey = "AUTH_TYPE";

		/// <summary>
		/// The http anonymous value for the HTTPAuthorization settings
		/// </summary>
		private const string HTTPAnonymousAuthorizationValue = "";

		/// <summary>
		/// The http basic value for the HTTPAuthorization settings
		/// </summary>
		private const string HTTPBasicAuthorizationValue = "Basic";

		/// <summary>
		/// The http integrated value for the HTTPAuthorization setting
		/// </summary>
		private const string HTTPIntegratedAuthorizationValue = "Negotiate";

		/// <summary>
		/// The http authorization user key 
		/// </summary>
		private const string HTTPAuthorizationUserKey = "AUTH_USER";

		/// <summary>
		/// The http authorization password key
		/// </summary>
		private const string HTTPAuthorizationPasswordKey = "AUTH_PASSWORD";

		/// <summary>
		/// The http CAS client context key
		/// </summary>
		private const string HTTPCASClientContextKey = "HTTP_CASCLIENTCONTEXT";

		// ReSharper restore InconsistentNaming
		#endregion // Trace Settings

		#region Security

		// ReSharper disable InconsistentNaming

		// Security Key states
		private static BPM_SecurityKeyManaged.SecurityKeyManaged.ReturnKeyCodes s_securityKeyState = BPM_SecurityKeyManaged.SecurityKeyManaged.ReturnKeyCodes.KEYCODE_UNDEFINED;
		/// <summary>
		/// Together with s_securityKeyState it caches the key check for the whole process, so the
		/// key is read once and a failed result is rethrown by every later construction.
		/// </summary>
		private static bool s_securityKeyInitialized = false;
		/// <summary>
		/// Derived classes set these statics, normally through UseSecurityKey and
		/// SecurityKeyLocation, before the first instance is built; once the check has run, later
		/// path changes are not looked at.
		/// </summary>
		protected static bool s_useSecurityKey = true;
		protected static string s_securityKeyPath = null;
		protected static string s_securityKeyValueName = null;

		// ReSharper restore InconsistentNaming
		#endregion // Security

		static ReaderWriterLock s_traceSettingsReadWriteLock = new ReaderWriterLock();

		#region Construction/Destruction

		/// <summary>
		/// Constructor
		/// </summary>
		public IxritraWebService()
		{
			string traceSettingsLocation;

			try
			{
				// Initialize trace system, if not already done.
				if (TraceFormat.DetailedTraceListener == null)
				{
					// TraceFormat state is process-wide, so setup is checked twice. The outer test
					// skips the lock once tracing exists. The inner test stops two threads that
					// both passed the outer test from setting it up twice.
					lock(typeof(IxritraWebService))
					{
						if (TraceFormat.DetailedTraceListener == null)
						{
							traceSettingsLocation = Server.MapPath(TraceSettingsDefaultFileName);
							TraceFormat.SetupTracing(
								false /*don't write to event log*/, 
								false /*don't use performance counters*/, 
								false /*don't log detailed trace*/,
								s_webServiceName, 
								traceSettingsLocation);

							TraceFormat.Info(
								"Detailed tracing started for Ixritra Web Service.", 
								IxritraWebSvcTraceCategory);
						}
					}
				}

				// Initialize security key check, if not already done.
				if (true == s_useSecurityKey)
				{
					if (s_securityKeyInitialized == false)
					{
						lock(typeof(IxritraWebService))
						{
							if (s_securityKeyInitialized == false)
							{
								// Both halves of SecurityKeyLocation are needed; if either is
								// missing the constructor fails, and because the flag stays false
								// the next construction tries again.
								if (s_securityKeyPath == null || s_securityKeyPath.Length == 0 ||
									s_securityKeyValueName == null || s_securityKeyValueName.Length == 0)
								{
									throw new InvalidOperationException("You must set the SecurityKeyLocation property " +
										"to indicate the location of the security key.");
								}

								// minitialize and mterminate bracket the single validation call,
								// and only the returned code is kept.
								BPM_SecurityKeyManaged.SecurityKeyManaged.minitialize();
								BPM_SecurityKeyManaged.SecurityKeyManaged s = new BPM_SecurityKeyManaged.SecurityKeyManaged(s_securityKeyPath, s_securityKeyValueName);
								s_securityKeyState = s.ValidateKeyExpirationDate();
								BPM_SecurityKeyManaged.SecurityKeyManaged.mterminate();

								// Set only after a code has been obtained, so an exception from
								// the key calls leaves the check to be retried on the next
								// construction.
								s_securityKeyInitialized = true;
							}
						}
					}

					// Verify security key state.
					if (s_securityKeyState != BPM_SecurityKeyManaged.SecurityKeyManaged.ReturnKeyCodes.KEYCODE_OKAY)
					{
						// Security key is not happy.
						string securityKeyMessage = string.Empty;
						// Any code other than KEYCODE_OKAY fails every construction; the two known
						// codes get their own text and all others share a generic one.
						if (s_securityKeyState == BPM_SecurityKeyManaged.SecurityKeyManaged.ReturnKeyCodes.KEYCODE_NO_EXPIRATION_DATE)
						{
							securityKeyMessage = "Expiration date not set in security key.";
						}
						else if (s_securityKeyState == BPM_SecurityKeyManaged.SecurityKeyManaged.ReturnKeyCodes.KEYCODE_EXPIRED)
						{
							securityKeyMessage = "Security Key has expired.";
						}
						else
						{
							securityKeyMessage = "Security key in unknown state.";
						}
						// Throw an exception explaining security key issue.
						throw new InvalidOperationException("Security key check failed. " + securityKeyMessage);
					}
				}

				// Set the certificate validation handler, if none already set...
				if (System.Net.ServicePointManager.ServerCertificateValidationCallback == null)
				{
					// The validation callback is process-wide and installed only when none is
					// present, so a callback set elsewhere is kept.
					System.Net.ServicePointManager.ServerCertificateValidationCallback = 
						new System.Net.Security.RemoteCertificateValidationCallback(Ixritra.PM.Security.CertificatePolicy.ValidateServerCertificate);
				}
			}
			catch (Exception exception)
			{
				// Log exception detailed tracing...
				TraceFormat.Exception("Unable to create StrategyService Web service.", exception);

				// Report the error to the caller...
				SoapException soapException = SerializeIntoSoapException(exception);
				// A null result means no fault could be built; the bare throw then rethrows the
				// original exception with its stack trace intact.
				if (null == soapException) 
				{
					// Total failure - just throw the original exception...
					throw;
				}
				else
				{
					throw soapException;
				}
			}
		}

		#endregion // Construction/Destruction

		#region Security Properties

		//Property specifing whether to use the security key check.
		protected static bool UseSecurityKey 
		{ 
			get { return s_useSecurityKey; }
			set { s_useSecurityKey = value; }
		}

		//Property specifing the location (of security key to be used.
		protected static string SecurityKeyLocation 
		{ 
			// Joins the stored path and value name with exactly one backslash, adding it only if
			// the path lacks a trailing one; with no path set it returns the stored path (null or
			// empty).
			get 
			{
				string securityKeyLocation = s_securityKeyPath;
				if (securityKeyLocation != null && securityKeyLocation.Length > 0)
				{
					if  (securityKeyLocation[securityKeyLocation.Length-1] != '\\')
					{
						securityKeyLocation += '\\';
					}
					securityKeyLocation += s_securityKeyValueName;
				}
				return securityKeyLocation; 
			}
			set
			{
				// Splits at the last backslash: A\B\C gives path A\B and value name C. With no
				// backslash the index is 0 and the value is rejected. A leading backslash gives an
				// empty path, which the constructor later refuses.
				int valueNameStartingPosition = value.LastIndexOf('\\') + 1;
				if (valueNameStartingPosition <= 0)
				{
					throw new ArgumentException("The SecurityKeyLocation must be a registry location.", "SecurityKeyLocation");
				}
				string securityKeyPath = value.Substring(0, valueNameStartingPosition-1);
				string securityKeyValueName = value.Substring(valueNameStartingPosition);
				s_securityKeyPath = securityKeyPath;
				s_securityKeyValueName = securityKeyValueName;
			}
		}

		#endregion // Security Properties

		#region HTTP Authorization Request properties

		protected bool RequestUsedIntegrated 
		{ 
			get 
			{
				// Only a contains-test for basic decides: any other AUTH_TYPE text, including the
				// empty value of anonymous requests, reports integrated.
				string authSetting =  Context.Request.ServerVariables.Get(HTTPAuthorizationTypeKey);
				bool isIntegrated = false;
				if (authSetting.ToLower().Contains(HTTPBasicAuthorizationValue.ToLower()))
				{
					isIntegrated = false;
				}
				else
				{
					isIntegrated = true;
				}

				return isIntegrated;
			}
		}

		protected AuthenticationType RequestAuthenticationType 
		{ 
			get 
			{ 
				// AUTH_TYPE is lower-cased and compared exactly: negotiate or ntlm map to
				// Integrated, and basic to Basic. An empty value means CAS if the CAS client
				// context variable holds anything, otherwise Anonymous. Every other value is
				// Unknown.
				string authSetting =  Context.Request.ServerVariables.Get(HTTPAuthorizationTypeKey).ToLower();
				if (authSetting == HTTPIntegratedAuthorizationValue.ToLower() || authSetting == "ntlm") 
				{
					return AuthenticationType.Integrated;
				}
					// ReSharper disable RedundantIfElseBlock
				else if (authSetting == HTTPBasicAuthorizationValue.ToLower())
					// ReSharper restore RedundantIfElseBlock
				{
					return AuthenticationType.Basic;
				}
				else if (authSetting == HTTPAnonymousAuthorizationValue.ToLower())
				{
					// See if there is a CAS login for this user...
					string casAuthorization =  Context.Request.ServerVariables.Get(HTTPCASClientContextKey);
					if (false == String.IsNullOrEmpty(casAuthorization))
					{
						return AuthenticationType.CAS;
					}
					else
					{
						return AuthenticationType.Anonymous;
					}
				}
				else
				{
					return AuthenticationType.Unknown;
				}
			}
		}

		protected string RequestUser
		{
			get
			{
				string parameterValue = string.Empty;

				// Anonymous and Unknown requests yield an empty string here, whereas
				// RequestPassword returns null for those and for Integrated.
				switch (RequestAuthenticationType)
				{
					case AuthenticationType.CAS:
						// Pull the credentials from the headers...
						string casAuthorization =  Context.Request.ServerVariables.Get(HTTPCASClientContextKey);

						if (String.IsNullOrEmpty(casAuthorization))
						{
							throw new System.IO.InvalidDataException("No CAS context information could be found.");
						}

						// Now decrypt the authorization header...
						string unencryptedLoginInfo = Ixritra.PM.Security.Encrypt.VersionedDecrypt(casAuthorization);
						// Split into username and password...
						string[] userInfo = unencryptedLoginInfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
						// The decrypted CAS context is split on Environment.NewLine; the first
						// part is the user name and the second, read by RequestPassword, the
						// password.
						parameterValue = userInfo[0];
						break;

					case AuthenticationType.Basic:
						// Basic credentials come straight from the AUTH_USER server variable.
						parameterValue = Context.Request.ServerVariables.Get(HTTPAuthorizationUserKey);
						break;

					case AuthenticationType.Integrated:
						// Integrated requests use the name of the authenticated User identity
						// rather than a server variable.
						parameterValue = this.AuthenticatedUserName;
						break;
		
					// Dont do anything in anonymous case...
					default:
						break;
				}

				return parameterValue;
			}
		}



		protected string RequestPassword
		{
			get
			{
				string parameterValue = null;

				switch (RequestAuthenticationType)
				{
					case AuthenticationType.CAS:
						// Pull the credentials from the headers...
						string casAuthorization =  Context.Request.ServerVariables.Get(HTTPCASClientContextKey);

						if (String.IsNullOrEmpty(casAuthorization))
						{
							throw new System.IO.InvalidDataException("No CAS context information could be found.");
						}

						// Now decrypt the authorization header...
						string unencryptedLoginInfo = Ixritra.PM.Security.Encrypt.VersionedDecrypt(casAuthorization);
						// Split into username and password...
						string[] userInfo = unencryptedLoginInfo.Split(new string[] { Environment.NewLine }, StringSplitOptions.None);
						// Needs at least one new line in the decrypted text; otherwise indexing
						// the second part throws IndexOutOfRangeException.
						parameterValue = userInfo[1];
						break;

					case AuthenticationType.Basic:
						// Basic passwords come from the AUTH_PASSWORD server variable.
						parameterValue = Context.Request.ServerVariables.Get(HTTPAuthorizationPasswordKey);
						break;
		
					// Dont do anything in -integrated mode...
					// Dont do anything in anonymous case...
					default:
						break;
			
				}

				return parameterValue;
			}
		}

		#endregion

		#region Impersonation/Authentication Analysis

		// Impersonation 
		protected string AuthenticatedUserName
		{
			get { return this.User.Identity.Name; }
		}

		protected string ImpersonatedUserName
		{
			// Account the current thread runs under, from WindowsIdentity.GetCurrent, as opposed
			// to the request's User identity.
			get { return  WindowsIdentity.GetCurrent().Name;	}
		}

		#endregion


		#region WebMethods

		/// <summary>
		/// Returns the user name resolved by RequestUser, so a client can see which credentials the
		/// service derived; failures come back as a SOAP fault built by SerializeIntoSoapException.
		/// </summary>
		[WebMethod()]
		public virtual string TestCredentials()
		{
			string userName = null;

			try
			{
				userName = RequestUser;
				TraceFormat.Info("Tested credentials for user [" + userName + "].", IxritraWebSvcTraceCategory);
				return userName;
			}
			catch (Exception exception)
			{
				// Log exception detailed tracing...
				TraceFormat.Exception("Unable to test credentials for user [" + userName + "].", exception);
				// Report the error to the caller...
				SoapException soapException = SerializeIntoSoapException(exception);
				if (null == soapException) 
				{
					// Total failure - just throw the original exception...
					throw;
				}
				else
				{
					throw soapException;
				}
			}
		}

		#endregion // WebMethods

		#region Exception Serialization

		/// <summary>
		/// Turns any exception into a SoapException whose detail carries the type name, the message
		/// and a base64 copy of the SoapFormatter output. An existing SoapException is returned
		/// unchanged. Any failure while building returns null, and callers then rethrow the
		/// original.
		/// </summary>
		protected SoapException SerializeIntoSoapException(Exception exception)
		{
			SoapException soapException = null;
			
			try
			{
				// Don't serialize if this is already a soap exception...
				if (exception is SoapException)
				{
					return (SoapException) exception;
				}

				// Serialize the exception...
				MemoryStream outStream = new MemoryStream();
				SoapFormatter soapFormatter = new SoapFormatter();
				// SoapFormatter throws if the exception or anything it references is not
				// serializable, which leads to the null return.
				soapFormatter.Serialize(outStream, exception);
				StreamReader outStreamReader = new StreamReader(outStream);
			
				// Write it out to the buffer...
				outStream.Seek(0, System.IO.SeekOrigin.Begin);
				string detailOutput = outStreamReader.ReadToEnd();
			
				// Now put everything we need into the soap exception...
				XmlDocument soapDoc = new XmlDocument();
				// Using SoapException's own detail element name and namespace lets the SOAP layer
				// send this node as the fault's detail.
				XmlNode detail = soapDoc.CreateNode(XmlNodeType.Element, SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);

				// Put all the important parts in there...
				XmlNode detailParent = soapDoc.CreateElement("Exception", "urn:schemas-ixritra-com:performance-management:exceptions");
				XmlElement nameElement = soapDoc.CreateElement("Name", "urn:schemas-ixritra-com:performance-management:exceptions");
				nameElement.InnerText = exception.GetType().ToString();
				detailParent.AppendChild(nameElement);
				XmlElement messageElement = soapDoc.CreateElement("Message", "urn:schemas-ixritra-com:performance-management:exceptions");
				messageElement.InnerText = exception.Message;
				detailParent.AppendChild(messageElement);
				XmlElement objectElement = soapDoc.CreateElement("Object", "urn:schemas-ixritra-com:performance-management:exceptions");
				// ASCII encoding turns characters outside ASCII into question marks before the
				// base64 step.
				byte[] detailData = Encoding.ASCII.GetBytes(detailOutput);
				objectElement.InnerText = System.Convert.ToBase64String(detailData);
				detailParent.AppendChild(objectElement);
				detail.AppendChild(detailParent);

				// Create the soap exception to return...
				soapException = new SoapException("An error occurred in the service. --> " + exception.Message, SoapException.ClientFaultCode, 
					Context.Request.Url.AbsoluteUri, detail);
			}
			catch (Exception ex)
			{
				// The user name is read only for the log line; the caller receives null.
				string userName = RequestUser;
				soapException = null;
				// Log serialization failure...
				TraceFormat.Exception(
					"Unable to serialize an exception into a SoapException for user [" +
					userName + "].  The exception was [" + exception.Message + "].", ex);
			}

			return soapException;
		}

		#endregion // Exception Serialization
	}
}
