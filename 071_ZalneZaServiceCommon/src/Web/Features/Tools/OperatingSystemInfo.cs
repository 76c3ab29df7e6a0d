using System;
using System.Runtime.InteropServices;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;

namespace ZalneZa.Service.Common.Web.Features.Tools
{
    /// <summary>
    /// Operating system details around environment features.
    /// </summary>
    public sealed class OperatingSystemInfo
    {
        /// <summary>
        /// Compared against the full Version, so 6.0 with any build or revision passes and 5.2 does
        /// not.
        /// </summary>
        private static readonly Version MinimalSupportedOs = new Version(6, 0);

        /// <summary>
        /// Information about the current operating system.
        /// </summary>
        public static readonly OperatingSystemInfo Current = new OperatingSystemInfo();

        /// <summary>
        /// Filled once in the constructor; every edition and product-type query reads this
        /// snapshot, so values never change for the life of the process.
        /// </summary>
        private readonly WinApi.OsVersionInfoEx _versionInfo;
        /// <summary>
        /// Filled by GetNativeSystemInfo, so a 32-bit process on a 64-bit system still sees the
        /// real processor architecture here.
        /// </summary>
        private readonly WinApi.SystemInfo _systemInfo;

        private string _name;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemInfo"/> class.
        /// </summary>
        private OperatingSystemInfo()
        {
            // StructSize must be set before the call so the native side accepts the extended
            // layout; with a wrong size GetVersionEx fails and the constructor throws.
            _versionInfo = new WinApi.OsVersionInfoEx { StructSize = (uint)Marshal.SizeOf(_versionInfo) };
            // A failure here is fatal: Current is built by a static initializer, so the exception
            // surfaces as a type initialization failure on first use of the class.
            if (!WinApi.GetVersionEx(ref _versionInfo))
            {
                throw new CommonException(GetType(), "Native call GetVersionInfoEx failed");
            }

            // GetNativeSystemInfo returns no status, so the struct is used as filled without any
            // check.
            _systemInfo = new WinApi.SystemInfo();
            WinApi.GetNativeSystemInfo(ref _systemInfo);
        }

        /// <summary>
        /// Version of the operating system.
        /// </summary>
        public Version Version
        {
            get
            {
                // Version comes from Environment.OSVersion rather than from _versionInfo, so name
                // and version checks may differ from the native major/minor fields on systems that
                // report a compatibility version to the process.
                return Environment.OSVersion.Version;
            }
        }

        /// <summary>
        /// Version of the operating system formatted as string.
        /// </summary>
        public string VersionString
        {
            get
            {
                return Environment.OSVersion.VersionString;
            }
        }

        /// <summary>
        /// Returns true if the system is a Server.
        /// </summary>
        public bool IsServer
        {
            get
            {
                return _versionInfo.ProductType == WinApi.ProductType.Server;
            }
        }

        /// <summary>
        /// Returns true if the system is a workstation.
        /// </summary>
        public bool IsWorkstation
        {
            get
            {
                return _versionInfo.ProductType == WinApi.ProductType.Workstation;
            }
        }

        /// <summary>
        /// Returns true if the system is a domain controller service.
        /// </summary>
        public bool IsDomainController
        {
            get
            {
                return _versionInfo.ProductType == WinApi.ProductType.DomainController;
            }
        }

        /// <summary>
        /// Name of the operating system.
        /// </summary>
        public string Name
        {
            get
            {
                // Lazy cache; two threads may both compute the name, which is harmless because
                // GetName has no side effects and returns the same string.
                return _name ?? (_name = GetName());
            }
        }

        /// <summary>
        /// Service Pack installed on the system. Typically returns null.
        /// </summary>
        public string ServicePack
        {
            get
            {
                return _versionInfo.CsdVersion;
            }
        }

        /// <summary>
        /// Service Pack version installed on the system.
        /// </summary>
        public int ServicePackMajor
        {
            get
            {
                return _versionInfo.ServicePackMajor;
            }
        }

