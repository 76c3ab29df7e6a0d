using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Service.Common.Exceptions;

namespace ZalneZa.Service.Common.Profiles
{
	using System.Security.Cryptography.X509Certificates;

	/// <summary>
	/// Represents a farm connection profile.
	/// </summary>
	public sealed class FarmConnectionProfile : ConnectionProfile
	{
		/// <summary>
		/// The profile file extension.
		/// </summary>
		public const string Extension = "farmprofile";

		private byte[] _certificate;

		/// <summary>
		/// Initializes a new instance of the <see cref="FarmConnectionProfile" /> class.
		/// </summary>
		internal FarmConnectionProfile()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FarmConnectionProfile" /> class.
		/// </summary>
		public FarmConnectionProfile(string name, string applicationId, IEnumerable<ConfigurationService> configServices, EndpointSecurityMode security, SecurityKeys keys)
			: this(name, applicationId, configServices, security, keys, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="FarmConnectionProfile" /> class.
		/// </summary>
		public FarmConnectionProfile(string name, string applicationId, IEnumerable<ConfigurationService> configServices, EndpointSecurityMode security, SecurityKeys keys, X509Certificate2 certificate)
			: base(name, applicationId)
		{
			// The services are copied into a new list, so later changes to the caller's sequence
			// do not reach this profile.
			ConfigurationServices = configServices != null ? new List<ConfigurationService>(configServices) : null;
			Security = security;
			SecurityKeys = keys;

			if (certificate != null)
			{
				// The certificate reads and writes its bytes through the _certificate field, which
				// is what SaveInternal writes to the file.
				Certificate = new PersistentCertificate(certificate, () => _certificate, (byte[] value) => _certificate = value);
			}

			try
			{
				Validate();
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(GetType(), e, "Profile configuration is not valid.");
			}
		}

		/// <summary>
		/// Gets list of configuration services.
		/// </summary>
		/// <value>The configuration services.</value>
		public IReadOnlyCollection<ConfigurationService> ConfigurationServices { get; private set; }

		/// <summary>
		/// Gets the security mode.
		/// </summary>
		/// <value>The security mode.</value>
		public EndpointSecurityMode Security { get; private set; }

		/// <summary>
		/// Gets the security keys.
		/// </summary>
		/// <value>The security keys.</value>
		public SecurityKeys SecurityKeys { get; private set; }

		/// <summary>
		/// Gets the certificate.
		/// </summary>
		/// <value>The certificate.</value>
		public PersistentCertificate Certificate { get; private set; }

		/// <summary>
		/// Imports the farm profile from a specified file.
		/// </summary>
		/// <param name="filePath">Path to the source file.</param>
		/// <returns>Profile instance.</returns>
		public static FarmConnectionProfile Import(string filePath)
		{
			FarmConnectionProfile profile = new FarmConnectionProfile();
			Import(profile, filePath);
			return profile;
		}

		/// <summary>
		/// Imports the farm profile from the specified stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>Profile instance.</returns>
		public static FarmConnectionProfile Import(Stream stream)
		{
			FarmConnectionProfile profile = new FarmConnectionProfile();
			Import(profile, stream);
			return profile;
		}

		/// <summary>
		/// Gets the profile element root name.
		/// </summary>
		protected override string ProfileElementName
		{
			get { return "FarmConnectionProfile"; }
		}

		/// <summary>
		/// Loads from the specified profile.
		/// </summary>
		/// <param name="stream">The stream.</param>
		protected override void LoadFromProfile(Stream stream)
		{
		}

		/// <summary>
		/// Loads the internal.
		/// </summary>
		/// <param name="loader">The loader.</param>
		protected override void LoadInternal(XmlLoader loader)
		{
			// ConfigurationServices is replaced only when the element is present; otherwise it
			// stays as it was.
			if (loader.SelectElement("ConfigurationServices"))
			{
				List<ConfigurationService> services = new List<ConfigurationService>();
				loader.ForEachChildElement(
					() =>
					{
						string url;
						loader.ReadAttribute("Url", out url);
						int port;
						loader.ReadAttribute("Port", out port);
						services.Add(new ConfigurationService(url, port));
					});

				ConfigurationServices = services;
				loader.UnselectElement();
			}

			loader.ReadElement<EndpointSecurityMode>(
				"Security",
				(EndpointSecurityMode value) => Security = value);

			if (loader.SelectElement("SecurityKeys"))
			{
				string key;
				loader.ReadSecuredAttribute("Access", out key);
				string secret;
				loader.ReadSecuredAttribute("Secret", out secret);
				SecurityKeys = new SecurityKeys(key, secret);

				loader.UnselectElement();
			}

			// The certificate object is created only when stored bytes exist, so a profile without
			// them keeps Certificate null.
			if (loader.ReadSecuredElement("Certificate", out _certificate) && _certificate != null)
			{
				Certificate = new PersistentCertificate(() => _certificate, (byte[] value) => _certificate = value);
			}
		}

		/// <summary>
		/// Saves the internal.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SaveInternal(XmlBuilder builder)
		{
			builder.BeginElement("ConfigurationServices");
			// Throws if ConfigurationServices is null; a profile that passed validation always has
			// at least one service.
			foreach (ConfigurationService service in ConfigurationServices)
			{
				builder.BeginElement("Service");
				builder.AddAttribute("Url", service.Url);
				builder.AddAttribute("Port", service.Port);
				builder.EndElement();
			}

			builder.EndElement();

			builder.AddElement("Security", Security);

			builder.BeginElement("SecurityKeys");
			builder.AddSecuredAttribute("Access", SecurityKeys.AccessKey);
			builder.AddSecuredAttribute("Secret", SecurityKeys.SecretKey);
			builder.EndElement();

			// The certificate is written only in certificate mode, and Save is called first so its
			// current bytes are in _certificate before they are written.
			if (Security == EndpointSecurityMode.Certificate)
			{
				Certificate.Save();
				builder.AddSecuredElement("Certificate", _certificate);
			}
		}

		/// <summary>
		/// Validates this instance.
		/// </summary>
		protected override void ValidateInternal()
		{
			if (ConfigurationServices == null || ConfigurationServices.Count == 0)
			{
				throw new ArgumentException("No configuration service connection specified.");
			}

			// Each service needs a URL and a port above zero.
			if (ConfigurationServices.Any(service => service.Url.IsNullOrEmpty() || service.Port <= 0))
			{
				throw new ArgumentException("Configuration service connection is not valid.");
			}

			if (SecurityKeys == null || SecurityKeys.AccessKey.IsNullOrEmpty() || SecurityKeys.SecretKey.IsNullOrEmpty())
			{
				throw new ArgumentException("Invalid security keys.");
			}

			// Other modes do not require a certificate.
			if (Security == EndpointSecurityMode.Certificate && Certificate == null)
			{
				throw new ArgumentException("Certificate not specified for certificate security.");
			}
		}

		/// <summary>
		/// Represents a service configuration service.
		/// </summary>
		public sealed class ConfigurationService
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="ConfigurationService"/> class.
			/// </summary>
			public ConfigurationService(string url, int port)
			{
				Url = url;
				Port = port;
			}

			/// <summary>
			/// Gets the service URL.
			/// </summary>
			public string Url { get; private set; }

			/// <summary>
			/// Gets the service port.
			/// </summary>
			public int Port { get; private set; }
		}
	}
}
