/*
 * Holds a string only in encrypted form. The setter stores Cryptography.Encrypt output, and the
 * getter decrypts on every read. Null and empty input both store an empty string, so either one
 * reads back as empty. The data contract serializes the encrypted field under the name Value.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

#pragma warning disable 1591

namespace ZalneZa.Common.Utils
{
	/// <summary>
	/// The debugger display evaluates Value, so it shows the decrypted text.
	/// </summary>
	[DataContract]
	[DebuggerDisplay("{Value}")]
	public class SecuredString
	{
		[DataMember(Name = "Value")]
		private string _value;
        
		public SecuredString()
			: this(null)
		{
		}
        
		public SecuredString(string value)
		{
			Value = value;
		}
        
		public string Value
		{
			get
			{
				string decryptedString = _value;
				if (!string.IsNullOrEmpty(decryptedString))
				{
					decryptedString = Cryptography.Decrypt(decryptedString);
				}
                
				return decryptedString;
			}
            
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					_value = string.Empty;
					return;
				}
                
				_value = Cryptography.Encrypt(value);
			}
		}
	}
}
#pragma warning restore 1591