        /// <summary>
        /// Service Pack version (minor) installed on the system.
        /// </summary>
        public int ServicePackMinor
        {
            get
            {
                return _versionInfo.ServicePackMinor;
            }
        }

        /// <summary>
        /// Processor architecture as reported by the native system information.
        /// </summary>
        public Architecture ProcessorArchitecture
        {
            get
            {
                // Arm, Ia64 and any other native value fall through to Unknown.
                switch (_systemInfo.ProcessorArchitecture)
                {
                    case WinApi.CpuArchitecture.Intel:
                        return OperatingSystemInfo.Architecture.Bit32;

                    case WinApi.CpuArchitecture.Amd64:
                        return OperatingSystemInfo.Architecture.Bit64;
                }

                return OperatingSystemInfo.Architecture.Unknown;
            }
        }

        /// <summary>
        /// Operating system architecture. If 32-bit process is executed on x64 operating system,
        /// process architecture returns 32-bit, but system architecture returns 64-bit. In 64-bit
        /// processes this property is identical to process architecture.
        /// </summary>
        public Architecture SystemArchitecture
        {
            get
            {
                // Pointer size gives process bitness: 4 bytes means a 32-bit process, which may
                // still run under WOW64 on a 64-bit system.
                switch (IntPtr.Size)
                {
                    case 4:
                        return Is32BitProcessOn64BitProcessor ? Architecture.Bit64 : Architecture.Bit32;

                    case 8:
                        return Architecture.Bit64;
                }

                return Architecture.Unknown;
            }
        }

        /// <summary>
        /// Operating system architecture of the current process. In 32-bit processes this
        /// property always returns 32-bit.
        /// </summary>
        public Architecture ProcessArchitecture
        {
            get
            {
                // Unlike SystemArchitecture, this ignores WOW64, so a 32-bit process on x64
                // reports Bit32.
                switch (IntPtr.Size)
                {
                    case 4:
                        return Architecture.Bit32;

                    case 8:
                        return Architecture.Bit64;
                }

                return Architecture.Unknown;
            }
        }

        private WinApi.SuiteMask SuiteMask
        {
            get
            {
                return _versionInfo.SuiteMask;
            }
        }

        /// <summary>
        /// Returns whether this operating system provides all features necessary for
        /// running Dorveren BI Performance Server.
        /// </summary>
        public static bool IsRunningSupportedOs
        {
            get
            {
                // we're not checking build number here, because in practice, all environments
                // start from this version and we don't require any additional APIs, so there's
                // no point having per-build settings here
                return MinimalSupportedOs <= Current.Version;
            }
        }

        /// <summary>
        /// Returns whether this operating system is newer or equal to Windows Vista.
        /// </summary>
        public static bool IsWindowsVistaOrNewer
        {
            get
            {
                var osVersion = Current.Version;
                // Minor >= 0 is always true, so this is effectively Major >= 6.
                return osVersion.Major >= 6 && osVersion.Minor >= 0;
            }
        }

        /// <summary>
        /// Returns whether this operating system is newer or equal to Windows 7 or Server 2008 R2
        /// </summary>
        public static bool IsWindows7OrNewer
        {
            get
            {
                var osVersion = Current.Version;
                return osVersion.Major > 6 || (osVersion.Major == 6 && osVersion.Minor >= 1);
            }
        }

        /// <summary>
        /// Returns whether this operating system is newer or equal to Windows 8 or Server 2012
        /// </summary>
        public static bool IsWindows8OrNewer
        {
            get
            {
                var osVersion = Current.Version;
                return osVersion.Major > 6 || (osVersion.Major == 6 && osVersion.Minor >= 2);
            }
        }

        /// <summary>
        /// Returns whether this operating system is newer or equal to Windows 8.1 or Server 2012 R2
        /// </summary>
        public static bool IsWindows81OrNewer
        {
            get
            {
                var osVersion = Current.Version;
                return osVersion.Major > 6 || (osVersion.Major == 6 && osVersion.Minor >= 3);
            }
        }

