/*
 * Extends Regex so that Dispose calls Regex's non-public UncacheCode method through reflection.
 * The static IsMatch builds a throwaway instance for the pattern, matches once and disposes it.
 * Private constructors leave IsMatch as the only way to create one outside deserialization and
 * subclasses.
 */
using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using System.Xml.Serialization;
using System.ServiceProcess;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace AlnoLix.Tools
{
    [Serializable]
    public class RegexDisposable : Regex, IDisposable
    {
        private static MethodInfo unCache;

        private RegexDisposable() { }

        private RegexDisposable(string pattern)
            : base(pattern)
        {
        }

        protected RegexDisposable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public static bool IsMatch(string input, string pattern)
        {
            using (RegexDisposable rd = new RegexDisposable(pattern))
            {
                return rd.IsMatch(input);
            }
        }

        /// <summary>
        /// The MethodInfo is looked up once under a lock on the type and checked again inside the
        /// lock. If Regex has no such method, GetMethod returns null and Dispose does nothing.
        /// </summary>
        public void Dispose()
        {
            if (unCache == null)
            {
                lock (typeof(RegexDisposable))
                {
                    if (unCache == null)
                    {
                        unCache = typeof(Regex).GetMethod("UncacheCode", BindingFlags.NonPublic | BindingFlags.Instance);
                    }
                }
            }
            if (unCache != null)
            {
                unCache.Invoke(this, null);
                // Prevent finalization code for this object from executing a second time.
                GC.SuppressFinalize(this);
            }

        }
    }
}
