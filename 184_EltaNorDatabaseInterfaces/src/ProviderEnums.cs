/*
 * Holds the compatibility rules between provider kinds, drivers and server versions as three
 * static checks. They answer which drivers a provider accepts, which versions a provider accepts,
 * and whether a current version meets a required one. DatabaseDescriptor uses the last two for
 * IsCompatible and setVersion.
 */
namespace EltaNor.DatabaseInterfaces
{
	public sealed class ProviderEnums
	{
		public static bool IsCompatible(ProviderType provider, ProviderDriver driver)
		{
			if (provider == ProviderType.Alea)
			{
				// Alea is the only provider that accepts the Native driver.
				return driver == ProviderDriver.Native || driver == ProviderDriver.Unknown || driver == ProviderDriver.XMLA;
			}
			switch (provider)
			{
			case ProviderType.AS:
			case ProviderType.Sap:
			case ProviderType.TM1:
			case ProviderType.MPC:
				return driver == ProviderDriver.Unknown || driver == ProviderDriver.XMLA;
			case ProviderType.Relational:
				// Among the listed providers, only Relational rejects Unknown; it needs one of
				// these four drivers.
				return driver == ProviderDriver.ADONET || driver == ProviderDriver.ODBC || driver == ProviderDriver.OLEDB || driver == ProviderDriver.Custom;
			case ProviderType.DataLink:
			case ProviderType.BIS:
				return driver == ProviderDriver.Unknown;
			}
			return false;
		}

		public static bool IsCompatible(ProviderType provider, ServerVersion version)
		{
			if (provider == ProviderType.Alea)
			{
				return version == ServerVersion.Alea10 || version == ServerVersion.Alea103 || version == ServerVersion.Alea1031;
			}
			switch (provider)
			{
			case ProviderType.AS:
				// AS2000 is not listed, so it is not an accepted AS version here.
				return version == ServerVersion.Unknown || version == ServerVersion.AS2005 || version == ServerVersion.AS2008;
			case ProviderType.BIS:
				return version == ServerVersion.BIS11 || version == ServerVersion.BIS12;
			case ProviderType.MPC:
				return version == ServerVersion.MPC10 || version == ServerVersion.MPC102;
			}
			// Any other provider, such as Sap or Relational, accepts only Unknown.
			return version == ServerVersion.Unknown;
		}

		public static bool IsCompatible(ProviderType provider, ServerVersion versionCurrent, ServerVersion versionThreshold)
		{
			// For AS the threshold acts as a minimum over Unknown, AS2005 and AS2008. An AS
			// threshold outside these three, such as AS2000, falls through to the exact comparison
			// below.
			if (provider == ProviderType.AS)
			{
				if (versionThreshold == ServerVersion.Unknown)
				{
					return versionCurrent == ServerVersion.Unknown || versionCurrent == ServerVersion.AS2005 || versionCurrent == ServerVersion.AS2008;
				}
				else if (versionThreshold == ServerVersion.AS2005)
				{
					return versionCurrent == ServerVersion.AS2005 || versionCurrent == ServerVersion.AS2008;
				}
				else if (versionThreshold == ServerVersion.AS2008)
				{
					return versionCurrent == ServerVersion.AS2008;
				}
			}
			// Other providers need an exact match, so current BIS12 against threshold BIS11 is
			// false.
			return versionCurrent == versionThreshold;
		}
	}
}
