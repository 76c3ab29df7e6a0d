using System;
using System.Diagnostics;
using System.Reflection;

using ZalneZa.Common.Exceptions;
using ApplicationResources = ZalneZa.Common.Application.Resources.Strings;

namespace ZalneZa.Common.Application
{
    /// <summary>
    /// Gets the common application info.
    /// Methods can be overriden to provide values not available in the executable itself.
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        private Version _version;

        public ApplicationInfo()
        {
            // Read once at construction; later changes to the entry assembly or file are not
            // reflected.
            _version = GetVersion();
        }

        public Version Version
        {
            get
            {
                return _version;
            }
        }

        /// <summary>
        /// Gets the major + minor version.
        /// </summary>
        public string ShortVersion
        {
            get
            {
                return string.Format("{0}.{1}", _version.Major, _version.Minor);
            }
        }

        /// <summary>
        /// Gets the whole version.
        /// </summary>
        public string LongVersion
        {
            get
            {
                return string.Format("{0}.{1}.{2}.{3}", _version.Major, _version.Minor, _version.Build, _version.Revision);
            }
        }

        /// <summary>
        /// Gets the company.
        /// </summary>
        public string Company
        {
            get
            {
                return CompanyName;
            }
        }

        /// <summary>
        /// Gets the company web page.
        /// </summary>
        public string CompanyWeb
        {
            get
            {
                return CompanyWebPage;
            }
        }

        public string CompanyEmail
        {
            get
            {
                return CompanyEmailAddress;
            }
        }

        public string CompanySupportSite
        {
            get
            {
                return CompanySupportSiteUrl;
            }
        }

        public string Name
        {
            get
            {
                return ApplicationName;
            }
        }

        public string LongName
        {
            get
            {
                return string.Format("{0} {1}", ProductCategoryShort, ApplicationName);
            }
        }

        public string Category
        {
            get
            {
                return ProductCategoryLong;
            }
        }

        public string Description
        {
            get
            {
                return ApplicationDescription;
            }
        }

        public string Copyright
        {
            get
            {
                return CopyrightLong;
            }
        }

        public string ShortCopyright
        {
            get
            {
                return CopyrightShort;
            }
        }

        /// <summary>
        /// Gets the application version.
        /// </summary>
        protected virtual Version GetVersion()
        {
            // GetEntryAssembly is null when the process was not started from a managed executable,
            // so the file version of the executable is used instead.
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            if (entryAssembly != null)
            {
                return entryAssembly.GetName().Version;
            }

            try
            {
                // HACK: Retrieve the version from the executable. This is not perfect, but it should do for now.
                FileVersionInfo executableInfo = FileVersionInfo.GetVersionInfo(FrameworkEnvironment.ProcessExecutableFullName);
                // new Version throws on a null or malformed FileVersion; that failure is reported
                // as CommonException.
                return new Version(executableInfo.FileVersion);
            }
            catch (Exception e)
            {
                throw new CommonException(GetType(), e, "There is no way to get your application version.");
            }
        }

        /// <summary>
        /// Gets the product category (complete).
        /// </summary>
        protected virtual string ProductCategoryLong
        {
            get
            {
                return ApplicationResources.ProductCategoryLong;
            }
        }

        /// <summary>
        /// Gets the product category (short).
        /// </summary>
        protected virtual string ProductCategoryShort
        {
            get
            {
                return ApplicationResources.ProductCategoryShort;
            }
        }

        /// <summary>
        /// Gets the application name.
        /// </summary>
        protected virtual string ApplicationName
        {
            get
            {
                // Depends on ApplicationContext.Instance. Reading this during the context
                // constructor via CreateApplicationInfo sees no primary instance yet when this is
                // the first context.
                return ApplicationContext.Descriptor.Name;
            }
        }

        /// <summary>
        /// Gets the application description.
        /// </summary>
        protected virtual string ApplicationDescription
        {
            get
            {
                return ApplicationContext.Descriptor.Description;
            }
        }

        /// <summary>
        /// Gets the name of the company developing the application.
        /// </summary>
        protected virtual string CompanyName
        {
            get
            {
                return ApplicationResources.CompanyName;
            }
        }

        /// <summary>
        /// Gets the email address of application's support.
        /// </summary>
        protected virtual string CompanyEmailAddress
        {
            get
            {
                return ApplicationResources.CompanyEmail;
            }
        }

        /// <summary>
        /// Gets the web page of the company developing the application.
        /// </summary>
        protected virtual string CompanyWebPage
        {
            get
            {
                return ApplicationResources.CompanyWeb;
            }
        }

        protected virtual string CompanySupportSiteUrl
        {
            get
            {
                return ApplicationResources.CompanySupportSite;
            }
        }

        protected virtual string CopyrightLong
        {
            get
            {
                return ApplicationResources.CopyrightLong;
            }
        }

        protected virtual string CopyrightShort
        {
            get
            {
                return ApplicationResources.CopyrightShort;
            }
        }
    }
}