        /// <summary>
        /// Returns whether this operating system is newer or equal to Windows 10 or Server 2016 (or later)
        /// </summary>
        public static bool IsWindows10OrNewer
        {
            get
            {
                var osVersion = Current.Version;
                // 6.4 covers preview builds that reported version 6.4; other versions from 6.4 up
                // to 9.x also count as newer.
                return (osVersion.Major == 6 && osVersion.Minor >= 4) || osVersion.Major >= 10;
            }
        }

        /// <summary>
        /// Processor architecture enumeration.
        /// </summary>
        public enum Architecture
        {
            /// <summary>Bitness of the system cannot be identified.</summary>
            Unknown = 0,

            /// <summary>32-bit operating system.</summary>
            Bit32 = 32,

            /// <summary>64-bit operating system.</summary>
            Bit64 = 64
        }

        /// <summary>
        /// The export is looked up at run time instead of bound with DllImport, so a kernel32
        /// without IsWow64Process yields false instead of an EntryPointNotFoundException.
        /// </summary>
        private static bool Is32BitProcessOn64BitProcessor
        {
            get
            {
                var isWow64Process = false;
                // LoadLibrary increments the module's reference count and there is no matching
                // FreeLibrary; kernel32 is always loaded, so the count only grows.
                IntPtr moduleHandle = WinApi.LoadLibrary("kernel32");
                if (moduleHandle != IntPtr.Zero)
                {
                    IntPtr processAddress = WinApi.GetProcAddress(moduleHandle, "IsWow64Process");
                    if (processAddress != IntPtr.Zero)
                    {
                        var function = (IsWow64ProcessDelegate)Marshal.GetDelegateForFunctionPointer(
                            processAddress,
                            typeof(IsWow64ProcessDelegate));

                        // A failed native call leaves the out value undefined, so it is forced
                        // back to false.
                        if (!function(System.Diagnostics.Process.GetCurrentProcess().Handle, out isWow64Process))
                        {
                            isWow64Process = false;
                        }
                    }
                }

                return isWow64Process;
            }
        }

        private string GetName()
        {
            return GetName(Version);
        }

