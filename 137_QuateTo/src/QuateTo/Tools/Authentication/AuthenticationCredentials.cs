/*
 * Keeps one set of login credentials as a single encrypted byte blob in memory and moves that blob
 * to and from the registry or a Base64 string. Every property getter decrypts the whole blob into
 * a WorkingClass, and every setter decrypts it, changes one field and re-encrypts it, clearing the
 * saved flag when something changed. Load reads the per-user value named by the upper-cased
 * repository name and falls back to a machine-wide key. Save and SaveMachine write the blob back
 * only while the saved flag is clear. Decrypt accepts format versions 3 to 5 and returns an empty
 * record for anything it cannot read, or that belongs to another Windows user without a matching
 * secure identifier.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;

namespace QuateTo.Tools.Authentication
{
	[CLSCompliant(true)]
	public class AuthenticationCredentials
	{
		/// <summary>
		/// Application name under which machine-wide credentials are stored. GetMachineRegisterKey
		/// and LoadMachine use it in place of the instance's own application name.
		/// </summary>
		public const string LOCALMACHINE_APPLICATION = "COS";

		/// <summary>
		/// Decrypt accepts versions 3, 4 and 5, but Encrypt always writes the current version. A
		/// record read as version 3 or 4 is therefore rewritten as version 5 on the next setter
		/// call that changes a value.
		/// </summary>
		private const int DATA_VERSION_3 = 3;
		private const int DATA_VERSION_4 = 4;
		private const int DATA_VERSION_5 = 5;
		private const int DATA_CURRENT_VERSION = 5;
		/// <summary>
		/// SaveToString writes this header and format version in front of the blob, and
		/// LoadFromString takes the blob only when both match.
		/// </summary>
		private const string CREDENTIALS_HEADLINE = "COS-CREDENTIALS";
		private const int CREDENTIALS_CURRENT_VERSION = 1;
		/// <summary>
		/// GetRootPath appends the assembly's major.minor version and "Login" to this subkey.
		/// </summary>
		private const string REGPATH = "Software\\Torvodex AG\\DecisionWare Common Object Store\\";
		/// <summary>
		/// Registry value that records the repository name of the last Save;
		/// GetLatestSavedRepositoryName reads it.
		/// </summary>
		private const string LASTREPO = "LastSavedRepository";

		/// <summary>
		/// Encrypt and Decrypt share this 16-byte key and the IV below, so a blob can only be read
		/// back with the same pair.
		/// </summary>
		private static byte[] m_bytKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		private static byte[] m_bytIV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		/// <summary>
		/// The encrypted record. Null means there is no record, and Decrypt then returns a fresh
		/// default WorkingClass.
		/// </summary>
		private byte[] m_Member;
		/// <summary>
		/// Set by a successful Save, SaveMachine or Load, and reset by any setter that changes a
		/// value. Save and SaveMachine write the blob only while it is false.
		/// </summary>
		private bool m_StatusSaved;
		private string m_RepositoryName = string.Empty;
		private string m_ApplicationName = string.Empty;
		/// <summary>
		/// Lets Decrypt accept a record saved under another Windows user when the record's own
		/// non-empty identifier equals this value. Encrypt also writes it into records whose own
		/// identifier is empty.
		/// </summary>
		private string m_SecureIdentifier = string.Empty;

		/// <summary>
		/// Null names become empty strings. The names go both into the plain fields that choose
		/// registry keys and value names, and into the encrypted record, so RepositoryName and
		/// ApplicationName return them before any Load.
		/// </summary>
		public AuthenticationCredentials(string sApplicationName, string sRepositoryName)
		{
			if (sApplicationName == null) sApplicationName = string.Empty;
			if (sRepositoryName == null) sRepositoryName = string.Empty;

			m_RepositoryName = sRepositoryName;
			m_ApplicationName = sApplicationName;
			SetRepositoryName(sRepositoryName);
			SetApplicationName(sApplicationName);
		}

		/// <summary>
		/// Needs to be set before Load or any property read, because Decrypt compares against it on
		/// every call.
		/// </summary>
		public void SetSecureIdentifier(string identifier)
		{
			m_SecureIdentifier = identifier;
			if (m_SecureIdentifier == null) m_SecureIdentifier = string.Empty;
		}

		/// <summary>
		/// Removes the value named by the upper-cased repository name from the per-user key. A
		/// missing key or value throws inside the try and is ignored.
		/// </summary>
		public static void DeleteValue(string sApplicationName, string RepositoryName)
		{
			try
			{
				string path = GetRootPath(sApplicationName);
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path, true))
				{
					key.DeleteValue(RepositoryName.ToUpper());
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns the name that Save last recorded, or an empty string when the key or the value
		/// is missing.
		/// </summary>
		public static string GetLatestSavedRepositoryName(string sApplicationName)
		{
			string repositoryName = string.Empty;
			try
			{
				string path = GetRootPath(sApplicationName);
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(path))
				{
					object value = key.GetValue(LASTREPO);
					if (value != null) repositoryName = value.ToString();
				}
			}
			catch (Exception)
			{
			}
			return repositoryName;
		}

		/// <summary>
		/// Writes a presence flag before the string, so ReadString returns null as null rather than
		/// as an empty string. For example, null writes one false byte, while "ab" writes true
		/// followed by the length-prefixed string.
		/// </summary>
		private static void WriteString(BinaryWriter writer, string value)
		{
			writer.Write(value != null);
			if (value != null) writer.Write(value);
		}

		private static string ReadString(BinaryReader reader)
		{
			return reader.ReadBoolean() ? reader.ReadString() : null;
		}

		private static Guid ReadGuid(BinaryReader reader)
		{
			// Reads the 16 raw bytes that Encrypt writes with Guid.ToByteArray.
			return new Guid(reader.ReadBytes(16));
		}

		/// <summary>
		/// Never returns null. A missing blob, an unknown version, a read failure or a record from
		/// another Windows user each yield a new WorkingClass with default values for the current
		/// user.
		/// </summary>
		private WorkingClass Decrypt()
		{
			if (m_Member == null) return new WorkingClass();

			try
			{
				WorkingClass data = null;
				MemoryStream stream = new MemoryStream(m_Member);
				stream.Position = 0L;
				ICryptoTransform decryptor = new RijndaelManaged().CreateDecryptor(m_bytKey, m_bytIV);
				CryptoStream cryptoStream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read);
				try
				{
					try
					{
						BinaryReader reader = new BinaryReader(cryptoStream);
						int version = reader.ReadInt32();
						// Fields up to ReportCatalogGuid have the same layout in versions 3 to 5.
						// Version 4 adds SsoProviderType after them, and version 5 adds
						// SecureIdentifier after that.
						if (version == DATA_VERSION_3 || version == DATA_VERSION_4 || version == DATA_VERSION_5)
						{
							data = new WorkingClass();
							data.Application = ReadString(reader);
							data.Repository = ReadString(reader);
							data.UserName = ReadString(reader);
							data.Password = ReadString(reader);
							data.SavePassword = reader.ReadBoolean();
							data.WindowsDomain = ReadString(reader);
							data.WindowsUser = ReadString(reader);
							data.Machine = ReadString(reader);
							data.Type = (AuthenticationType)reader.ReadInt32();
							data.Automatic = reader.ReadBoolean();
							data.ProjectName = ReadString(reader);
							data.ProjectGuid = ReadGuid(reader);
							data.ReportCatalogName = ReadString(reader);
							data.ReportCatalogGuid = ReadGuid(reader);

							// Version 3 stores no provider, so it is derived from the
							// authentication type. Any other type keeps the default Guid.Empty.
							if (version == DATA_VERSION_3)
							{
								switch (data.Type)
								{
									case AuthenticationType.BasicAuthentication:
										data.SsoProviderType = Guid.Empty;
										break;
									case AuthenticationType.CustomAuthentication:
										data.SsoProviderType = new Guid("7F59033D-A4BD-4D98-9493-0886580FFE3D");
										break;
								}
							}
							else
							{
								data.SsoProviderType = ReadGuid(reader);
							}

							if (version == DATA_VERSION_3 || version == DATA_VERSION_4)
							{
								data.SecureIdentifier = string.Empty;
							}
							else
							{
								data.SecureIdentifier = ReadString(reader);
							}

							// A record is accepted when its non-empty secure identifier equals
							// m_SecureIdentifier, or else when the domain and user saved in it
							// equal the current ones. A record saved by another Windows user in
							// the same domain, without an identifier match, is replaced by an
							// empty record.
							bool trusted = data.SecureIdentifier.Length > 0 && data.SecureIdentifier == m_SecureIdentifier;
							if (!trusted && (data.WindowsDomain != Environment.UserDomainName || data.WindowsUser != Environment.UserName))
							{
								data = null;
							}
						}
						else
						{
							data = null;
						}
					}
					catch (IOException)
					{
						data = null;
					}
				}
				finally
				{
					cryptoStream.Close();
					stream.Close();
				}

				if (data == null) data = new WorkingClass();
				return data;
			}
			catch (Exception)
			{
				return new WorkingClass();
			}
		}

		/// <summary>
		/// A null record clears the blob. Any failure while writing or encrypting also clears it,
		/// which drops every stored value.
		/// </summary>
		private void Encrypt(WorkingClass obj)
		{
			if (obj == null)
			{
				m_Member = null;
				return;
			}

			try
			{
				MemoryStream stream = new MemoryStream();
				BinaryWriter writer = new BinaryWriter(stream);
				// Field order and types must stay in step with the version 5 branch of Decrypt.
				writer.Write(DATA_CURRENT_VERSION);
				WriteString(writer, obj.Application);
				WriteString(writer, obj.Repository);
				WriteString(writer, obj.UserName);
				WriteString(writer, obj.Password);
				writer.Write(obj.SavePassword);
				WriteString(writer, obj.WindowsDomain);
				WriteString(writer, obj.WindowsUser);
				WriteString(writer, obj.Machine);
				writer.Write((int)obj.Type);
				writer.Write(obj.Automatic);
				WriteString(writer, obj.ProjectName);
				writer.Write(obj.ProjectGuid.ToByteArray());
				WriteString(writer, obj.ReportCatalogName);
				writer.Write(obj.ReportCatalogGuid.ToByteArray());
				writer.Write(obj.SsoProviderType.ToByteArray());
				string secureIdentifier = obj.SecureIdentifier;
				// An empty identifier in the record is replaced by the instance's identifier, so
				// records written after SetSecureIdentifier carry it.
				if (secureIdentifier.Length <= 0) secureIdentifier = m_SecureIdentifier;
				WriteString(writer, secureIdentifier);
				writer.Flush();

				// The plain bytes are collected first and then encrypted in one write. Closing the
				// CryptoStream writes the final padded block before ToArray reads the result.
				byte[] plain = stream.ToArray();
				stream.Close();

				MemoryStream encrypted = new MemoryStream();
				ICryptoTransform encryptor = new RijndaelManaged().CreateEncryptor(m_bytKey, m_bytIV);
				CryptoStream cryptoStream = new CryptoStream(encrypted, encryptor, CryptoStreamMode.Write);
				cryptoStream.Write(plain, 0, plain.Length);
				cryptoStream.Close();
				m_Member = encrypted.ToArray();
				encrypted.Close();
			}
			catch (Exception)
			{
				m_Member = null;
			}
		}

		/// <summary>
		/// Builds REGPATH + "Major.Minor" + separator + "Login", plus a separator and the name when
		/// an application name is given. For example, version 2.1 and application "X" give
		/// ...\2.1\Login\X, so credentials saved under another major.minor version are not found.
		/// </summary>
		private static string GetRootPath(string sApplicationName)
		{
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			string versionString = version.Major.ToString() + "." + version.Minor.ToString();
			string path = string.Concat(new object[] { REGPATH, versionString, Path.DirectorySeparatorChar, "Login" });
			if (sApplicationName != null && sApplicationName.Length > 0)
			{
				path = string.Concat(path, Path.DirectorySeparatorChar, sApplicationName);
			}
			return path;
		}

		/// <summary>
		/// CreateSubKey opens the key or creates it when missing, so even Load creates an empty
		/// per-user key.
		/// </summary>
		private RegistryKey GetUserRegisterKey()
		{
			string path = GetRootPath(m_ApplicationName);
			return Registry.CurrentUser.CreateSubKey(path);
		}

		private RegistryKey GetMachineRegisterKey()
		{
			string path = GetRootPath(LOCALMACHINE_APPLICATION);
			return Registry.LocalMachine.CreateSubKey(path);
		}

		/// <summary>
		/// While unsaved, writes the blob and the last-repository name and sets the saved flag.
		/// Once saved, it only refreshes the last-repository name. Returns false when the key
		/// cannot be opened or anything throws.
		/// </summary>
		public bool Save()
		{
			try
			{
				if (!m_StatusSaved)
				{
					using (RegistryKey key = GetUserRegisterKey())
					{
						if (key != null)
						{
							string password = Password;
							// When SavePassword is off, the password is blanked in the record for
							// the write and then restored. The stored blob then lacks it while
							// this instance keeps it. The saved flag is set only after the
							// restore, because the restoring setter clears it.
							if (!SavePassword) Password = string.Empty;
							key.SetValue(m_RepositoryName.ToUpper(), m_Member);
							if (!SavePassword) Password = password;
							key.SetValue(LASTREPO, m_RepositoryName);
							m_StatusSaved = true;
							return true;
						}
					}
					return false;
				}

				using (RegistryKey key = GetUserRegisterKey())
				{
					if (key != null)
					{
						key.SetValue(LASTREPO, m_RepositoryName);
						return true;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Works like the first branch of Save but writes to the machine key and does not record
		/// the last repository. Returns false when the credentials are already saved.
		/// </summary>
		public bool SaveMachine()
		{
			try
			{
				if (!m_StatusSaved)
				{
					using (RegistryKey key = GetMachineRegisterKey())
					{
						if (key != null)
						{
							string password = Password;
							if (!SavePassword) Password = string.Empty;
							key.SetValue(m_RepositoryName.ToUpper(), m_Member);
							if (!SavePassword) Password = password;
							m_StatusSaved = true;
							return true;
						}
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Looks up the upper-cased repository name under the machine key, first stripping a
		/// "MACHINENAME_" prefix. For example, on machine PC1 the repository "pc1_main" is looked
		/// up as "MAIN". The load succeeds only if the loaded record's repository name,
		/// upper-cased, equals the name looked up.
		/// </summary>
		private bool LoadMachine()
		{
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(GetRootPath(LOCALMACHINE_APPLICATION)))
				{
					if (key != null)
					{
						string machinePrefix = Environment.MachineName.ToUpper() + "_";
						string valueName = m_RepositoryName.ToUpper();
						if (valueName.StartsWith(machinePrefix))
						{
							valueName = valueName.Substring(machinePrefix.Length);
						}

						object value = key.GetValue(valueName);
						if (value != null)
						{
							try
							{
								// The cast throws for a value that is not binary.
								m_Member = (byte[])value;
								// RepositoryName decrypts the blob just assigned. A record that
								// Decrypt rejects has an empty repository name, so it fails this
								// check.
								if (RepositoryName.ToUpper() == valueName)
								{
									m_StatusSaved = true;
									return true;
								}
							}
							catch (Exception)
							{
								key.DeleteValue(valueName, false);
							}
						}
					}
				}

				// Resets to a record holding only the repository name. The record's application
				// name becomes empty, while m_ApplicationName keeps its value.
				m_Member = null;
				SetRepositoryName(m_RepositoryName);
				m_StatusSaved = false;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Tries the per-user value first and falls back to LoadMachine only when no such value
		/// exists. A value whose record names a different repository, or that Decrypt rejects,
		/// fails without trying the fallback.
		/// </summary>
		public bool Load()
		{
			try
			{
				using (RegistryKey key = GetUserRegisterKey())
				{
					if (key != null)
					{
						object value = key.GetValue(m_RepositoryName.ToUpper());
						if (value != null)
						{
							try
							{
								m_Member = (byte[])value;
								if (RepositoryName.ToUpper() == m_RepositoryName.ToUpper())
								{
									m_StatusSaved = true;
									return true;
								}
							}
							catch (Exception)
							{
								key.DeleteValue(m_RepositoryName.ToUpper(), false);
							}
						}
						else if (LoadMachine())
						{
							return true;
						}
					}
				}

				m_Member = null;
				SetRepositoryName(m_RepositoryName);
				m_StatusSaved = false;
				return false;
			}
			catch (Exception)
			{
				m_Member = null;
				SetRepositoryName(m_RepositoryName);
				m_StatusSaved = false;
				return false;
			}
		}

		/// <summary>
		/// Produces Base64 text of: a ushort byte length of the UTF-16 header (15 characters give
		/// 30), the header bytes, a ushort format version 1, a ushort blob length and the blob
		/// itself. Returns null on any failure, including when there is no blob.
		/// </summary>
		public string SaveToString()
		{
			string result = null;
			try
			{
				using (MemoryStream stream = new MemoryStream())
				{
					using (ToBase64Transform transform = new ToBase64Transform())
					{
						using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Write))
						{
							using (BinaryWriter writer = new BinaryWriter(cryptoStream))
							{
								writer.Write((ushort)(CREDENTIALS_HEADLINE.Length * 2));
								writer.Write(Encoding.Unicode.GetBytes(CREDENTIALS_HEADLINE));
								writer.Write((ushort)CREDENTIALS_CURRENT_VERSION);

								string password = Password;
								// Same password blanking as in Save, so the exported blob lacks
								// the password when SavePassword is off.
								if (!SavePassword) Password = string.Empty;
								writer.Write((ushort)m_Member.Length);
								writer.Write(m_Member);
								if (!SavePassword) Password = password;

								writer.Flush();
								writer.Close();
							}
							cryptoStream.Close();
						}
						transform.Clear();
					}
					// Base64 output is ASCII, so decoding it as UTF-8 gives the same text.
					result = Encoding.UTF8.GetString(stream.ToArray());
					stream.Close();
				}
			}
			catch (Exception)
			{
			}
			return result;
		}

		/// <summary>
		/// Replaces the blob only when the header and version match. Bad Base64, null input or a
		/// wrong header or version leave the current blob untouched. The saved flag and the plain
		/// name fields used for registry access never change here.
		/// </summary>
		public void LoadFromString(string setting)
		{
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(setting);
				using (MemoryStream stream = new MemoryStream(bytes))
				{
					using (FromBase64Transform transform = new FromBase64Transform())
					{
						using (CryptoStream cryptoStream = new CryptoStream(stream, transform, CryptoStreamMode.Read))
						{
							using (BinaryReader reader = new BinaryReader(cryptoStream))
							{
								ushort length = reader.ReadUInt16();
								string headline = Encoding.Unicode.GetString(reader.ReadBytes(length));
								if (headline == CREDENTIALS_HEADLINE)
								{
									ushort version = reader.ReadUInt16();
									if (version == CREDENTIALS_CURRENT_VERSION)
									{
										length = reader.ReadUInt16();
										m_Member = reader.ReadBytes(length);
									}
								}
								reader.Close();
							}
							cryptoStream.Close();
						}
						transform.Clear();
					}
					stream.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		public bool IsSaved
		{
			get { return m_StatusSaved; }
		}

		/// <summary>
		/// All public properties follow this pattern: each read decrypts the full blob, and a
		/// setter re-encrypts only when the value differs, then clears IsSaved.
		/// </summary>
		public AuthenticationType Authentication
		{
			get { return Decrypt().Type; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.Type != value)
				{
					data.Type = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public Guid SsoProviderType
		{
			get { return Decrypt().SsoProviderType; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.SsoProviderType != value)
				{
					data.SsoProviderType = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		/// <summary>
		/// Reads the name from the record, not from m_RepositoryName. The setter does not change
		/// m_RepositoryName, so Save and Load keep using the name given to the constructor.
		/// </summary>
		public string RepositoryName
		{
			get
			{
				WorkingClass data = Decrypt();
				if (data != null) return data.Repository;
				return string.Empty;
			}
			set
			{
				WorkingClass data = Decrypt();
				if (data.Repository != value)
				{
					data.Repository = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		/// <summary>
		/// Same logic as the RepositoryName setter. The constructor and the load reset paths use
		/// it.
		/// </summary>
		private void SetRepositoryName(string sRepositoryName)
		{
			WorkingClass data = Decrypt();
			if (data.Repository != sRepositoryName)
			{
				data.Repository = sRepositoryName;
				Encrypt(data);
				m_StatusSaved = false;
			}
		}

		/// <summary>
		/// Like RepositoryName, the setter leaves m_ApplicationName unchanged, and that field is
		/// what chooses the per-user registry key.
		/// </summary>
		public string ApplicationName
		{
			get { return Decrypt().Application; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.Application != value)
				{
					data.Application = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		private void SetApplicationName(string sApplicationName)
		{
			WorkingClass data = Decrypt();
			if (data.Application != sApplicationName)
			{
				data.Application = sApplicationName;
				Encrypt(data);
				m_StatusSaved = false;
			}
		}

		public string UserName
		{
			get { return Decrypt().UserName; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.UserName != value)
				{
					data.UserName = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		/// <summary>
		/// Holds the real password only in memory when SavePassword is off, because Save,
		/// SaveMachine and SaveToString blank it in what they write.
		/// </summary>
		public string Password
		{
			get { return Decrypt().Password; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.Password != value)
				{
					data.Password = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public bool SavePassword
		{
			get { return Decrypt().SavePassword; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.SavePassword != value)
				{
					data.SavePassword = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public bool AutomaticLogin
		{
			get { return Decrypt().Automatic; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.Automatic != value)
				{
					data.Automatic = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public string ProjectName
		{
			get { return Decrypt().ProjectName; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.ProjectName != value)
				{
					data.ProjectName = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public Guid ProjectGuid
		{
			get { return Decrypt().ProjectGuid; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.ProjectGuid != value)
				{
					data.ProjectGuid = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public string ReportCatalogName
		{
			get { return Decrypt().ReportCatalogName; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.ReportCatalogName != value)
				{
					data.ReportCatalogName = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		public Guid ReportCatalogGuid
		{
			get { return Decrypt().ReportCatalogGuid; }
			set
			{
				WorkingClass data = Decrypt();
				if (data.ReportCatalogGuid != value)
				{
					data.ReportCatalogGuid = value;
					Encrypt(data);
					m_StatusSaved = false;
				}
			}
		}

		/// <summary>
		/// The decrypted form of the record. A new instance defaults to empty strings and Guids and
		/// captures the current domain, user and machine.
		/// </summary>
		[Serializable]
		private class WorkingClass
		{
			private bool m_SavePassword;
			private AuthenticationType m_Type;
			private bool m_Automatic;
			private string m_Application = string.Empty;
			private string m_Repository = string.Empty;
			private string m_UserName = string.Empty;
			private string m_Password = string.Empty;
			/// <summary>
			/// These defaults go into every newly created record, and Decrypt later compares the
			/// stored domain and user with the current ones.
			/// </summary>
			private string m_WindowsDomain = Environment.UserDomainName;
			private string m_WindowsUser = Environment.UserName;
			private string m_Machine = Environment.MachineName;
			private Guid m_SsoProviderType = Guid.Empty;
			private string m_ProjectName = string.Empty;
			private Guid m_ProjectGuid = Guid.Empty;
			private string m_ReportCatalogName = string.Empty;
			private Guid m_ReportCatalogGuid = Guid.Empty;
			private string m_SecureIdentifier = string.Empty;

			public string SecureIdentifier
			{
				get { return m_SecureIdentifier; }
				set { m_SecureIdentifier = value; }
			}

			public string Application
			{
				get { return m_Application; }
				set { m_Application = value; }
			}

			public string Repository
			{
				get { return m_Repository; }
				set { m_Repository = value; }
			}

			public string UserName
			{
				get { return m_UserName; }
				set { m_UserName = value; }
			}

			public string Password
			{
				get { return m_Password; }
				set { m_Password = value; }
			}

			public bool SavePassword
			{
				get { return m_SavePassword; }
				set { m_SavePassword = value; }
			}

			public string WindowsDomain
			{
				get { return m_WindowsDomain; }
				set { m_WindowsDomain = value; }
			}

			public string WindowsUser
			{
				get { return m_WindowsUser; }
				set { m_WindowsUser = value; }
			}

			public string Machine
			{
				get { return m_Machine; }
				set { m_Machine = value; }
			}

			public AuthenticationType Type
			{
				get { return m_Type; }
				set { m_Type = value; }
			}

			public Guid SsoProviderType
			{
				get { return m_SsoProviderType; }
				set { m_SsoProviderType = value; }
			}

			public bool Automatic
			{
				get { return m_Automatic; }
				set { m_Automatic = value; }
			}

			public string ProjectName
			{
				get { return m_ProjectName; }
				set { m_ProjectName = value; }
			}

			public Guid ProjectGuid
			{
				get { return m_ProjectGuid; }
				set { m_ProjectGuid = value; }
			}

			public string ReportCatalogName
			{
				get { return m_ReportCatalogName; }
				set { m_ReportCatalogName = value; }
			}

			public Guid ReportCatalogGuid
			{
				get { return m_ReportCatalogGuid; }
				set { m_ReportCatalogGuid = value; }
			}
		}
	}
}
