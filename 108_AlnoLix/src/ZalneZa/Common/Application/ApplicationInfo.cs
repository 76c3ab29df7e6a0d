using System;
using System.Reflection;
using ZalneZa.Common.Application.Resources;
using ZalneZa.Common.Exceptions;

namespace ZalneZa.Common.Application
{
    /// <summary>
    /// Provides access to the application's information descriptors.
    /// <remarks>
    ///     This class provides simple access to basic application information.
    /// </remarks>
    /// </summary>
    public class ApplicationInfo : IApplicationInfo
    {
        /// <summary>
        /// Set only by the constructor, so every version property reflects the entry assembly as it
        /// was when this instance was created.
        /// </summary>
        private Version _version;

        public ApplicationInfo()
        {
            // GetVersion is virtual and called from the constructor, so an override runs before
            // the body of a derived constructor and cannot rely on fields that body sets; if it
            // throws, construction fails.
            _version = GetVersion();
        }

        #region IApplicationInfo Members

        public Version Version
        {
            get { return _version; }
        }

        public string ShortVersion
        {
            get { return string.Format("{0}.{1}", _version.Major, _version.Minor); }
        }

        public string LongVersion
        {
            get { return string.Format("{0}.{1}.{2}.{3}", _version.Major, _version.Minor, _version.Build, _version.Revision); }
        }

        public string Company
        {
            get { return CompanyName; }
        }

        public string CompanyWeb
        {
            get { return CompanyWebPage; }
        }

        public string CompanyEmail
        {
            get { return CompanyEmailAddress; }
        }

        public string CompanySupportSite
        {
            get { return CompanySupportSiteUrl; }
        }

        public string Name
        {
            get { return ApplicationName; }
        }

        public string LongName
        {
            // Joins the short category and the application name with one space.
            get { return string.Format("{0} {1}", ProductCategoryShort, ApplicationName); }
        }

        public string Category
        {
            get { return ProductCategoryLong; }
        }

        public string Description
        {
            get { return ApplicationDescription; }
        }

        public string Copyright
        {
            get { return CopyrightLong; }
        }

        public string ShortCopyright
        {
            get { return CopyrightShort; }
        }

        #endregion

        #region Protected methods

        protected virtual Version GetVersion()
        {
            var assembly = Assembly.GetEntryAssembly();

            // GetEntryAssembly returns null when there is no managed entry assembly, for example
            // when the process was started from unmanaged code; a CommonException is thrown rather
            // than returning no version.
            if (assembly == null)
            {
                throw new CommonException(GetType(), "There is no entry assembly for the application.");
            }

            return assembly.GetName().Version;
        }

        #endregion

        #region Protected properties

        protected virtual string ProductCategoryLong
        {
            get { return Strings.ProductCategoryLong; }
        }

        protected virtual string ProductCategoryShort
        {
            get { return Strings.ProductCategoryShort; }
        }

        protected virtual string ApplicationName
        {
            get
            {
                // Read from ApplicationContext on every access, so Name and LongName follow
                // whatever descriptor is current at that moment.
                return ApplicationContext.Descriptor.Name;
            }
        }

        protected virtual string ApplicationDescription
        {
            get
            {
                return ApplicationContext.Descriptor.Description;
            }
        }

        protected virtual string CompanyName
        {
            get { return Strings.CompanyName; }
        }

        protected virtual string CompanyEmailAddress
        {
            get { return Strings.CompanyEmail; }
        }

        protected virtual string CompanyWebPage
        {
            get { return Strings.CompanyWeb; }
        }

        protected virtual string CompanySupportSiteUrl
        {
            get { return Strings.CompanySupportSite; }
        }

        protected virtual string CopyrightLong
        {
            get { return Strings.CopyrightLong; }
        }

        protected virtual string CopyrightShort
        {
            get { return Strings.CopyrightShort; }
        }

        #endregion
    }
}
