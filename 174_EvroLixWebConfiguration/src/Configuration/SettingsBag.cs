using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.IO;

namespace EvroLix.WebConfiguration.Configuration
{
	///<summary>
	///Works with <see cref="DorverenSSO"/> to expose the web.config file for modifications.
	///<para>This class is used to determine how <see cref="DorverenSSO"/> modifies the
	///web.config file.</para>
	///</summary>
	///<remarks> Since this object's properties are used by the <see cref="DorverenSSO"/> object
	///to modify web config files, some properties are initalized after values are supplied 
	///from the initalizer methods that require user input.</remarks>
	public class SettingsBag
	{
		///<summary>
		///The file path of the physical folder hosting the application's content.
		///</summary>
		protected string m_strPhysicalPath = "";

		///<summary>
		///Determines whether a virutal directory is to be configured.
		///</summary>
		protected bool m_blnUseVirtualDirectory = true;

		///<summary>
		///The name of the virtual directory.
		///</summary>
		protected string m_strVirtualDirectoryName = "";

		///<summary>
		///The ADSI ID of the web site in IIS.
		///</summary>
		protected string m_strWebSiteAdsiID = "";

		///<summary>
		///The name of the web site in IIS.
		///</summary>
		protected string m_strWebSiteName = "";

		///<summary>
		///The name of the application pool to run the application under.
		///</summary>
		protected string m_strApplicationPoolName = "";

		///<summary>
		///The kind of authentication the application is running under.
		///</summary>
		protected AuthenticationType m_enmAuthenticationType;

		/// <summary>
		/// These back the properties below. Strings start empty rather than null and the ports
		/// start at 0; an unset port goes into the CAS and PTR URLs as "0".
		/// </summary>
		protected string m_strLocalUserName = "";

		protected string m_strLocalUserPassword = "";

		protected string m_strLocalUserDescription = "";

		protected string m_strLocalGroupName = "";

		protected string m_strLocalGroupDescription = "";

		protected string m_strCasServerName = "";

		protected uint m_uintCasServerPortNumber;

		protected string m_strPtrServerName = "";

		protected uint m_uintPtrServerPortNumber;

		protected string m_strFilterName = "";

		protected string m_strCasFilterDescription = "";

		protected string m_strCasFilterPath = "";

		protected string m_strPGTCookieName = "";

		protected string m_strPGTSecret = "";

		protected string m_ifsWebConfigPath = string.Empty;

		public event onConfigurationMessage ConfigurationMessage;

		/// <summary>
		/// Raises ConfigurationMessage; with no subscriber the message is dropped silently.
		/// </summary>
		public void SendMessage( string message )
		{
			if( this.ConfigurationMessage != null )
			{
				this.ConfigurationMessage( message );
			}
		}

		///<summary>
		///Initializes a new instance of this object.
		///</summary>
		public SettingsBag()
		{
			//set the default for certs to true for backwards compat.
			IfsGenerateDefaultCertifcate = true;
		}
		
		///<summary>
		///Gets or sets the file path of the physical folder hosting the application's content.
		///</summary>
		public string PhysicalPath
		{
			get
			{
				return m_strPhysicalPath;
			}
			set
			{
				m_strPhysicalPath = value;
			}
		}

		///<summary>
		///Gets the  full path to the onVision web.config.
		///</summary>
		public string WebConfigPath
		{
			get
			{
				// Example: "C:\inetpub\onVision" gives "C:\inetpub\onVision\web.config". With the
				// default empty PhysicalPath the result is the relative name "web.config"; a null
				// PhysicalPath makes Path.Combine throw.
				return Path.Combine( PhysicalPath, "web.config" );
			}
		}

		///<summary>
		///Gets or sets whether a virutal directory is to be
		///configured.
		///</summary>
		public bool UseVirutalDirectory
		{
			get
			{
				return m_blnUseVirtualDirectory;
			}
			set
			{
				m_blnUseVirtualDirectory = value;
			}
		}

		///<summary>
		///Gets or sets the name of the virtual directory.
		///</summary>
		public string VirutalDirectoryName
		{
			get
			{
				return m_strVirtualDirectoryName;
			}
			set
			{
				m_strVirtualDirectoryName = value;
			}
		}

		///<summary>
		///Gets or set the ADSI name of the Web site in IIS where the
		///web application is to be installed.
		///</summary>
		public string WebSiteAdsiID
		{
			get
			{
				return m_strWebSiteAdsiID;
			}
			set
			{
				m_strWebSiteAdsiID = value;
			}
		}

		///<summary>
		///Gets or sets the name of the web site in IIS.
		///</summary>
		public string WebSiteName
		{
			get
			{
				return m_strWebSiteName;
			}
			set
			{
				m_strWebSiteName = value;
			}
		}

