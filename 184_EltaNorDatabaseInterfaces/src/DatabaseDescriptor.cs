/*
 * Describes one database target by provider kind, driver and server version, and answers version
 * questions about it. Each Is... property checks the provider before the version, so a matching
 * version under another provider still yields false. Version rules come from ProviderEnums:
 * IsCompatible tests against a threshold, and setVersion filters new values.
 */
namespace EltaNor.DatabaseInterfaces
{
	public sealed class DatabaseDescriptor
	{
		private ProviderType provider;

		private ProviderDriver driver;

		private ServerVersion version;

		public ProviderType Provider
		{
			get
			{
				return this.provider;
			}
		}

		public ServerVersion Version
		{
			get
			{
				return this.version;
			}
		}

		public ProviderDriver Driver
		{
			get
			{
				return this.driver;
			}
		}

		public bool IsSAP
		{
			get
			{
				return this.provider == ProviderType.Sap;
			}
		}

		public bool IsAS2000
		{
			get
			{
				// The provider is checked first because ServerVersion is one enum holding every
				// provider's versions; the properties below do the same.
				if (this.provider != ProviderType.AS)
				{
					return false;
				}
				return this.version == ServerVersion.AS2000;
			}
		}

		public bool IsAS2005
		{
			get
			{
				if (this.provider != ProviderType.AS)
				{
					return false;
				}
				return this.version == ServerVersion.AS2005;
			}
		}

		public bool IsAS2008
		{
			get
			{
				if (this.provider != ProviderType.AS)
				{
					return false;
				}
				return this.version == ServerVersion.AS2008;
			}
		}

		public bool IsBIS11
		{
			get
			{
				if (this.provider != ProviderType.BIS)
				{
					return false;
				}
				return this.version == ServerVersion.BIS11;
			}
		}

		public bool IsBIS12
		{
			get
			{
				if (this.provider != ProviderType.BIS)
				{
					return false;
				}
				return this.version == ServerVersion.BIS12;
			}
		}

		public bool IsAlea10
		{
			get
			{
				if (this.provider != ProviderType.Alea)
				{
					return false;
				}
				return this.version == ServerVersion.Alea10;
			}
		}

		public bool IsAlea103
		{
			get
			{
				if (this.provider != ProviderType.Alea)
				{
					return false;
				}
				// Alea103 and Alea1031 both count here, so either one returns true.
				if (this.version != ServerVersion.Alea103)
				{
					return this.version == ServerVersion.Alea1031;
				}
				return true;
			}
		}

		public DatabaseDescriptor(ProviderType _provider, ServerVersion _version)
		{
			// Fields start at Unknown and are then overwritten, so the value not passed (here the
			// driver) stays Unknown. No constructor checks the pair against ProviderEnums.
			this.provider = ProviderType.Unknown;
			this.driver = ProviderDriver.Unknown;
			this.version = ServerVersion.Unknown;
			this.provider = _provider;
			this.version = _version;
		}

		public DatabaseDescriptor(ProviderType _provider, ProviderDriver _driver)
		{
			this.provider = ProviderType.Unknown;
			this.driver = ProviderDriver.Unknown;
			this.version = ServerVersion.Unknown;
			this.provider = _provider;
			this.driver = _driver;
		}

		public DatabaseDescriptor(ProviderType _provider, ProviderDriver _driver, ServerVersion _version)
		{
			this.provider = ProviderType.Unknown;
			this.driver = ProviderDriver.Unknown;
			this.version = ServerVersion.Unknown;
			this.provider = _provider;
			this.driver = _driver;
			this.version = _version;
		}

		/// <summary>
		/// For AS the threshold acts as a minimum, so current AS2008 passes a threshold of AS2005;
		/// other providers need an exact match.
		/// </summary>
		public bool IsCompatible(ServerVersion versionThreshold)
		{
			return ProviderEnums.IsCompatible(this.provider, this.version, versionThreshold);
		}

		/// <summary>
		/// A value ProviderEnums rejects for this provider is ignored without an exception. For
		/// example, AS with AS2000 leaves the version unchanged, although the constructor accepts
		/// that pair.
		/// </summary>
		public void setVersion(ServerVersion value)
		{
			if (ProviderEnums.IsCompatible(this.provider, value))
			{
				this.version = value;
			}
		}
	}
}
