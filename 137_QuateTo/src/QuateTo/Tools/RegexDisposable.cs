#region NameSpaces

using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

#endregion

namespace QuateTo.Tools
{
    /// <summary>
    /// Provides a disposable wrapper around the real Regex that is released when disposed.
    /// 
    /// Support for dispose is need to control the internal Regex class resource usage.
    /// When having a substantial number of differnt regex patterns it might be
    /// necessary to dispose unused regular expressions to lower memory during the
    /// life time of the application.
    /// </summary>
    [Serializable]
    public class RegexDisposable : Regex, IDisposable
    {
        #region Static Fields

        /// <summary>
        /// The MethodInfo to the private UncacheCode method of the real Regex class.
        /// </summary>
        private static MethodInfo unCache             = null;

        #endregion

        #region constructors

        /// <summary>
        /// This ctor is hidden to avoid ambigiousness with the static enabled
        /// method "IsMatch" as we don't have overloads of our own.
        /// </summary>
        private RegexDisposable() : base() { }

        /// <summary>
        /// Initializes a new instance of the RegexDisposable class.
        /// </summary>
        /// <param name="pattern">The reqular expression pattern to match.</param>
        private RegexDisposable(string pattern) : base(pattern) { }

        /// <summary>Initialize the serialization.</summary>
        protected RegexDisposable(SerializationInfo info, StreamingContext context) : base(info, context) { }

        #endregion

        #region main methods

        /// <summary>
        /// Indicates whether the specified regular expression finds a match in the specified input string.
        /// </summary>
        /// <param name="input">String to search for a match.</param>
        /// <param name="pattern">Regular expression pattern to search for.</param>
        /// <returns>true if a match is found; otherwise, false.</returns>
        public static new bool IsMatch(string input, string pattern)
        {
            // The instance is created per call and disposed right after the match. The pattern is
            // therefore not kept once the call returns.
            using (RegexDisposable regEx = new RegexDisposable(pattern))
            {
                return regEx.IsMatch(input);
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Release the resource of the Regex by invoking the hidden private UncacheCode method
        /// using reflection.
        /// </summary>
        public void Dispose()
        {
            // The MethodInfo is looked up once and shared by all instances. The second null check
            // inside the lock stops two threads from both assigning it.
            if (unCache == null) 
            {
                lock (typeof(RegexDisposable))
                {
                    if (unCache == null)
                    {
                        unCache = typeof(Regex).GetMethod("UncacheCode", BindingFlags.Instance | BindingFlags.NonPublic);
                    }
                }
            }

            // If the lookup finds no such method, Dispose does nothing and the finalizer stays
            // registered.
            if (unCache != null)
            {
                unCache.Invoke(this, null);
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
