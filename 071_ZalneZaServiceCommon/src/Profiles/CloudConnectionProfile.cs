using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ZalneZa.Common;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Security.OAuth2;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Service.Common.Exceptions;

namespace ZalneZa.Service.Common.Profiles
{
	/// <summary>
	/// Represents a cloud connection profile.
	/// </summary>
	public sealed class CloudConnectionProfile : ConnectionProfile
	{
		/// <summary>
		/// The profile file extension.
		/// </summary>
		public const string Extension = "cloudprofile";

		/// <summary>
		/// The ionapi file extension.
		/// </summary>
		public const string IonApiExtension = "ionapi";

		/// <summary>
		/// Initializes a new instance of the <see cref="CloudConnectionProfile"/> class.
		/// </summary>
		internal CloudConnectionProfile()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CloudConnectionProfile"/> class.
		/// </summary>
		public CloudConnectionProfile(string name, string applicationId, Tenant tenant, string gatewayUrl, string clientId, string clientSecret, string authorizationUrl, string tokenUrl, string revocationUrl, string redirectUrl) :
			base(name, applicationId)
		{
			// A null tenant is replaced by Tenant.Invalid, so Tenant is never null after this
			// constructor.
			Tenant = tenant ?? Tenant.Invalid;
			// SafeUri turns each text URL into a Uri; validation below then requires every
			// resulting Uri to be non-null.
			GatewayUrl = gatewayUrl.SafeUri();
			ClientId = clientId;
			ClientSecret = clientSecret;
			AuthorizationEndpointUrl = authorizationUrl.SafeUri();
			TokenEndpointUrl = tokenUrl.SafeUri();
			TokenRevocationEndpointUrl = revocationUrl.SafeUri();
			RedirectUrl = redirectUrl.SafeUri();

			try
			{
				// Any validation failure is wrapped in a profile exception, so an invalid profile
				// cannot be built through this constructor.
				Validate();
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(GetType(), e, "Profile configuration is not valid.");
			}
		}

		/// <summary>
		/// Gets the tenant.
		/// </summary>
		/// <value>The tenant.</value>
		public Tenant Tenant { get; private set; }

		/// <summary>
		/// Gets the gateway URL.
		/// </summary>
		/// <value>The gateway URL.</value>
		public Uri GatewayUrl { get; private set; }

		/// <summary>
		/// Gets the client ID.
		/// </summary>
		/// <value>The client ID.</value>
		public string ClientId { get; private set; }

		/// <summary>
		/// Gets the client secret.
		/// </summary>
		/// <value>The client secret.</value>
		public string ClientSecret { get; private set; }

		/// <summary>
		/// Gets the authorization endpoint URL.
		/// </summary>
		/// <value>The authorization endpoint URL.</value>
		public Uri AuthorizationEndpointUrl { get; private set; }

		/// <summary>
		/// Gets the token endpoint URL.
		/// </summary>
		/// <value>The token endpoint URL.</value>
		public Uri TokenEndpointUrl { get; private set; }

		/// <summary>
		/// Gets the token revocation endpoint URL.
		/// </summary>
		/// <value>The token revocation endpoint URL.</value>
		public Uri TokenRevocationEndpointUrl { get; private set; }

		/// <summary>
		/// Gets the redirect URL.
		/// </summary>
		/// <value>The redirect URL.</value>
		public Uri RedirectUrl { get; private set; }

		/// <summary>
		/// Creates ions profile from file.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <returns>Profile instance.</returns>
		public static CloudConnectionProfile FromIonProfile(string filePath)
		{
			// The parameterless constructor skips validation; FromProfile validates once the
			// fields are filled.
			CloudConnectionProfile profile = new CloudConnectionProfile();
			FromProfile(profile, filePath);
			return profile;
		}

		/// <summary>
		/// Creates ions profile from stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>Profile instance.</returns>
		public static CloudConnectionProfile FromIonProfile(Stream stream)
		{
			CloudConnectionProfile profile = new CloudConnectionProfile();
			FromProfile(profile, stream);
			return profile;
		}

		/// <summary>
		/// Imports the cloud profile from a specified source.
		/// </summary>
		/// <param name="filePath">Path to the source.</param>
		/// <returns>Profile instance.</returns>
		public static CloudConnectionProfile Import(string filePath)
		{
			CloudConnectionProfile profile = new CloudConnectionProfile();
			Import(profile, filePath);
			return profile;
		}

