/*
 * Holds a named access key for the object store and stores the key in XML, encrypted with
 * CommonCrypt and Base64-encoded. The properties validate the name and the key length when values
 * are set through them. Load decrypts what Save wrote, so both must use the same key material and
 * cipher settings. Values read by Load and copied by DeepCopy go straight to the fields without
 * the property checks.
 */
using System;
using System.Security.Cryptography;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Defines the details of a named security key required for authorized access to the common object store by a client application.
	/// </summary>
	[PersistableType("8b993d1c-34ec-44ca-a042-9498ec223686")]
	public class SecurityKey
	{
		private String _name;
		private String _key;

		/// <summary>
		/// Gets or sets the name of the security key.
		/// </summary>
		public String Name
		{
			get { return _name; }
			set
			{
				// The name is trimmed first, so ' a ' is stored as 'a', and blank names are
				// reported through ConfigurationExceptionThrower.
				value = StringExtender.TrimSafe(value);
				if (StringExtender.IsNullOrEmptyAfterTrim(value))
				{
					ConfigurationExceptionThrower.InvalidSecurityKeyName(GetType());
				}

				_name = value;
			}
		}

		/// <summary>
		/// Gets or sets the security key.
		/// </summary>
		public String Key
		{
			get { return _key; }
			set
			{
				// We accept empty keys to indicate that we are deleting this key
				if (!StringExtender.IsNullOrEmptyAfterTrim(value))
				{
					// we don't trim key values
					ArgumentValidator.HasMinLength("key", value, 8);
					// Non-blank keys must be 8 to 50 characters long, counting any surrounding
					// spaces. For example, a 7-character key fails the minimum check.
					ArgumentValidator.HasMaxLength("key", value, 50);
				}

				_key = value;
			}
		}
		
		internal SecurityKey DeepCopy()
		{
			// Copies the fields directly, so the property validation is skipped.
			return new SecurityKey { _name = _name, _key = _key };
		}

		internal void Save(XmlBuilder builder)
		{
			String key = _key;
			// A key without a name writes no element at all.
			if (_name == null) return;

			if (key != null)
			{
				CommonCrypt cc = new CommonCrypt(GetKeyIvValue(), CryptType.Triple, CryptPadding.None);
				byte[] encryptedbytes = cc.EncryptStringToBytes(key);
				// The Key element holds the Base64 text of the encrypted bytes; a null key is
				// written as null.
				key = Convert.ToBase64String(encryptedbytes);
			}

			builder.BeginElement("SecurityKey");
			builder.AddElement<String>("Name", _name);
			builder.AddElement<String>("Key", key);
			builder.EndElement();
		}
		
		internal Boolean Load(XmlLoader loader)
		{
			if (!loader.SelectElement("SecurityKey")) return false;
			
			loader.ReadElement<String>("Name", out _name);
			loader.ReadElement<String>("Key", out _key);

			if (_key != null)
			{
				// Reverses Save: the text is Base64-decoded and then decrypted with the same
				// settings. Text that is not valid Base64 makes Convert throw.
				byte[] encryptedbytes = Convert.FromBase64String(_key);
				CommonCrypt cc = new CommonCrypt(GetKeyIvValue(), CryptType.Triple, CryptPadding.None);
				String key = cc.DecryptStringFromBytes(encryptedbytes);
				_key = key;
			}

			loader.UnselectElement();

			// Success depends only on a non-empty name.
			return !String.IsNullOrEmpty(_name);
		}

		internal Boolean Refresh(XmlLoader loader)
		{
			return Load(loader);
		}

		#region  *** Encrypting The Security Key ***
		/// <summary>
		/// Save and Load both call this, so it must keep returning the same bytes for previously
		/// saved keys to decrypt.
		/// </summary>
		private byte[] GetKeyIvValue()
		{
			byte[] keyivs = { 0, 0, 0, 0, 0, 0, 0, 0 };
			return keyivs;
		}
		#endregion
	}
}
