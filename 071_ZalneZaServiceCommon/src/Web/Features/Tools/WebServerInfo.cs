using System;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using Microsoft.Win32;

namespace ZalneZa.Service.Common.Web.Features.Tools
{
    /// <summary>
    /// Provides information about version of web server (IIS).
    /// </summary>
    public sealed class WebServerInfo : IComparable<WebServerInfo>
    {
        /// <summary>
        /// Sentinel for "not installed": version 0.0 sorts below every real version, so all OrNewer
        /// checks return false.
        /// </summary>
        private static readonly WebServerInfo WebServerVeryOld = new WebServerInfo(new Version(0, 0));

        /// <summary>Definition of IIS 5.0</summary>
        public static readonly WebServerInfo WebServer50 = new WebServerInfo(new Version(5, 0));

        /// <summary>Definition of IIS 5.1</summary>
        public static readonly WebServerInfo WebServer51 = new WebServerInfo(new Version(5, 1));

        /// <summary>Definition of IIS 6.0</summary>
        public static readonly WebServerInfo WebServer60 = new WebServerInfo(new Version(6, 0));

        /// <summary>Definition of IIS 7.0</summary>
        public static readonly WebServerInfo WebServer70 = new WebServerInfo(new Version(7, 0));

        /// <summary>Definition of IIS 7.5</summary>
        public static readonly WebServerInfo WebServer75 = new WebServerInfo(new Version(7, 5));

        /// <summary>Definition of IIS 8.0</summary>
        public static readonly WebServerInfo WebServer80 = new WebServerInfo(new Version(8, 0));

        /// <summary>Definition of IIS 8.5</summary>
        public static readonly WebServerInfo WebServer85 = new WebServerInfo(new Version(8, 5));

        /// <summary>
        /// Sentinel for systems newer than any known mapping; 9999.9999 compares as newer than
        /// every defined version.
        /// </summary>
        private static readonly WebServerInfo WebServerVeryNew = new WebServerInfo(new Version(9999, 9999));

        /// <summary>Lower-bound of supported IIS version.</summary>
        public static readonly WebServerInfo MinSupportedVersion = WebServer75;

        /// <summary>Gets currently installed version of web server.</summary>
        public static readonly WebServerInfo Current = GetCurrent();

        private readonly Version _version;

        private WebServerInfo(Version version)
        {
            ArgumentValidator.IsNotNull("version", version);
            _version = version;
        }

        /// <summary>Gets whether web server is supported by BIPS.</summary>
        public bool IsSupportedVersion
        {
            get
            {
                // Plain Version comparison, so 7.5 and 10.0 pass while 7.0 fails.
                return _version >= MinSupportedVersion._version;
            }
        }

        /// <summary>Gets whether IIS is installed on current computer.</summary>
        public static bool IsInstalled
        {
            get
            {
                // Reference comparison against the sentinel; a registry key with both values
                // missing yields a new 0.0 instance that is not the sentinel, so it still counts
                // as installed.
                return Current != null && Current != WebServerVeryOld;
            }
        }

        /// <summary>Gets whether IIS is newer or equal to 7.0.</summary>
        public static bool IsWebServer70OrNewer
        {
            get
            {
                return Current._version >= WebServer70._version;
            }
        }

        /// <summary>Gets whether IIS is newer or equal to 7.5.</summary>
        public static bool IsWebServer75OrNewer
        {
            get
            {
                return Current._version >= WebServer75._version;
            }
        }

        /// <summary>Gets whether IIS is newer or equal to 8.0.</summary>
        public static bool IsWebServer80OrNewer
        {
            get
            {
                return Current._version >= WebServer80._version;
            }
        }

        /// <summary>Gets whether IIS is newer or equal to 8.5.</summary>
        public static bool IsWebServer85OrNewer
        {
            get
            {
                return Current._version >= WebServer85._version;
            }
        }

        /// <summary>
        /// Compares the current instance with another object of the same version and returns
        /// an integer that indicates whether the current instance precedes, follows, or occurs in the
        /// same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has these meanings: Value Meaning Less than zero. This 
        /// instance precedes <paramref name="other"/> in the sort order. Zero. This instance occurs in the same position in the sort order as <paramref name="other"/>. 
        /// Greater than zero. This instance follows <paramref name="other"/> in the sort order. 
        /// </returns>
        public int CompareTo(WebServerInfo other)
        {
            // Throws NullReferenceException when other is null.
            var compareTo = _version.CompareTo(other._version);
            return compareTo;
        }

        private static WebServerInfo GetCurrent()
        {
            WebServerInfo result = null;
            // Reads the IIS setup key; an absent key means IIS is not installed and the sentinel
            // is returned.
            using (var parameters = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\InetStp"))
            {
                if (parameters != null)
                {
                    // The cast assumes DWORD values; a value stored as another registry type
                    // throws InvalidCastException during static initialization.
                    var major = (int)parameters.GetValue("MajorVersion", 0);
                    var minor = (int)parameters.GetValue("MinorVersion", 0);

                    result = new WebServerInfo(new Version(major, minor));
                }
            }

            if (result == null)
            {
                result = WebServerVeryOld;
            }

            return result;
        }

        /// <summary>
        /// Maps the OS version to the IIS version shipped with it, for example 6.1 to IIS 7.5 and
        /// 6.4 to IIS 8.5; 5.x minors above 2 throw.
        /// </summary>
        private static WebServerInfo GetFromOperatingSystemVersion()
        {
            WebServerInfo result;
            var currentOsVersion = OperatingSystemInfo.Current.Version;
            if (currentOsVersion.Major < 5)
            {
                result = WebServerVeryOld;
            }
            else if (currentOsVersion.Major > 6)
            {
                result = WebServerVeryNew;
            }
            else
            {
                switch (currentOsVersion.Major)
                {
                    case 5:
                        switch (currentOsVersion.Minor)
                        {
                            case 0: result = WebServer50; break;
                            case 1: result = WebServer51; break;
                            case 2: result = WebServer60; break;
                            default: throw new CommonException(typeof(WebServerInfo), "Unknown version of operating system: {0}", currentOsVersion);
                        }

                        break;

                    case 6:
                        switch (currentOsVersion.Minor)
                        {
                            case 0: result = WebServer70; break;
                            case 1: result = WebServer75; break;
                            case 2: result = WebServer80; break;
                            case 3: result = WebServer85; break;
                            case 4: result = WebServer85; break;
                            default: result = WebServerVeryNew; break;
                        }

                        break;

                    default:
                        result = WebServerVeryNew;
                        break;
                }
            }

            return result;
        }
    }
}
