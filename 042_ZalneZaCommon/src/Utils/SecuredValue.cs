/*
 * A value of T is turned into text with Convert.ChangeType, encrypted into the serialized field,
 * and on each read decrypted and converted back to T; both conversions use the current culture.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace ZalneZa.Common.Utils
{
    [DataContract]
    [DebuggerDisplay("{Value}")]
    public class SecuredValue<T> where T : IConvertible
    {
        [DataMember(Name = "Value")]
        private string _value;

        public SecuredValue() : this(default(T))
        {
        }

        public SecuredValue(T value)
        {
            Value = value;
        }

        public T Value
        {
            get
            {
                var value = _value;
                if (!String.IsNullOrEmpty(value))
                {
                    value = Cryptography.Decrypt(value);
                }
                return (T)Convert.ChangeType(value, typeof(T));
            }
            set
            {
                // Null can only arrive for a reference-type T; it is stored as an empty string, so
                // a string T reads back as empty rather than null.
                if (Equals(value, null))
                {
                    _value = string.Empty;
                    return;
                }
                var strValue = Convert.ChangeType(value, TypeCode.String) as string;
                _value = Cryptography.Encrypt(strValue);
            }
        }
    }
}