		/// <summary>
		/// Imports the cloud profile from the specified stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns>Profile instance.</returns>
		public static CloudConnectionProfile Import(Stream stream)
		{
			CloudConnectionProfile profile = new CloudConnectionProfile();
			Import(profile, stream);
			return profile;
		}

		/// <summary>
		/// Gets the profile that corresponds to this profile.
		/// </summary>
		/// <returns>The OAuth2 profile.</returns>
		public OAuth2Profile GetAuth2Profile()
		{
			return new OAuth2Profile(ClientId, ClientSecret, AuthorizationEndpointUrl, TokenEndpointUrl, TokenRevocationEndpointUrl, RedirectUrl);
		}

		/// <summary>
		/// Gets the profile element root name.
		/// </summary>
		protected override string ProfileElementName
		{
			get { return "CloudConnectionProfile"; }
		}

		/// <summary>
		/// Loads from the specified profile.
		/// </summary>
		/// <param name="stream">The stream.</param>
		protected override void LoadFromProfile(Stream stream)
		{
			// Reads the JSON profile file with DataContractJsonSerializer into the private
			// IonApiProfile contract below.
			DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(IonApiProfile));
			IonApiProfile iaProfile = (IonApiProfile)serializer.ReadObject(stream);
			if (iaProfile == null)
			{
				throw new ConnectionProfileException(GetType(), "Not valid connection profile data.");
			}

			// The client application name fills both Name and ApplicationId, since the JSON file
			// has no separate application ID.
			Name = iaProfile.ClientApplicationName;
			ApplicationId = iaProfile.ClientApplicationName;
			Tenant = Tenant.Create(iaProfile.TenantId);
			GatewayUrl = iaProfile.IONAPIHostURL.SafeUri();
			ClientId = iaProfile.ClientId;
			ClientSecret = iaProfile.Secret;
			AuthorizationEndpointUrl = iaProfile.OAuthEndpointURL.SafeUri();
			TokenEndpointUrl = iaProfile.OAuthTokenEndpointURL.SafeUri();
			TokenRevocationEndpointUrl = iaProfile.OAuthRevocationEndpointURL.SafeUri();
			RedirectUrl = iaProfile.RedirectURL.SafeUri();
		}

		/// <summary>
		/// Loads the internal.
		/// </summary>
		/// <param name="loader">The loader.</param>
		protected override void LoadInternal(XmlLoader loader)
		{
			loader.ReadSecuredElement<Tenant>(
				"Tenant",
				(Tenant value) => Tenant = value);

			loader.ReadSecuredElement<Uri>(
				"GatewayUrl",
				(Uri value) => GatewayUrl = value);
			loader.ReadSecuredElement<string>(
				"ClientId",
				(string value) => ClientId = value);
			loader.ReadSecuredElement<string>(
				"ClientSecret",
				(string value) => ClientSecret = value);
			loader.ReadSecuredElement<Uri>(
				"AuthorizationEndpointUrl",
				(Uri value) => AuthorizationEndpointUrl = value);
			loader.ReadSecuredElement<Uri>(
				"TokenEndpointUrl",
				(Uri value) => TokenEndpointUrl = value);
			loader.ReadSecuredElement<Uri>(
				"TokenRevocationEndpointUrl",
				(Uri value) => TokenRevocationEndpointUrl = value);
			loader.ReadSecuredElement<Uri>(
				"RedirectUrl",
				(Uri value) => RedirectUrl = value);
		}

		/// <summary>
		/// Saves the internal.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected override void SaveInternal(XmlBuilder builder)
		{
			// Tenant is written only when non-null; a profile built by the public constructor
			// always has one, but a loaded profile may not.
			if (Tenant != null)
			{
				builder.AddSecuredElement("Tenant", Tenant);
			}

			builder.AddSecuredElement("GatewayUrl", GatewayUrl);
			builder.AddSecuredElement("ClientId", ClientId);
			// An empty secret is left out of the file, so after a reload ClientSecret is null
			// instead of empty.
			if (!string.IsNullOrEmpty(ClientSecret))
			{
				builder.AddSecuredElement("ClientSecret", ClientSecret);
			}

			builder.AddSecuredElement("AuthorizationEndpointUrl", AuthorizationEndpointUrl);
			builder.AddSecuredElement("TokenEndpointUrl", TokenEndpointUrl);
			builder.AddSecuredElement("TokenRevocationEndpointUrl", TokenRevocationEndpointUrl);
			builder.AddSecuredElement("RedirectUrl", RedirectUrl);
		}

