/*
 * Describes the running application from the entry assembly's attributes, and uses this library's
 * assembly when there is no entry assembly. The version and the folder come from the assembly that
 * holds ApplicationInfo itself. Every attribute read goes through one helper that turns a missing
 * attribute into an empty string. Name falls back to the assembly name and LongName falls back to
 * Name. Folder paths always end with a directory separator.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using QuateTo.Tools;

namespace EltaNor.Common
{
    /// <summary>
    /// What the running application is: its type, and the name, version and company the program's
    /// assembly carries; Path is the program's folder and DWRootPath the folder above it (both end
    /// with a separator); the version is that of the object model's assemblies.
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        private readonly ApplicationType type;
        private readonly Assembly program;
        private readonly Version version;
        private ZalneZa.Common.UserInterface.OemResources oemResources;

        public ApplicationInfo(ApplicationType _type)
        {
            type = _type;
            // GetEntryAssembly returns null when the process was started from unmanaged code,
            // which is why the fallback is needed.
            program = Assembly.GetEntryAssembly() ?? typeof(ApplicationInfo).Assembly;
            version = typeof(ApplicationInfo).Assembly.GetName().Version;
        }

        public ApplicationType Type
        {
            get { return type; }
        }

        public Version Version
        {
            get { return version; }
        }

        // No preferred Java runtime is known for the object model's applications.
        public JavaVersionDescriptor PreferredJavaVersion
        {
            get { return null; }
        }

        public string ShortVersion
        {
            get { return version.ToString(2); }
        }

        public string VersionWithSR
        {
            get { return version.ToString(3); }
        }

        public string LongVersion
        {
            get { return version.ToString(); }
        }

        public string Path
        {
            get { return WithSeparator(System.IO.Path.GetDirectoryName(typeof(ApplicationInfo).Assembly.Location)); }
        }

        public string DWRootPath
        {
            get
            {
                // The trailing separator is trimmed first so that GetParent returns the folder
                // above and not the folder itself; for example "/opt/app/bin/" yields "/opt/app/".
                DirectoryInfo parent = Directory.GetParent(Path.TrimEnd(System.IO.Path.DirectorySeparatorChar));
                // At the top of a drive there is no parent, so the program folder itself is
                // returned.
                return parent == null ? Path : WithSeparator(parent.FullName);
            }
        }

        public string RegistryRoot
        {
            // With Company "C" and Name "N" this gives SOFTWARE\C\N\; a missing attribute leaves
            // that segment empty.
            get { return string.Format(@"SOFTWARE\{0}\{1}\", Company, Name); }
        }

        public string Company
        {
            get { return Attribute<AssemblyCompanyAttribute>(a => a.Company); }
        }

        public string CompanyWeb
        {
            get { return string.Empty; }
        }

        public string CompanyEmail
        {
            get { return string.Empty; }
        }

        public string Name
        {
            get
            {
                string product = Attribute<AssemblyProductAttribute>(a => a.Product);
                // Falls back to the program assembly's simple name when the product attribute is
                // missing or empty.
                return string.IsNullOrEmpty(product) ? program.GetName().Name : product;
            }
        }

        public string LongName
        {
            get
            {
                string title = Attribute<AssemblyTitleAttribute>(a => a.Title);
                return string.IsNullOrEmpty(title) ? Name : title;
            }
        }

        /// <summary>
        /// The OEM images and strings: the defaults, as no OEM assembly is named beside the program.
        /// </summary>
        public ZalneZa.Common.UserInterface.OemResources OemResources
        {
            // Created on first read and kept for later reads.
            get { return oemResources ?? (oemResources = new ZalneZa.Common.UserInterface.OemResources(Path, null)); }
        }

        public string Category
        {
            get { return type.ToString(); }
        }

        public string Description
        {
            get { return Attribute<AssemblyDescriptionAttribute>(a => a.Description); }
        }

        public string Copyright
        {
            get { return Attribute<AssemblyCopyrightAttribute>(a => a.Copyright); }
        }

        public string ShortCopyright
        {
            get { return Copyright; }
        }

        private string Attribute<T>(Func<T, string> value) where T : Attribute
        {
            // GetCustomAttribute returns null when the attribute is absent and throws when more
            // than one of that type is applied.
            T attribute = (T)System.Attribute.GetCustomAttribute(program, typeof(T));
            return attribute == null ? string.Empty : value(attribute);
        }

        private static string WithSeparator(string path)
        {
            // Appends the separator only when it is missing, so applying this twice leaves the
            // path unchanged.
            return path.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? path : path + System.IO.Path.DirectorySeparatorChar;
        }
    }
}