		///<summary>
		///Gets or sets the name of the application pool to run the application under.
		///</summary>
		public string ApplicationPoolName
		{
			get
			{
				return m_strApplicationPoolName;
			}
			set
			{
				m_strApplicationPoolName = value;
			}
		}

		///<summary>
		///Gets or sets the kind of authentication the application is running under.
		///</summary>
		public AuthenticationType AuthenticationType
		{
			get
			{
				return m_enmAuthenticationType;
			}
			set
			{
				m_enmAuthenticationType = value;
			}
		}

		///<summary>
		///Gets if the settings bag has a local user name.
		///</summary>
		public bool HasLocalUserName
		{
			get
			{
				// Null and empty are treated alike, here and in the other Has properties.
				return !string.IsNullOrEmpty( LocalUserName );
			}
		}
		///<summary>
		///Gets or sets the local user name.
		///</summary>
		public string LocalUserName
		{
			get
			{
				return m_strLocalUserName;
			}
			set
			{
				m_strLocalUserName = value;
			}
		}

		///<summary>
		///Gets or sets the local password.
		///</summary>
		public string LocalUserPassword
		{
			get
			{
				return m_strLocalUserPassword;
			}
			set
			{
				m_strLocalUserPassword = value;
			}
		}

		///<summary>
		///Gets if the settings bag has a local group name.
		///</summary>
		public bool HasLocalGroupName
		{
			get
			{
				return !string.IsNullOrEmpty( LocalGroupName );
			}
		}

		///<summary>
		///Gets or sets the local group name.
		///</summary>
		public string LocalGroupName
		{
			get
			{
				return m_strLocalGroupName;
			}
			set
			{
				m_strLocalGroupName = value;
			}
		}

		///<summary>
		///Gets or sets the local user description.
		///</summary>
		public string LocalUserDescription
		{
			get
			{
				return m_strLocalUserDescription;
			}
			set
			{
				m_strLocalUserDescription = value;
			}
		}

		///<summary>
		///Gets or sets the local group description.
		///</summary>
		public string LocalGroupDescription
		{
			get
			{
				return m_strLocalGroupDescription;
			}
			set
			{
				m_strLocalGroupDescription = value;
			}
		}

		///<summary>
		///Gets or sets the PTR application name.
		///</summary>
		public string PtrApplicationName { get; set; }

		///<summary>
		///Gets or sets Ptr server name.
		///</summary>
		public string PtrServerName
		{
			get
			{
				return m_strPtrServerName;
			}
			set
			{
				m_strPtrServerName = value;
			}
		}

		///<summary>
		///Gets or set the Ptr server's port number.
		///</summary>
		public uint PtrServerPort
		{
			get
			{
				return m_uintPtrServerPortNumber;
			}
			set
			{
				m_uintPtrServerPortNumber = value;
			}
		}

		///<summary>
		///Gets or sets the Cas application name.
		///</summary>
		public string CasApplicationName { get; set; }

		///<summary>
		///Gets or sets Cas server name.
		///</summary>
		public string CasServerName
		{
			get
			{
				return m_strCasServerName;
			}
			set
			{
				m_strCasServerName = value;
			}
		}

		///<summary>
		///Gets or set the Cas server's port number.
		///</summary>
		public uint CasServerPort
		{
			get
			{
				return m_uintCasServerPortNumber;
			}
			set
			{
				m_uintCasServerPortNumber = value;
			}
		}

		///<summary>
		///Gets or set the PGT cookie name.
		///</summary>
		public string PGTCookieName
		{
			get
			{
				return m_strPGTCookieName;
			}
			set
			{
				m_strPGTCookieName = value;
			}
		}

		///<summary>
		///Gets or set the PGT secret.
		///</summary>
		public string PGTSecret
		{
			get
			{
				return m_strPGTSecret;
			}
			set
			{
				m_strPGTSecret = value;
			}
		}

		///<summary>
		///Gets the Cas web services uri.
		///</summary>
		public string CasUrl
		{
			get
			{
				// The port is passed as text, so an unset port goes in as "0". The URL format is
				// decided by DorverenSSO.GetCasUrl.
				return DorverenSSO.GetCasUrl( m_strCasServerName, Convert.ToString( m_uintCasServerPortNumber ), CasApplicationName );
			}
		}