		/// <summary>
		/// Validates this instance.
		/// </summary>
		protected override void ValidateInternal()
		{
			// ClientSecret is not required here, unlike ClientId.
			if (GatewayUrl == null)
			{
				throw new ArgumentException("Cloud gateway URL is not valid.");
			}

			if (string.IsNullOrWhiteSpace(ClientId))
			{
				throw new ArgumentException("Client ID cannot be empty.");
			}

			if (AuthorizationEndpointUrl == null)
			{
				throw new ArgumentException("Authorization URL is not valid.");
			}

			if (TokenEndpointUrl == null)
			{
				throw new ArgumentException("Token request URL is not valid.");
			}

			if (TokenRevocationEndpointUrl == null)
			{
				throw new ArgumentException("Token revocation URL is not valid.");
			}

			if (RedirectUrl == null)
			{
				throw new ArgumentException("Redirect URL is not valid.");
			}
		}

		/// <summary>
		/// The short JSON member names must match the keys in the source file exactly; renaming
		/// them breaks reading existing files.
		/// </summary>
		[DataContract]
		private class IonApiProfile
		{
			[DataMember(Name = "ti")]
			public string TenantId { get; set; }

			[DataMember(Name = "cn")]
			public string ClientApplicationName { get; set; }

			[DataMember(Name = "ci")]
			public string ClientId { get; set; }

			[DataMember(Name = "cs")]
			public string Secret { get; set; }

			[DataMember(Name = "iu")]
			public string IONAPIHostURLRaw { get; set; }

			public string IONAPIHostURL
			{
				get
				{
					// Returns null when either part is missing, which makes SafeUri yield no URL
					// and validation then rejects the profile.
					if (string.IsNullOrEmpty(IONAPIHostURLRaw) || string.IsNullOrEmpty(TenantId))
					{
						return null;
					}

					// Adds a '/' after the host only if it lacks one, and always ends with a '/'
					// after the tenant.
					return string.Format("{0}{1}/", IONAPIHostURLRaw.EnsureLastCharacter('/'), TenantId);
				}
			}

			[DataMember(Name = "pu")]
			public string OAuthBaseURL { get; set; }

			[DataMember(Name = "oa")]
			public string OAuthEndpointRelativeURL { get; set; }

			public string OAuthEndpointURL
			{
				get
				{
					if (string.IsNullOrEmpty(OAuthBaseURL) || string.IsNullOrEmpty(OAuthEndpointRelativeURL))
					{
						return null;
					}

					return string.Format("{0}{1}", OAuthBaseURL.EnsureLastCharacter('/'), OAuthEndpointRelativeURL);
				}
			}

			[DataMember(Name = "ot")]
			public string OAuthTokenEndpointRelativeURL { get; set; }

			public string OAuthTokenEndpointURL
			{
				get
				{
					if (string.IsNullOrEmpty(OAuthBaseURL) || string.IsNullOrEmpty(OAuthTokenEndpointRelativeURL))
					{
						return null;
					}

					return string.Format("{0}{1}", OAuthBaseURL.EnsureLastCharacter('/'), OAuthTokenEndpointRelativeURL);
				}
			}

			[DataMember(Name = "or")]
			public string OAuthRevocationEndpointRelativeURL { get; set; }

			public string OAuthRevocationEndpointURL
			{
				get
				{
					if (string.IsNullOrEmpty(OAuthBaseURL) || string.IsNullOrEmpty(OAuthRevocationEndpointRelativeURL))
					{
						return null;
					}

					return string.Format("{0}{1}", OAuthBaseURL.EnsureLastCharacter('/'), OAuthRevocationEndpointRelativeURL);
				}
			}

			[DataMember(Name = "ru")]
			public string RedirectURL { get; set; }
		}
	}
}
