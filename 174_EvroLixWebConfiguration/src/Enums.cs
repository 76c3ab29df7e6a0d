namespace EvroLix.WebConfiguration
{
	/// <summary>How the web services authenticate a user.</summary>
	public enum AuthenticationType
	{
		Anonymous,
		Basic,
		Windows,
		IntegratedWindows,
		Dorveren,
		DorverenLDAP,
		DorverenXti,
		DorverenSSO,
		DorverenFs,
		DorverenFederatedServices,
	}

	/// <summary>IIS 7 application pool pipeline mode.</summary>
	public enum ManagedPipelineMode
	{
		integrated,
		Classic,
	}

	/// <summary>IIS metabase AuthFlags.</summary>
	[System.Flags]
	public enum AuthenticationTypes
	{
		Anonymous = 0x1,
		Basic = 0x2,
		Ntlm = 0x4,
	}

	/// <summary>DCOM authentication level (RPC_C_AUTHN_LEVEL_*).</summary>
	public enum AuthenticationLevel
	{
		Default = 0,
		None = 1,
		Connect = 2,
		Call = 3,
		Packet = 4,
		PacketIntegrity = 5,
		PacketPrivacy = 6,
	}

	/// <summary>The installed IIS version.</summary>
	public enum IIsVersions
	{
		IIs5,
		IIs6,
		IIs7,
		IIs75,
	}

	/// <summary>IIS metabase AppIsolated.</summary>
	public enum ApplicationProtectionTypes
	{
		Low_IISProcess = 0,
		High_Isolated = 1,
		Medium_Pooled = 2,
	}

	/// <summary>IIS metabase AppPoolIdentityType.</summary>
	public enum ApplicationPoolIdentityTypes
	{
		LocalSystem = 0,
		LocalService = 1,
		NetworkService = 2,
		Configurable = 3,
	}

	/// <summary>IIS metabase CPUAction.</summary>
	public enum CPUUsageActionsTypes
	{
		NoAction = 0,
		Shutdown = 1,
	}

	public enum ApplicationExecutePermissionsTypes
	{
		None,
		ScriptOnly,
		ScriptAndExecutable,
	}

	public enum VirtualDirectoryContentsSourceTypes
	{
		DirectoryLocatedOnThisComputer,
		ShareLocatedOnAnotherComputer,
		RedirectorToURL,
	}

	public enum PhysicalPathCredentialsType
	{
		ApplicationUser,
		SpecificUser,
	}

	public enum AspNeImpersonationType
	{
		AuthenticationUser,
		SpecificUser,
	}

	/// <summary>Where the licence is taken from (the registry's mode values 0, 1 and 3 are cast directly).</summary>
	public enum LicenseLocations
	{
		Local = 0,
		ServerWithBroadcast = 1,
		ServerWitoutBroadcast = 2,
		Ignore = 3,
	}

	/// <summary>The environment variables naming the licence server.</summary>
	public enum SystemEnvironmentVariables
	{
		LsHost,
		LsForceHost,
	}

	/// <summary>How a WSPropertyInfo's value is shown.</summary>
	public enum WSPropertyInfoValueType
	{
		NoValue,
		Info,
		Warning,
		TrueFalseValue,
		Value,
		Node,
		ReferenceTable,
		TextFileContent,
	}

	/// <summary>The result of SecurityHelper.ValidateUrl.</summary>
	public enum UrlTestResult
	{
		OK,
		ServerOrPortOrDomainError,
		ServerNameAndCertificateNameMismatch,
		UndefinedCertificateError,
	}

	/// <summary>The memory use of a process (or, summed, of all processes of one name).</summary>
	public struct MemInfo
	{
		public uint nProcessId;
		public uint nPrivateBytes;
		public uint nSharableBytes;
		public uint nUnknownBytes;
	}
}

namespace EvroLix.WebConfiguration.Configuration
{
	public delegate void onConfigurationMessage(string message);
}

namespace EvroLix.WebConfiguration.Security.Certificates
{
	/// <summary>The certificate problem codes (CERT_E_*) that ICertificatePolicy.CheckValidationResult receives.</summary>
	public enum CertificateProblem
	{
		CertUNDEFINED = -1,
		CertOK = 0,
		CertEXPIRED = unchecked((int)0x800B0101),
		CertVALIDITYPERIODNESTING = unchecked((int)0x800B0102),
		CertROLE = unchecked((int)0x800B0103),
		CertPATHLENCONST = unchecked((int)0x800B0104),
		CertCRITICAL = unchecked((int)0x800B0105),
		CertPURPOSE = unchecked((int)0x800B0106),
		CertISSUERCHAINING = unchecked((int)0x800B0107),
		CertMALFORMED = unchecked((int)0x800B0108),
		CertUNTRUSTEDROOT = unchecked((int)0x800B0109),
		CertCHAINING = unchecked((int)0x800B010A),
		CertREVOKED = unchecked((int)0x800B010C),
		CertUNTRUSTEDTESTROOT = unchecked((int)0x800B010D),
		CertREVOCATION_FAILURE = unchecked((int)0x800B010E),
		CertCN_NO_MATCH = unchecked((int)0x800B010F),
		CertWRONG_USAGE = unchecked((int)0x800B0110),
		CertUNTRUSTEDCA = unchecked((int)0x800B0112),
	}
}

namespace EltaNor.WindowsSecurity
{
	/// <summary>kernel32's MEMORY_BASIC_INFORMATION (32-bit layout).</summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct MEMORY_BASIC_INFORMATION
	{
		public System.IntPtr BaseAddress;
		public System.IntPtr AllocationBase;
		public uint AllocationProtect;
		public uint RegionSize;
		public uint State;
		public uint Protect;
		public uint Type;
	}
}
