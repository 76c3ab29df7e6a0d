/*
 * A case-insensitive job name used as a registry key. Instances come only from Create, which
 * returns null for blank input. Equals and GetHashCode both ignore case, so two keys that differ
 * only in case count as the same key.
 */
#region NameSpaces

using QuateTo.Tools.CliTools.Registry;
using System.Diagnostics;

#endregion

namespace QuateTo.Tools.CliTools.Common
{
    [DebuggerDisplay("JobId={_id}")]
    public class JobId : IRegistryKey
    {
        #region Constants

        public const bool CmpIgnoreCase = true;

        private readonly string _id;

        #endregion
        #region Constructors

        private JobId(string id) { _id = id; }

        #endregion

        #region Properties

        public string AsString { get { return _id; } }

        internal static bool IgnoreCase { get { return CmpIgnoreCase; } }

        #endregion
        #region Methods

        /// <summary>
        /// A null, empty or whitespace-only id gives null instead of an exception, so callers must
        /// check the result; "Build" gives a JobId.
        /// </summary>
        public static JobId Create(string id)
        {
            JobId instance = null;

            if (!string.IsNullOrWhiteSpace(id))
            {
                instance = new JobId(id);
            }

            return instance;
        }

        #endregion

        #region Object Methods

        public override bool Equals(object obj)
        {
            JobId other = obj as JobId;

            if (other == null) { return false; }

            // With ignoreCase set to true, "Build" and "BUILD" compare as 0 and are therefore
            // equal.
            return string.Compare(_id, other._id, CmpIgnoreCase) == 0;
        }

        /// <summary>
        /// Lower-casing first makes ids that are equal under Equals hash alike, as hashed
        /// collections require.
        /// </summary>
        public override int GetHashCode() { return _id.ToLower().GetHashCode(); }

        #endregion
    }
}