		///<summary>
		///Gets the Ptr web services uri.
		///</summary>
		public string PtrUrl
		{
			get
			{
				// Follows the same rules as CasUrl, using the PTR server fields.
				return DorverenSSO.GetPtrUrl( m_strPtrServerName, Convert.ToString( m_uintPtrServerPortNumber ), PtrApplicationName );
			}
		}
		///<summary>
		///Gets or sets the name of CAS IIS filter.
		///</summary>
		public string CasFilterName
		{
			get
			{
				return m_strFilterName;
			}
			set
			{
				m_strFilterName = value;
			}
		}

		///<summary>
		///Gets or sets the description of Cas IIS filter.
		///</summary>
		public string CasFilterDescription
		{
			get
			{
				return m_strCasFilterDescription;
			}
			set
			{
				m_strCasFilterDescription = value;
			}
		}

		///<summary>
		///Gets or sets the path to the IIS fileter source code.
		///</summary>
		public string CasFilterPath
		{
			get
			{
				return m_strCasFilterPath;
			}
			set
			{
				m_strCasFilterPath = value;
			}
		}

		///<summary>
		///Gets or sets the https path for IFS.
		///</summary>
		public string IfsServerHttps { get; set; }

		///<summary>
		///Gets or sets the http path for IFS.
		///</summary>
		public string IfsServerHttp { get; set; }

		///<summary>
		///Gets or sets the ifs server local admin user name.
		///</summary>
		public string IfsServer_LocalAdminUser { get; set; }

		///<summary>
		///Gets or sets the ifs server local admin user's password.
		///</summary>
		public string IfsServer_LocalAdminPassword { get; set; }

		///<summary>
		///Gets or sets the ifs admin user name.
		///</summary>
		public string IfsAdminUser { get; set; }

		///<summary>
		///Gets or sets the ifs admin user's password.
		///</summary>
		public string IfsAdminPassword { get; set; }
		
		///<summary>
		///Returns the given https url as http with the same machine and port #.
		///</summary>
		///<param name="url">The https url.</param>
		///<returns>The url using http.</returns>
		public string GetUnsecuredUrl( string url )
		{
			if( string.IsNullOrEmpty( url ) )
			{
				throw new ArgumentException( "null" );
			}
			return url.Replace( "https:", "http:" );
		}

		public string ExtractDomainNameFromURL( string Url )
		{
			if( Url.Contains( "://" ) == false )
			{
				Url = "https://" + Url;
			}
			System.Uri CompleteUrl = new Uri( Url );
			return CompleteUrl.Scheme + @"://" + CompleteUrl.Host;
		}

		///<summary>
		///Returns true if there is https path for IFS.
		///</summary>
		public bool HasIfsServerHttps
		{
			get
			{
				return !string.IsNullOrEmpty( IfsServerHttps );
			}
		}

		///<summary>
		///Returns true if there is http path for IFS.
		///</summary>
		public bool HasIfsServerHttp
		{
			get
			{
				return !string.IsNullOrEmpty( IfsServerHttp );
			}
		}

		///<summary>
		///Gets or sets the ifs parent application name if the IFS is configured as a sub-directory.
		///</summary>
		public string IfsParentApplication { get; set; }

		///<summary>
		///Returns true if the ifs parent application is set.
		///</summary>
		public bool HasIfsParentApplication
		{
			get
			{
				return !string.IsNullOrEmpty( IfsParentApplication );
			}
		}

		///<summary>
		///Returns the path to the web.config for the IFS server.
		///This method returns the parent application path if the IFS is configured as a sub-directory, otherwise returns the current
		///web.config path. 
		///</summary>
		public string IfsWebConfigPath
		{
			get
			{
				// The choice depends on the parent physical path, not on IfsParentApplication. A
				// parent name without a physical path still yields this application's own
				// web.config.
				if( !HasIfsParentApplicationPhysicalPath )
				{
					return WebConfigPath;
				}

				return Path.Combine( IfsParentApplicationPhysicalPath, "web.config" );
			}
		}

		///<summary>
		///Returns true if a physical path of the parent IFS application is available.
		///</summary>
		public bool HasIfsParentApplicationPhysicalPath
		{
			get
			{
				return !string.IsNullOrEmpty( IfsParentApplicationPhysicalPath );
			}
		}

		///<summary>
		///Gets or sets the ifs parent application physical path if the IFS is configured as a sub-directory.
		///</summary>
		public string IfsParentApplicationPhysicalPath { get; set; }

		///<summary>
		///Gets or sets the ifs web.config path.
		///</summary>
		public string IfsWebConfig { get; set; }

		///<summary>
		///Returns the default certificate store used for IFS.
		///</summary>
		public string IfsApplicationCertificationStoreName
		{
			get
			{
				// "MY" is the Windows name of the personal certificate store.
				return "MY";
			}
		}
		/// <summary>
		///Gets or sets the SHA1 certificate thum print for IFS.
		///</summary>
		public string IfsApplicationCertificateThumbprint { get; set; }