        private string GetName(Version v)
        {
            // For every major version the outer name is a broad family label, then replaced by the
            // inner switch when minor and build match a known release; unmatched builds keep the
            // family label.
            ArgumentValidator.IsNotNull("v", v);

            var name = "Unknown";
            switch (v.Major)
            {
                case 3:
                    name = "Windows NT 3.x";
                    switch (v.Minor)
                    {
                        case 1: name = "Windows NT 3.1"; break;
                        case 5: name = "Windows NT 3.5"; break;
                        case 51: name = "Windows NT 3.51"; break;
                    }
                    break;

                case 4:
                    name = "Windows 95/98/ME/NT4.0";
                    switch (v.Minor)
                    {
                        case 0:
                            // Major 4 minor 0 is shared by the NT 4.0 and 95 lines, so the product
                            // type, PlatformId and CSD letter tell them apart.
                            if (IsServer)
                            {
                                name = "Windows NT 4.0 Server";
                            }
                            else if (_versionInfo.PlatformId == 2)
                            {
                                name = "Windows NT 4.0 Workstation";
                            }
                            else if (_versionInfo.CsdVersion == "B" || _versionInfo.CsdVersion == "C")
                            {
                                name = "Windows 95 OSR2";
                            }
                            else
                            {
                                name = "Windows 95";
                            }

                            break;

                        case 10:
                            if (_versionInfo.CsdVersion == "A")
                            {
                                name = "Windows 98 SE";
                            }
                            else
                            {
                                name = "Windows 98";
                            }

                            break;

                        case 90:
                            name = "Windows ME";
                            break;
                    }

                    break;

                case 5:
                    name = "Windows XP/2000/2003";
                    switch (v.Minor)
                    {
                        case 0:
                            name = "Windows 2000";
                            break;

                        case 1:
                            name = "Windows XP";
                            break;

                        case 2:
                            // 5.2 is shared by XP x64, Home Server and Server 2003; order matters,
                            // because the workstation plus x64 test must run before the server
                            // checks.
                            if (IsWorkstation && _systemInfo.ProcessorArchitecture == WinApi.CpuArchitecture.Amd64)
                            {
                                name = "Windows XP x64";
                            }
                            else if (SuiteMask.HasFlag(WinApi.SuiteMask.WhServer))
                            {
                                name = "Windows Home Server";
                            }
                            else if (WinApi.GetSystemMetrics(WinApi.SystemMetrics.ServerR2) == 0)
                            {
                                name = "Windows Server 2003";
                            }
                            else
                            {
                                name = "Windows Server 2003 R2";
                            }

                            break;
                    }

                    break;

                case 6:
                    name = "Windows Vista/7/8/8.1/10/2008/2012";
                    switch (v.Minor)
                    {
                        case 0:
                            name = "Windows Vista/2008";
                            switch (v.Build)
                            {
                                case 6000:
                                    name = "Windows Vista";
                                    break;

                                case 6001:
                                    if (IsWorkstation)
                                    {
                                        name = "Windows Vista SP1";
                                    }
                                    else
                                    {
                                        name = "Windows Server 2008";
                                    }

                                    break;

                                case 6002:
                                    if (IsWorkstation)
                                    {
                                        name = "Windows Vista SP2";
                                    }
                                    else
                                    {
                                        name = "Windows Server 2008 SP2";
                                    }

                                    break;
                            }

                            break;

                        case 1:
                            name = "Windows 7/2008R2";
                            switch (v.Build)
                            {
                                case 7600:
                                    // The Home Server suite flag is checked first because that
                                    // system also reports build 7600 and is not a workstation.
                                    if (SuiteMask.HasFlag(WinApi.SuiteMask.WhServer))
                                    {
                                        name = "Windows Home Server 2011";
                                    }
                                    else if (IsWorkstation)
                                    {
                                        name = "Windows 7";
                                    }
                                    else
                                    {
                                        name = "Windows Server 2008 R2";
                                    }

                                    break;

                                case 7601:
                                    if (IsWorkstation)
                                    {
                                        name = "Windows 7 SP1";
                                    }
                                    else
                                    {
                                        name = "Windows Server 2008 R2 SP1";
                                    }

                                    break;
                            }

                            break;

                        case 2:
                            name = "Windows 8/2012";
                            switch (v.Build)
                            {
                                case 9200:
                                    if (IsWorkstation)
                                    {
                                        name = "Windows 8";
                                    }
                                    else
                                    {
                                        name = "Windows Server 2012";
                                    }

                                    break;
                            }

                            break;

                        case 3:
                            name = "Windows 8.1/2012R2";
                            switch (v.Build)
                            {
                                case 9600:
                                    if (IsWorkstation)
                                    {
                                        name = "Windows 8.1";
                                    }
                                    else
                                    {
                                        name = "Windows Server 2012 R2";
                                    }

                                    break;
                            }

                            break;

                        case 4:
                            name = "Windows 10 Technical Preview";
                            break;
                    }

                    break;

                case 10:
                {
                    name = "Windows 10";
                    // Builds up to 9901 with major 10 are treated as preview builds; for example
                    // 10.0.9926 is named plain "Windows 10".
                    if (v.Minor == 0 && v.Build <= 9901)
                    {
                        name = "Windows 10 Technical Preview";
                    }

                    break;
                }

                default:
                    name = string.Format("Unknown (v{0})", v);
                    break;
            }

            return name;
        }

        private delegate bool IsWow64ProcessDelegate(
            [In] IntPtr handle,
            out bool isWow64Process);

        /// <summary>
        /// Native declarations; struct field order and widths must match the Win32 layouts exactly,
        /// since they are marshalled by value in sequence.
        /// </summary>
        private static class WinApi
        {
            [DllImport("kernel32", EntryPoint = "GetVersionEx")]
            public static extern bool GetVersionEx(ref OsVersionInfoEx osvi);

