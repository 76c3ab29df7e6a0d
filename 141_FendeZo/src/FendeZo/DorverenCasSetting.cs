/*
 * Read-only COM wrapper over a CASSettings instance that reports CAS, CAS broker, LDAP and
 * security tenant configuration. Every property reads the wrapped object at the time of the call
 * and returns its value unchanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.ServerAPI.Database;

namespace FendeZo
{
	/// <summary>class to show the various setting informations on Dorveren CAS</summary>
	[Guid("E0A28FBD-0D50-45dc-8C5F-5FDB318DE9FA")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
	[Description("class to show the various setting informations on Dorveren CAS")]
	public sealed class DorverenCasSetting
	{
		private CASSettings m_settings;
		
		/// <summary>
		/// Only code in this assembly can construct it. The argument is not checked for null, so a
		/// null settings object only fails later, with a NullReferenceException, on the first
		/// property read.
		/// </summary>
		internal DorverenCasSetting(CASSettings settings)
		{
			m_settings = settings;
		}

		/// <summary>CAS protocol</summary>
		[DispId(200000)]
		[Description("CAS protocol (HTTP or HTTPS) - Default is HTTPS")]
		public string CasProtocol
		{
			// The value is returned exactly as stored in CASSettings; no default such as HTTPS is
			// substituted here when it is empty.
			get { return m_settings.CasProtocol; }
		}

		/// <summary>server name of the CAS</summary>
		[Description("machine name of the CAS server")]
		[DispId(200010)]
		public string CasServerName
		{
			get { return m_settings.CasServerName; }
		}

		/// <summary>port of the CAS</summary>
		[DispId(200020)]
		[Description("port number of the CAS server e.g. 8080 or 8443(SSL) - Default is 8443")]
		public string CasPort
		{
			// Ports are passed through as strings and are never parsed or range-checked, so a
			// value like "8443" or any malformed text reaches the caller as is.
			get { return m_settings.CasPort; }
		}

		/// <summary>Broker protocol</summary>
		[Description("CAS Broker protocol (HTTP or HTTPS) - default is HTTPS")]
		[DispId(200030)]
		public string CasBrokerProtocol
		{
			get { return m_settings.CasBrokerProtocol; }
		}

		/// <summary>Broker servername</summary>
		[Description("CAS Broker machine name")]
		[DispId(200040)]
		public string CasBrokerServerName
		{
			get { return m_settings.CasBrokerServerName; }
		}

		/// <summary>Broker port</summary>
		[Description("CAS Broker port number e.g. 8080 or 443 (SSL) - default is 443")]
		[DispId(200050)]
		public string CasBrokerPort
		{
			get { return m_settings.CasBrokerPort; }
		}

		/// <summary>LDAP server name</summary>
		[DispId(200060)]
		[Description("LDAP server name")]
		public string LdapServerName
		{
			get { return m_settings.LdapServerName; }
		}

		/// <summary>LDAP port</summary>
		[Description("LDAP port number e.g. 389 or 636(SSL) - default is 389")]
		[DispId(200070)]
		public string LdapPort
		{
			get { return m_settings.LdapPort; }
		}

		/// <summary>root entry for LDAP</summary>
		[Description("LDAP root entry - default is dc=example,dc=com")]
		[DispId(200080)]
		public string RootEntryDN
		{
			get { return m_settings.RootEntryDN; }
		}

		/// <summary>is MyDay 1.1x defined</summary>
		[DispId(200200)]
		[Description("is MyDay 1.1.x security defined")]
		public bool IsSecurity22x
		{
			// Both flags compare the same SecurityVersion value, so at most one of them is true,
			// and both are false for any other enum value.
			get { return (m_settings.SecurityVersion == SecurityVersionEnum.Security22x); }
		}

		/// <summary>is MyDay 1.2 defined</summary>
		[DispId(200210)]
		[Description("is MyDay 1.2 security defined")]
		public bool IsSecurity23x
		{
			get { return (m_settings.SecurityVersion == SecurityVersionEnum.Security23x); }
		}

		/// <summary>tenant key</summary>
		[DispId(200220)]
		[Description("defined tenant to work for")]
		public string TenantKey
		{
			// Reads SecurityTenantKey; the COM-visible name drops the "Security" prefix, and
			// TenantLabel below does the same.
			get { return m_settings.SecurityTenantKey; }
		}

		/// <summary>tenant label</summary>
		[Description("tenant label to use in UI")]
		[DispId(200230)]
		public string TenantLabel
		{
			get { return m_settings.SecurityTenantLabel; }
		}
	}
}
