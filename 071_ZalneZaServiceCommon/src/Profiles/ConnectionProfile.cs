using System;
using System.IO;
using System.Text;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Service.Common.Exceptions;

namespace ZalneZa.Service.Common.Profiles
{
	/// <summary>
	/// Provides a base class for profiles.
	/// </summary>
	public abstract class ConnectionProfile : IConnectionProfile
	{
		/// <summary>
		/// The current version.
		/// </summary>
		internal const int Version = 1;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionProfile" /> class.
		/// </summary>
		protected ConnectionProfile()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionProfile" /> class.
		/// </summary>
		protected ConnectionProfile(string name, string applicationId)
		{
			Name = name;
			ApplicationId = applicationId;
		}

		/// <summary>
		/// Gets the profile element root name.
		/// </summary>
		protected abstract string ProfileElementName { get; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the application ID.
		/// </summary>
		public string ApplicationId { get; protected set; }

		/// <summary>
		/// Performs profile from profile.
		/// </summary>
		/// <param name="profile">The profile instance.</param>
		/// <param name="filePath">The file path.</param>
		protected static void FromProfile(ConnectionProfile profile, string filePath)
		{
			// FromProfile reads a foreign profile format through LoadFromProfile, whereas Import
			// reads this library's own XML format; both validate before returning.
			ArgumentValidator.IsNotNull("profile", profile);
			ArgumentValidator.IsNotNullOrWhiteSpace("filePath", filePath);

			if (!System.IO.File.Exists(filePath))
			{
				// A missing file is reported as its own error before any attempt to open it, so
				// callers get a clearer message than an IO exception.
				throw new ConnectionProfileException(typeof(ConnectionProfile), "Profile file '{0}' does not exist.", filePath);
			}

			try
			{
				using (Stream stream = System.IO.File.OpenRead(filePath))
				{
					FromProfile(profile, stream);
				}
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(typeof(ConnectionProfile), e, "Cannot open profile file '{0}'.", filePath);
			}
		}

		/// <summary>
		/// Perfoms profile from profile.
		/// </summary>
		/// <param name="profile">The profile instance.</param>
		/// <param name="stream">The stream.</param>
		protected static void FromProfile(ConnectionProfile profile, Stream stream)
		{
			ArgumentValidator.IsNotNull("profile", profile);
			ArgumentValidator.IsNotNull("stream", stream);

			try
			{
				profile.LoadFromProfile(stream);
				// Validation runs after loading, so a file that parses but lacks a name or
				// application ID still fails here.
				profile.Validate();
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				// Validate throws ArgumentException, which is wrapped here into the profile
				// exception with the message "Profile is not valid.".
				throw new ConnectionProfileException(typeof(ConnectionProfile), e, "Profile is not valid.");
			}
		}

		/// <summary>
		/// Imports the specified profile.
		/// </summary>
		/// <param name="profile">The profile instance.</param>
		/// <param name="filePath">The file path.</param>
		protected static void Import(ConnectionProfile profile, string filePath)
		{
			ArgumentValidator.IsNotNull("profile", profile);
			ArgumentValidator.IsNotNullOrWhiteSpace("filePath", filePath);

			if (!System.IO.File.Exists(filePath))
			{
				throw new ConnectionProfileException(typeof(ConnectionProfile), "Profile file '{0}' does not exist.", filePath);
			}

			try
			{
				using (Stream stream = System.IO.File.OpenRead(filePath))
				{
					Import(profile, stream);
				}
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(typeof(ConnectionProfile), e, "Cannot open profile file '{0}'.", filePath);
			}
		}

		/// <summary>
		/// Imports the specified profile.
		/// </summary>
		/// <param name="profile">The profile instance.</param>
		/// <param name="stream">The stream.</param>
		protected static void Import(ConnectionProfile profile, Stream stream)
		{
			ArgumentValidator.IsNotNull("profile", profile);
			ArgumentValidator.IsNotNull("stream", stream);

			try
			{
				// The file is read as UTF-16, matching the encoding Export and the collection Save
				// write with; a file in another encoding will not parse.
				using (StreamReader reader = new StreamReader(stream, Encoding.Unicode))
				{
					XmlLoader loader = new XmlLoader(reader.ReadToEnd(), true);
					// The root element must match the concrete profile type, so a farm profile
					// file cannot be imported as a cloud profile or the other way round.
					if (loader.NodeName != profile.ProfileElementName)
					{
						throw new ConnectionProfileException(typeof(ConnectionProfile), "Profile stream is not valid.");
					}

					// Files written by a newer format version are refused; older or equal versions
					// are accepted and loaded with the current reader.
					if (loader.CustomVersion > Version)
					{
						throw new ConnectionProfileException(typeof(ConnectionProfile), "Profile version is too new.");
					}

					profile.Load(loader);
					profile.Validate();
				}
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(typeof(ConnectionProfile), e, "Profile is not valid.");
			}
		}

		/// <summary>
		/// Exports to a specified path.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		public void Export(string filePath)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("filePath", filePath);

			try
			{
				using (StreamWriter stream = new StreamWriter(filePath, false, Encoding.Unicode))
				{
					XmlBuilder builder = new XmlBuilder(ProfileElementName, Version);
					// The builder already opened the root element, so Save is told not to open a
					// second one.
					Save(builder, false);
					stream.Write(builder.Result);
				}
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(GetType(), e, "Profile cannot be exported.");
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents this instance.</returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>A hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// Hash and equality both depend only on Name, so the hash must not change while a
			// profile sits in a hashed collection. A null Name throws here.
			return StringComparer.CurrentCultureIgnoreCase.GetHashCode(Name);
		}

		/// <summary>
		/// Determines whether the specified object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>True if the specified object is equal to this instance, false otherwise.</returns>
		public override bool Equals(object obj)
		{
			ConnectionProfile profile = obj as ConnectionProfile;
			if (profile == null)
			{
				return false;
			}

			if (ReferenceEquals(this, profile))
			{
				return true;
			}

			// Names compare case-insensitively under the current culture, the same rule the
			// collection indexer uses, so "Sales" and "sales" count as one profile.
			return string.Equals(Name, profile.Name, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Loads the specified profile element.
		/// </summary>
		/// <param name="loader">The element.</param>
		internal void Load(XmlLoader loader)
		{
			// Guards the direct call from the collection loader, which does not check each child
			// element's name itself.
			if (loader.NodeName != ProfileElementName)
			{
				throw new ConnectionProfileException(GetType(), "Unexpected xml element encountered.");
			}

			loader.ReadElement<string>(
				"Name",
				(string value) => Name = value);
			loader.ReadElement<string>(
				"Description",
				(string value) => Description = value);
			// ApplicationId is stored in secured form, while Name and Description stay readable.
			loader.ReadSecuredElement<string>(
				"ApplicationId",
				(string value) => ApplicationId = value);

			// Subclass fields are read after the base fields, in the same order SaveInternal
			// writes them.
			LoadInternal(loader);
		}

		/// <summary>
		/// Saves to the specified xml builder.
		/// </summary>
		/// <param name="builder">The xml builder.</param>
		/// <param name="createMainElement">If true then main element is created, otherwise it has to be created elsewhere.</param>
		internal void Save(XmlBuilder builder, bool createMainElement)
		{
			if (createMainElement)
			{
				builder.BeginElement(ProfileElementName);
			}

			builder.AddElement("Name", Name);
			// Description is written only when set, so after loading it stays null instead of
			// becoming an empty string.
			if (Description != null)
			{
				builder.AddElement("Description", Description);
			}

			builder.AddSecuredElement("ApplicationId", ApplicationId);

			SaveInternal(builder);

			// Closes the element opened above only when this call opened it.
			if (createMainElement)
			{
				builder.EndElement();
			}
		}

		/// <summary>
		/// Validates this instance.
		/// </summary>
		protected void Validate()
		{
			// Checks common fields first; ValidateInternal then checks the subclass fields.
			if (string.IsNullOrWhiteSpace(Name))
			{
				throw new ArgumentException("Name cannot be empty.");
			}

			if (string.IsNullOrWhiteSpace(ApplicationId))
			{
				throw new ArgumentException("Application ID cannot be empty.");
			}

			ValidateInternal();
		}

		/// <summary>
		/// Loads from the specified profile.
		/// </summary>
		/// <param name="stream">The stream.</param>
		protected abstract void LoadFromProfile(Stream stream);

		/// <summary>
		/// Loads the internal.
		/// </summary>
		/// <param name="loader">The loader.</param>
		protected abstract void LoadInternal(XmlLoader loader);

		/// <summary>
		/// Saves the internal.
		/// </summary>
		/// <param name="builder">The builder.</param>
		protected abstract void SaveInternal(XmlBuilder builder);

		/// <summary>
		/// Validates the internal.
		/// </summary>
		protected abstract void ValidateInternal();
	}
}