            [DllImport("User32.dll", EntryPoint = "GetSystemMetrics")]
            public static extern int GetSystemMetrics(SystemMetrics valor);

            [DllImport("kernel32.dll", EntryPoint = "GetNativeSystemInfo")]
            public static extern void GetNativeSystemInfo(ref SystemInfo systemInfo);

            [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
            public static extern IntPtr LoadLibrary(string libraryName);

            [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
            public static extern IntPtr GetProcAddress(IntPtr hwnd, string procedureName);

            public enum CpuArchitecture : ushort
            {
                /// <summary>x86</summary>
                Intel = 0,

                /// <summary>ARM</summary>
                Arm = 5,

                /// <summary>Intel Itanium-based</summary>
                Ia64 = 6,

                /// <summary>x64 (AMD or Intel)</summary>
                Amd64 = 9,

                /// <summary>unknown architecture</summary>
                Unknown = 0xFFFF
            }

            public struct OsVersionInfoEx
            {
                public uint StructSize;

                public uint MajorVersion;
                public uint MinorVersion;
                public uint BuildNumber;
                public uint PlatformId;

                /// <summary>
                /// Fixed 128-character inline buffer as in the native struct; changing SizeConst
                /// shifts every following field and breaks StructSize.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
                public string CsdVersion;

                public ushort ServicePackMajor;
                public ushort ServicePackMinor;

                public SuiteMask SuiteMask;
                public ProductType ProductType;

                public byte Reserved;
            }

            public enum ProductType : byte
            {
                /// <summary>Workstation</summary>
                Workstation = 1,

                /// <summary>Domain controller service present</summary>
                DomainController = 2,

                /// <summary>Server (more granular information in suite mask)</summary>
                Server = 3
            }

            [Flags]
            public enum SuiteMask : ushort
            {
                /// <summary>Microsoft BackOffice components are installed.</summary>
                BackOffice = 4,

                /// <summary>Windows Web Server 2003 is installed.</summary>
                Blade = 1024,

                /// <summary>Windows Compute Cluster Server 2003 is installed.</summary>
                ComputeServer = 16384,

                /// <summary>Windows Server 2003 Datacenter Edition is installed.</summary>
                DataCenter = 128,

                /// <summary>Windows Server 2003 Enterprise Edition is installed.</summary>
                Enterprise = 2,

                /// <summary>A Windows XP or Windows 2000 Embedded operating system is installed.</summary>
                EmbeddedNt = 64,

                /// <summary>Windows XP Home Edition is installed.</summary>
                Personal = 512,

                /// <summary>Terminal Services is installed, but only one interactive session is supported.</summary>
                SingleUserTs = 256,

                /// <summary>Microsoft Small Business Server is installed.</summary>
                SmallBusiness = 1,

                /// <summary>Microsoft Small Business Server is installed with the restrictive client license in force.</summary>
                SmallBusinessRestricted = 32,

                /// <summary>Windows Storage Server 2003 is installed.</summary>
                StorageServer = 8192,

                /// <summary>Remote Desktop is enabled.</summary>
                Terminal = 16,

                /// <summary>Windows Home Server is installed.</summary>
                WhServer = 32768
            }

            public struct SystemInfo
            {
                public CpuArchitecture ProcessorArchitecture;

                /// <summary>
                /// Padding field after the 16-bit architecture value; removing it misaligns the
                /// rest of the struct.
                /// </summary>
                public ushort Reserved;
                public uint PageSize;
                public IntPtr MinimumApplicationAddress;
                public IntPtr MaximumApplicationAddress;
                public IntPtr ActiveProcessorMask;
                public uint NumberOfProcessors;
                public uint ProcessorType;
                public uint AllocationGranularity;
                public ushort ProcessorLevel;
                public ushort ProcessorRevision;
            }

            public enum SystemMetrics : int
            {
                ServerR2 = 89
            }
        }
    }
}
