using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Service.Common.Exceptions;

namespace ZalneZa.Service.Common.Profiles
{
	/// <summary>
	/// Provides a base class for profiles collections.
	/// </summary>
	/// <typeparam name="T">The type of profiles.</typeparam>
	public abstract class ConnectionProfiles<T> : IEnumerable<T>
		where T : ConnectionProfile
	{
		/// <summary>
		/// Profile names are kept unique case-insensitively through Add; Load adds directly and
		/// does not check for duplicates.
		/// </summary>
		private List<T> _profiles;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionProfiles&lt;T&gt;"/> class.
		/// </summary>
		protected ConnectionProfiles()
		{
			_profiles = new List<T>();
		}

		/// <summary>
		/// Gets the profiles element root name.
		/// </summary>
		protected abstract string ProfilesElementName { get; }

		/// <summary>
		/// Gets the number of <see cref="ZalneZa.Service.Common.Profiles.ConnectionProfile"/> items contained in the collection.
		/// </summary>
		/// <value>The number of items.</value>
		public int Count
		{
			get { return _profiles.Count; }
		}

		/// <summary>
		/// Returns <see cref="ZalneZa.Service.Common.Profiles.ConnectionProfile"/> with the specified name.
		/// </summary>
		/// <value>The profile.</value>
		public T this[string name]
		{
			get
			{
				ArgumentValidator.IsNotNullOrEmpty("name", name);
				// Returns null when no profile has the name; the first match wins when names
				// repeat.
				return _profiles.FirstOrDefault((T p) => string.Equals(p.Name, name, StringComparison.CurrentCultureIgnoreCase));
			}
		}

		/// <summary>
		/// Adds the profile to the collection.
		/// </summary>
		/// <param name="profile">The profile.</param>
		/// <returns>Returns added profile instance.</returns>
		public T Add(T profile)
		{
			ArgumentValidator.IsNotNull("profile", profile);
			// Duplicate names are refused with the same case-insensitive rule as Equals.
			if (this[profile.Name] != null)
			{
				throw new ConnectionProfileException(GetType(), "Profile with name '{0}' already exists.", profile.Name);
			}

			_profiles.Add(profile);
			return profile;
		}

		/// <summary>
		/// Removes the profile from the collection.
		/// </summary>
		/// <param name="profile">The profile.</param>
		public void Remove(T profile)
		{
			ArgumentValidator.IsNotNull("profile", profile);

			// List.Remove uses Equals, so this removes the first profile whose name matches
			// case-insensitively, not only this exact instance.
			_profiles.Remove(profile);
		}

		/// <summary>
		/// Removes the profile with the specified name from the collection.
		/// </summary>
		/// <param name="name">The name.</param>
		public void Remove(string name)
		{
			ArgumentValidator.IsNotNullOrEmpty("name", name);

			T profile = this[name];
			if (profile != null)
			{
				_profiles.Remove(profile);
			}
		}

		/// <summary>
		/// Loads saved profiles from the specified path.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		public void Load(string filePath)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("filePath", filePath);

			if (!System.IO.File.Exists(filePath))
			{
				throw new ConnectionProfileException(GetType(), "Profiles file '{0}' does not exist.", filePath);
			}

			try
			{
				using (Stream stream = System.IO.File.OpenRead(filePath))
				{
					Load(stream);
				}
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(GetType(), e, "Cannot open profiles file '{0}'.", filePath);
			}
		}

		/// <summary>
		/// Loads saved profiles from the specified stream.
		/// </summary>
		/// <param name="stream">The stream.</param>
		public void Load(Stream stream)
		{
			ArgumentValidator.IsNotNull("stream", stream);

			try
			{
				using (StreamReader reader = new StreamReader(stream, Encoding.Unicode))
				{
					XmlLoader loader = new XmlLoader(reader.ReadToEnd(), true);
					if (loader.NodeName != ProfilesElementName)
					{
						throw new ConnectionProfileException(GetType(), "Profiles stream is not valid.");
					}

					// The collection file shares the single profile version number.
					if (loader.CustomVersion > ConnectionProfile.Version)
					{
						throw new ConnectionProfileException(GetType(), "Profiles version is too new.");
					}

					// Loaded profiles are appended to any already in the collection, and they are
					// not validated.
					loader.ForEachChildElement(
						() =>
						{
							T profile = CreateProfile();
							profile.Load(loader);
							_profiles.Add(profile);
						});
				}
			}
			catch (ConnectionProfileException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new ConnectionProfileException(GetType(), e, "Profile file is not valid.");
			}
		}

		/// <summary>
		/// Saves profiles to the specified stream.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		public void Save(string filePath)
		{
			ArgumentValidator.IsNotNullOrWhiteSpace("filePath", filePath);

			try
			{
				using (StreamWriter stream = new StreamWriter(filePath, false, Encoding.Unicode))
				{
					XmlBuilder builder = new XmlBuilder(ProfilesElementName, ConnectionProfile.Version);
					// Each profile opens its own element under the collection root.
					foreach (T profile in _profiles)
					{
						profile.Save(builder, true);
					}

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
		/// Creates a profile.
		/// </summary>
		/// <returns>Profile instance.</returns>
		protected abstract T CreateProfile();

		#region IEnumerable

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
		public IEnumerator<T> GetEnumerator()
		{
			return _profiles.GetEnumerator();
		}

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion
	}
}
