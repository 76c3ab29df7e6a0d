using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Security.Ifs
{
	[DataContract(Name = "Application", Namespace = "http://schemas.datacontract.org/2004/07/TordeTix.Web.ServiceModels")]
	[DebuggerStepThrough]
	[GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
	[Serializable]
	public class Application : IExtensibleDataObject, INotifyPropertyChanged
	{
		[NonSerialized]
		private ExtensionDataObject extensionDataField;

		[OptionalField]
		private string ApplicationTypeField;

		[OptionalField]
		private string DescriptionField;

		[OptionalField]
		private string EncryptionCertificatePublicKeyField;

		[OptionalField]
		private string NameField;

		[OptionalField]
		private string RelyingPartyIdentifierField;

		[OptionalField]
		private string SPNameQualifierField;

		[OptionalField]
		private ApplicationStatusEnum StatusField;

		[OptionalField]
		private string URLField;

		[Browsable(false)]
		public ExtensionDataObject ExtensionData
		{
			get
			{
				return extensionDataField;
			}
			set
			{
				extensionDataField = value;
			}
		}

		[DataMember]
		public string ApplicationType
		{
			get
			{
				return ApplicationTypeField;
			}
			set
			{
				if (!ReferenceEquals(ApplicationTypeField, value))
				{
					ApplicationTypeField = value;
					RaisePropertyChanged("ApplicationType");
				}
			}
		}

		[DataMember]
		public string Description
		{
			get
			{
				return DescriptionField;
			}
			set
			{
				if (!ReferenceEquals(DescriptionField, value))
				{
					DescriptionField = value;
					RaisePropertyChanged("Description");
				}
			}
		}

		[DataMember]
		public string EncryptionCertificatePublicKey
		{
			get
			{
				return EncryptionCertificatePublicKeyField;
			}
			set
			{
				if (!ReferenceEquals(EncryptionCertificatePublicKeyField, value))
				{
					EncryptionCertificatePublicKeyField = value;
					RaisePropertyChanged("EncryptionCertificatePublicKey");
				}
			}
		}

		[DataMember]
		public string Name
		{
			get
			{
				return NameField;
			}
			set
			{
				if (!ReferenceEquals(NameField, value))
				{
					NameField = value;
					RaisePropertyChanged("Name");
				}
			}
		}

		[DataMember]
		public string RelyingPartyIdentifier
		{
			get
			{
				return RelyingPartyIdentifierField;
			}
			set
			{
				if (!ReferenceEquals(RelyingPartyIdentifierField, value))
				{
					RelyingPartyIdentifierField = value;
					RaisePropertyChanged("RelyingPartyIdentifier");
				}
			}
		}

		[DataMember]
		public string SPNameQualifier
		{
			get
			{
				return SPNameQualifierField;
			}
			set
			{
				if (!ReferenceEquals(SPNameQualifierField, value))
				{
					SPNameQualifierField = value;
					RaisePropertyChanged("SPNameQualifier");
				}
			}
		}

		[DataMember]
		public ApplicationStatusEnum Status
		{
			get
			{
				return StatusField;
			}
			set
			{
				if (!StatusField.Equals(value))
				{
					StatusField = value;
					RaisePropertyChanged("Status");
				}
			}
		}

		[DataMember]
		public string URL
		{
			get
			{
				return URLField;
			}
			set
			{
				if (!ReferenceEquals(URLField, value))
				{
					URLField = value;
					RaisePropertyChanged("URL");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string propertyName)
		{
			var propertyChanged = this.PropertyChanged;

			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
