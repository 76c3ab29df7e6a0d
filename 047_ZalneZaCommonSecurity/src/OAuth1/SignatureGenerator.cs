/*
 * Keeps one instance of each OAuth 1 signature method in a static registry filled by the static
 * constructor, and hands them out through fixed properties or by lookup on the enum value or the
 * method name. Callers then call Encode with a key and the text to sign. Only the HMAC-SHA1
 * variant computes a hash; RSA-SHA1 throws NotSupportedException, and plain text returns the key.
 * Each nested subclass reports its enum value and its upper-case name, and these are what the
 * lookups match against.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace ZalneZa.Common.Security.OAuth1
{
    internal abstract class SignatureGenerator
    {
        /// <summary>
        /// Built once by the static constructor. Lookups scan it in insertion order, so if two
        /// entries shared a Method, the later one could never be returned.
        /// </summary>
        private static List<SignatureGenerator> _generators = new List<SignatureGenerator>();

        static SignatureGenerator()
        {
            _generators.Add(new HmacSha1SignatureGenerator());
            _generators.Add(new RsaSha1SignatureGenerator());
            _generators.Add(new PlainTextSignatureGenerator());
        }

        /// <summary>
        /// First throws InvalidOperationException when nothing matches. The static constructor adds
        /// one generator per method, so this property and the next two always find an entry.
        /// </summary>
        public static SignatureGenerator HmacSha1
        {
            get
            {
                return _generators.First(g => g.Method == SignatureMethod.HmacSha1);
            }
        }

        public static SignatureGenerator RsaSha1
        {
            get
            {
                return _generators.First(g => g.Method == SignatureMethod.RsaSha1);
            }
        }

        public static SignatureGenerator PlainText
        {
            get
            {
                return _generators.First(g => g.Method == SignatureMethod.PlainText);
            }
        }

        /// <summary>
        /// Unlike the properties above, this returns null rather than throwing when no generator
        /// has the given method.
        /// </summary>
        public static SignatureGenerator Get(SignatureMethod method)
        {
            SignatureGenerator generator = _generators.FirstOrDefault(g => g.Method == method);
            return generator;
        }

        public static SignatureGenerator Get(string method)
        {
            // The name is upper-cased before comparing, so "hmac-sha1" finds "HMAC-SHA1". An
            // unknown name gives null, and a null name throws from ToUpper.
            SignatureGenerator generator = _generators.FirstOrDefault(g => g.MethodName == method.ToUpper());
            return generator;
        }

        public abstract SignatureMethod Method
        {
            get;
        }

        public abstract string MethodName
        {
            get;
        }

        public abstract string Encode(string key, string value);

        private class HmacSha1SignatureGenerator : SignatureGenerator
        {
            public override SignatureMethod Method
            {
                get { return SignatureMethod.HmacSha1;  }
            }

            public override string MethodName
            {
                get { return "HMAC-SHA1"; }
            }

            /// <summary>
            /// Key and value are UTF-8 encoded. HMAC-SHA1 yields a 20-byte digest, and Base64 of 20
            /// bytes is always 28 characters ending in a single "=".
            /// </summary>
            public override string Encode(string key, string value)
            {
                byte[] keyBytes = System.Text.Encoding.UTF8.GetBytes(key);
                byte[] valueBytes = System.Text.Encoding.UTF8.GetBytes(value);

                using (HMACSHA1 hmacsha1 = new HMACSHA1(keyBytes))
                {
                    // Compute the hash 
                    byte[] hash = hmacsha1.ComputeHash(valueBytes);

                    // Convert to Base64 
                    return Convert.ToBase64String(hash);
                }
            }
        }

        private class RsaSha1SignatureGenerator : SignatureGenerator
        {
            public override SignatureMethod Method
            {
                get { return SignatureMethod.RsaSha1; }
            }

            public override string MethodName
            {
                get { return "RSA-SHA1";  }
            }

            public override string Encode(string key, string value)
            {
                throw new NotSupportedException("This signature algorithm is not supported");
            }
        }

        private class PlainTextSignatureGenerator : SignatureGenerator
        {
            public override SignatureMethod Method
            {
                get { return SignatureMethod.PlainText;  }
            }

            public override string MethodName
            {
                get { return "PLAINTEXT"; }
            }

            /// <summary>
            /// The key comes back unchanged and the value is ignored.
            /// </summary>
            public override string Encode(string key, string value)
            {
                return key;
            }
        }
    }
}
