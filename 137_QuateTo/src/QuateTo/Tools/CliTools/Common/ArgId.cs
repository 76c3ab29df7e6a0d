#region NameSpaces

using System;
using System.Diagnostics;
using System.Reflection;
using QuateTo.Tools.CliTools.Registry;

#endregion

namespace QuateTo.Tools.CliTools.Common
{
    /// <summary>
    /// Identifier of an argument; compared like <see cref="JobId"/>, ignoring case.
    /// </summary>
    [DebuggerDisplay("ArgId={_id}")]
    public class ArgId : IRegistryKey
    {
        private readonly string _id;

        private ArgId(string id) { _id = id; }

        public string AsString { get { return _id; } }

        /// <summary>
        /// Returns null for a null, empty or whitespace-only id, like <see cref="JobId.Create"/>.
        /// </summary>
        public static ArgId Create(string id)
        {
            return string.IsNullOrWhiteSpace(id) ? null : new ArgId(id);
        }

        /// <summary>
        /// Reads the public static field ID that every argument type declares.
        /// </summary>
        public static ArgId FromArgument(Type t)
        {
            FieldInfo id = t.GetField("ID", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (id == null)
            {
                throw new NotImplementedException(string.Format("The field 'ID' must be implemented on type {0}.", t.Name));
            }
            return (ArgId)id.GetValue(null);
        }

        public override bool Equals(object obj)
        {
            ArgId other = obj as ArgId;
            return other != null && string.Compare(_id, other._id, JobId.CmpIgnoreCase) == 0;
        }

        public override int GetHashCode() { return _id.ToLower().GetHashCode(); }
    }
}
