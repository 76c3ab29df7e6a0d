/*
 * Serves as the JSON data contract for a request, with optional version and credential fields plus
 * the repository, project and report catalog that IsValid requires. Every data member sets
 * EmitDefaultValue to false, so null members are left out of the JSON. The Has flags and IsValid
 * are kept out of it by IgnoreDataMember. Subclasses override UrlParam to name the form field that
 * HttpHandlerClient.Post sends the JSON under.
 */
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers
{
    [DataContract]
    public class RequestDefinitionBase
    {
        private string _version;

        private string _userName;

        private string _password;

        private string _authentication;

        private string _repository;

        private string _project;

        private string _reportCatalog;

        /// <summary>
        /// Carries no DataMember, so it is never serialized; the base value is empty, which makes
        /// Post send a body that starts with '='.
        /// </summary>
        public virtual string UrlParam
        {
            get { return string.Empty; }
        }

        [IgnoreDataMember]
        public bool HasVersion
        {
            get { return !string.IsNullOrEmpty(Version); }
        }

        /// <summary>
        /// EmitDefaultValue false drops the member when null, so a request with only Repository set
        /// to "r" serializes as {"Repository":"r"}.
        /// </summary>
        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        [IgnoreDataMember]
        public bool HasAuthentication
        {
            get { return !string.IsNullOrEmpty(Authentication); }
        }

        [DataMember(IsRequired = false, EmitDefaultValue = false)]
        public string Authentication
        {
            get { return _authentication; }
            set { _authentication = value; }
        }

        [DataMember(EmitDefaultValue = false)]
        public string Repository
        {
            get { return _repository; }
            set { _repository = value; }
        }

        [IgnoreDataMember]
        public bool HasRepository
        {
            get { return !string.IsNullOrEmpty(Repository); }
        }

        [DataMember(EmitDefaultValue = false)]
        public string Project
        {
            get { return _project; }
            set { _project = value; }
        }

        [IgnoreDataMember]
        public bool HasProject
        {
            get { return !string.IsNullOrEmpty(Project); }
        }

        [DataMember(EmitDefaultValue = false)]
        public string ReportCatalog
        {
            get { return _reportCatalog; }
            set { _reportCatalog = value; }
        }

        [IgnoreDataMember]
        public bool HasReportCatalog
        {
            get { return !string.IsNullOrEmpty(ReportCatalog); }
        }

        /// <summary>
        /// Requires all three location strings to be neither null nor empty; Version, UserName,
        /// Password and Authentication play no part, and subclasses may override the rule.
        /// </summary>
        [IgnoreDataMember]
        public virtual bool IsValid
        {
            get { return HasRepository && HasProject && HasReportCatalog; }
        }
    }
}
