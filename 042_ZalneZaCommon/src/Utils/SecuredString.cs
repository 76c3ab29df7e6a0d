/*
 * Wraps a string so that the field holds only the output of Cryptography.Encrypt, which the data
 * contract serializes under the name Value; each read of Value runs Cryptography.Decrypt on it.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Utils
{
    [DebuggerDisplay("{Value}")]
    [DataContract]
    public class SecuredString
    {
        [DataMember(Name = "Value")]
        private string _value;

        public SecuredString() : this(null)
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
                var value = _value;
                if (!String.IsNullOrEmpty(value))
                {
                    value = Cryptography.Decrypt(value);
                }
                return value;
            }
            set
            {
                // Null and empty both store an empty string, which the getter returns without
                // decrypting.
                if (String.IsNullOrEmpty(value))
                {
                    _value = string.Empty;
                    return;
                }
                _value = Cryptography.Encrypt(value);
            }
        }
    }
}