		/// <summary>
		///Returns the IFS application name.
		///</summary>
		public string IfsApplicationName { get; set; }

		/// <summary>
		///Gets or sets whether to generate the default certificate for IFS.
		///</summary>
		public bool IfsGenerateDefaultCertifcate { get; set; }
		
		/// <summary>
		///Returns true if there is a cert thumbprint for the IFS client.
		///</summary>
		public bool HasIfsIssuerCertificateThumbprint
		{
			get
			{
				return !string.IsNullOrEmpty( IfsIssuerCertificateThumbprint );
			}
		}

		/// <summary>
		///Gets or sets the SHA1 certificate thumprint.
		///</summary>
		public string IfsIssuerCertificateThumbprint{ get; set; }

		/// <summary>
		///Gets or sets the https port number for a stand alone web services installation.
		///</summary>
		public string WebServicesUrlHttpsPort { get; set; }
		
		/// <summary>
		///Returns the machine name.
		///</summary>
		/// <returns>The machine name.</returns>
		public string GetMachineName()
		{
			// Example: host "web01" and domain "corp.example" give "web01.corp.example". The test
			// is a case-sensitive substring check. An empty domain is contained in every host
			// name, so a machine outside a domain gets its bare host name.
			string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
			string hostName = Dns.GetHostName();
			string machine = "";
						
			if( !hostName.Contains( domainName ) )
			{
				machine = hostName + "." + domainName;
			}
			else
			{
				machine = hostName;
			}

			return machine;
		}
		
		/// <summary>
		///Returns the server https url for the solution that corresponse to IFS installtion location.
		///</summary>
		/// <returns>The IFS url appended to the end.</returns>
		public string GetWebServicesUrl()
		{
			string machine		= GetMachineName();
			StringBuilder ifsUrl	= new StringBuilder();

			ifsUrl.Append( "https://" ).Append( machine );

			if( !string.IsNullOrEmpty( WebServicesUrlHttpsPort ) && ( WebServicesUrlHttpsPort != "443" ) )
			{
				ifsUrl.Append( ":" ).Append(WebServicesUrlHttpsPort );
			}

			if( HasIfsParentApplication )
			{
				ifsUrl.Append( IfsParentApplication );
			}

			ifsUrl.Append( "/" ).Append( VirutalDirectoryName ).Append( "/" );

			return ifsUrl.ToString();
		}

		/// <summary>
		///Returns the server https url for the solution that corresponse to IFS installtion location.
		///</summary>
		/// <returns>The IFS url appended to the end.</returns>
		public string GetIfsServerUrl( bool https, string machineName, string port, bool addTrailingSlash )
		{
			string logicalPort = string.Empty;
			StringBuilder ifsUrl	= new StringBuilder();

			if( https )
			{
				ifsUrl.Append( "https://" );
				logicalPort = "443";
			}
			else
			{
				ifsUrl.Append( "http://" );
				logicalPort = "80";
			}
			
			ifsUrl.Append( machineName );

			if( !string.IsNullOrEmpty( port ) && ( port != logicalPort ) )
			{
				ifsUrl.Append( ":" ).Append(port );
			}

			ifsUrl.Append( "/" ).Append( "IFS" );
			
			if( addTrailingSlash )
			{
				ifsUrl.Append( "/" );
			}

			return ifsUrl.ToString();
		}

		/// <summary>
		///Returns the url with a trailing slash if necessary.
		///</summary>
		/// <param name="url">The url to evaluate.</param>
		/// <returns>A url with trailing slash.</returns>
		public string EnsureTrailingSlash( string url )
		{
			if( !HasTrailingSlash( url ) )
			{
				return url + "/";
			}

			return url;
		}

		/// <summary>
		///Returns true if there is a trailing slash at the end of url.
		///</summary>
		/// <param name="url">The url to test.</param>
		/// <returns>True if the url has a trailing slash.</returns>
		public bool HasTrailingSlash( string url )
		{
			// Null throws. Only the last character is tested, so RemoveTrailingSlash strips a
			// single slash: "a//" becomes "a/".
			return url.LastIndexOf( "/" ) == ( url.Length - 1 );
		}

		/// <summary>
		///Removes the trailing slash at the end of the url.
		///</summary>
		/// <param name="url">The url to modify.</param>
		/// <returns>The url without a trailing slash, or the original url.</returns>
		public string RemoveTrailingSlash( string url )
		{
			if( HasTrailingSlash( url ) )
			{
				return url.Substring( 0, url.Length - 1 );
			}

			return url;
		}
	}
}
