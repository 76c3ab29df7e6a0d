using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Ifs
{
    /// <summary>
    /// Customer data object 
    /// </summary>
    [Serializable]
    [GeneratedCode("Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name = "Customer", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    [DebuggerStepThrough]
    public class Customer : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject _ExtensionData;
        /// <summary>
        /// Gets or sets the extension data.
        /// </summary>
        /// <value>The extension data.</value>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _ExtensionData;
            }

            set
            {
                _ExtensionData = value;
            }
        }

        [OptionalField]
        private User _AdminUser;
        /// <summary>
        /// Gets or sets the admin user.
        /// </summary>
        /// <value>
        /// The admin user.
        /// </value>
        [DataMember]
        public User AdminUser
        {
            get
            {
                return _AdminUser;
            }

            set
            {
                if (!ReferenceEquals(_AdminUser, value))
                {
                    _AdminUser = value;
                    RaisePropertyChanged("AdminUser");
                };
            }
        }

        [OptionalField]
        private string _AdminUserPassword;
        /// <summary>
        /// Gets or sets the admin user password.
        /// </summary>
        /// <value>
        /// The admin user password.
        /// </value>
        [DataMember]
        public string AdminUserPassword
        {
            get
            {
                return _AdminUserPassword;
            }

            set
            {
                if (!ReferenceEquals(_AdminUserPassword, value))
                {
                    _AdminUserPassword = value;
                    RaisePropertyChanged("AdminUserPassword");
                };
            }
        }

        [OptionalField]
        private string _CompanyURL;
        /// <summary>
        /// Gets or sets the company URL.
        /// </summary>
        /// <value>
        /// The company URL.
        /// </value>
        [DataMember]
        public string CompanyURL
        {
            get
            {
                return _CompanyURL;
            }

            set
            {
                if (!ReferenceEquals(_CompanyURL, value))
                {
                    _CompanyURL = value;
                    RaisePropertyChanged("CompanyURL");
                };
            }
        }

        [OptionalField]
        private string _Description;
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                if (!ReferenceEquals(_Description, value))
                {
                    _Description = value;
                    RaisePropertyChanged("Description");
                };
            }
        }

        [OptionalField]
        private List<Entitlement> _Entitlements;
        /// <summary>
        /// Gets or sets the entitlements.
        /// </summary>
        /// <value>
        /// The entitlements.
        /// </value>
        [DataMember]
        public List<Entitlement> Entitlements
        {
            get
            {
                return _Entitlements;
            }

            set
            {
                if (!ReferenceEquals(_Entitlements, value))
                {
                    _Entitlements = value;
                    RaisePropertyChanged("Entitlements");
                };
            }
        }

        [OptionalField]
        private bool _HasIdentitiesOnPremise;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Customer"/> has identities on premise.
        /// </summary>
        /// <value>
        ///   <c>true</c> if has identities on premise; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool HasIdentitiesOnPremise
        {
            get
            {
                return _HasIdentitiesOnPremise;
            }

            set
            {
                if ((value.Equals(_HasIdentitiesOnPremise) != true))
                {
                    _HasIdentitiesOnPremise = value;
                    RaisePropertyChanged("HasIdentitiesOnPremise");
                }
            }
        }

        [OptionalField]
        private string _IP_STS;
        /// <summary>
        /// Gets or sets the Identity_Provider_Tenant sts id.
        /// </summary>
        /// <value>
        /// The sts id.
        /// </value>
        [DataMember]
        public string IP_STS
        {
            get
            {
                return _IP_STS;
            }

            set
            {
                if (!ReferenceEquals(_IP_STS, value))
                {
                    _IP_STS = value;
                    RaisePropertyChanged("IP_STS");
                };
            }
        }

        [OptionalField]
        private string _Name;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }

            set
            {
                if (!ReferenceEquals(_Name, value))
                {
                    _Name = value;
                    RaisePropertyChanged("Name");
                };
            }
        }

        [OptionalField]
        private CustomerStatusEnum _Status;
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>
        /// The status.
        /// </value>
        [DataMember]
        public CustomerStatusEnum Status
        {
            get
            {
                return _Status;
            }

            set
            {
                if ((_Status.Equals(value) != true))
                {
                    _Status = value;
                    RaisePropertyChanged("Status");
                }
            }
        }

        [OptionalField]
        private List<Tenant> _Tenants;
        /// <summary>
        /// Gets or sets the tenants.
        /// </summary>
        /// <value>
        /// The tenants.
        /// </value>
        [DataMember]
        public List<Tenant> Tenants
        {
            get
            {
                return _Tenants;
            }

            set
            {
                if (!ReferenceEquals(_Tenants, value))
                {
                    _Tenants = value;
                    RaisePropertyChanged("Tenants");
                };
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            var caller = PropertyChanged;
            if (caller != null)
            {
                caller(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Entitlement data object 
    /// </summary>
    [Serializable]
    [GeneratedCode("Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThrough]
    [DataContract(Name = "Entitlement", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    public class Entitlement : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject _ExtensionData;
        /// <summary>
        /// Gets or sets the extension data.
        /// </summary>
        /// <value>The extension data.</value>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _ExtensionData;
            }

            set
            {
                _ExtensionData = value;
            }
        }

        [OptionalField]
        private string _ApplicationType;
        /// <summary>
        /// Gets or sets the application type.
        /// </summary>
        /// <value>
        /// The application type.
        /// </value>
        [DataMember]
        public string ApplicationType
        {
            get
            {
                return _ApplicationType;
            }

            set
            {
                if (!ReferenceEquals(_ApplicationType, value))
                {
                    _ApplicationType = value;
                    RaisePropertyChanged("ApplicationType");
                }
            }
        }

        [OptionalField]
        private bool _IsEnabled;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Entitlement"/> is enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if enabled; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }

            set
            {
                if ((_IsEnabled.Equals(value) != true))
                {
                    _IsEnabled = value;
                    RaisePropertyChanged("IsEnabled");
                }
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            var caller = PropertyChanged;
            if (caller != null)
            {
                caller(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Tenant data object 
    /// </summary>
    [Serializable]
    [DataContract(Name = "Tenant", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
    [DebuggerStepThrough]
    [GeneratedCode("Runtime.Serialization", "4.0.0.0")]
    public class Tenant : IExtensibleDataObject, INotifyPropertyChanged
    {
        [NonSerialized]
        private ExtensionDataObject _ExtensionData;
        /// <summary>
        /// Gets or sets the extension data.
        /// </summary>
        /// <value>The extension data.</value>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData
        {
            get
            {
                return _ExtensionData;
            }

            set
            {
                _ExtensionData = value;
            }
        }

        [OptionalField]
        private List<string> _Applications;
        /// <summary>
        /// Gets or sets the applications.
        /// </summary>
        /// <value>
        /// The applications.
        /// </value>
        [DataMember]
        public List<string> Applications
        {
            get
            {
                return _Applications;
            }

            set
            {
                if (!ReferenceEquals(_Applications, value))
                {
                    _Applications = value;
                    RaisePropertyChanged("Applications");
                }
            }
        }

        [OptionalField]
        private string _Description;
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string Description
        {
            get
            {
                return _Description;
            }

            set
            {
                if (!ReferenceEquals(_Description, value))
                {
                    _Description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        [OptionalField]
        private string _EnvironmentType;
        /// <summary>
        /// Gets or sets the environment type.
        /// </summary>
        /// <value>
        /// The environment type.
        /// </value>
        [DataMember]
        public string EnvironmentType
        {
            get
            {
                return _EnvironmentType;
            }

            set
            {
                if (!ReferenceEquals(_EnvironmentType, value))
                {
                    _EnvironmentType = value;
                    RaisePropertyChanged("EnvironmentType");
                }
            }
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void RaisePropertyChanged(string propertyName)
        {
            var caller = PropertyChanged;
            if (caller != null)
            {
                caller(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
