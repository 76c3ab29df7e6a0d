namespace ZalneZa.Common.Console
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using ZalneZa.Common.Console.Registry;

    /// <summary>
    /// Represents the argument identifier; compared like <see cref="ConsoleTools.JobId"/>, ignoring case.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class ArgId : IRegistryKey
    {
        private readonly string _id;

        private ArgId(string id)
        {
            _id = id;
        }

        /// <summary>
        /// Gets the <see cref="string"/> value used to create this instance.
        /// </summary>
        public string AsString
        {
            [DebuggerStepThrough]
            get { return _id; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return string.Format("Id = {0}", _id); }
        }

        /// <summary>
        /// Creates a new <see cref="ArgId"/> instance.
        /// </summary>
        /// <param name="id">an argument name. It must not be NULL or white spaces.</param>
        public static ArgId Create(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException(
                    string.Format("'id' must not be null or white-space string. Got: '{0}'", id ?? "<null>"), "id");
            }
            return new ArgId(id);
        }

        /// <summary>
        /// Reads the public static field ID that every argument type declares.
        /// </summary>
        public static ArgId FromArgument(Type t)
        {
            FieldInfo id = t.GetField("ID", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (id == null)
            {
                throw new NotImplementedException(
                    string.Format("The field 'ID' must be implemented on type {0}. e.g.:{1}"
                        + "\tpublic static readonly ArgId ID = ArgId.Create(\"my-arg-name\");", t.Name, Environment.NewLine));
            }
            return (ArgId)id.GetValue(null);
        }

        public override bool Equals(object obj)
        {
            ArgId o = obj as ArgId;
            return o != null && string.Compare(_id, o._id, ConsoleTools.JobId.CmpIgnoreCase) == 0;
        }

        public override int GetHashCode()
        {
            return _id.ToLower().GetHashCode();
        }
    }
}
