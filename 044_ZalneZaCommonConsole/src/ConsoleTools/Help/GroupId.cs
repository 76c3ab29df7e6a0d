namespace ZalneZa.Common.Console.ConsoleTools.Help
{
    using System.Diagnostics;

    /// <summary>
    ///     Represents an identifier for a group of jobs.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class GroupId
    {
        /// <summary>
        ///     Represents a constant for case insensitive comparing either <see cref="JobId"/> or <see cref="GroupId"/>.
        /// </summary>
        public const bool CmpIgnoreCase = true;

        /// <summary>
        ///     Represents an empty (invalid) <see cref="GroupId"/> instance.
        /// </summary>
        public static readonly GroupId Empty = new GroupId(string.Empty);

        private readonly string _id;

        private GroupId(string id)
        {
            _id = id;
        }

        /// <summary>
        ///     Gets the <see cref="string"/> value used to create this instance.
        /// </summary>
        public string AsString
        {
            get { return _id; }
        }

        private string DebuggerDisplay
        {
            get { return _id; }
        }

        /// <summary>
        ///     Creates a new <see cref="GroupId"/> instance, or returns null when <paramref name="id"/>
        ///     is null or white space.
        /// </summary>
        public static GroupId Create(string id)
        {
            GroupId groupId = null;

            if (!string.IsNullOrWhiteSpace(id))
            {
                groupId = new GroupId(id);
            }
            return groupId;
        }

        public override bool Equals(object obj)
        {
            GroupId o = obj as GroupId;
            if (o == null)
            {
                return false;
            }
            // Ids compare case-insensitively; GetHashCode lowercases to stay consistent with this.
            return string.Compare(_id, o._id, CmpIgnoreCase) == 0;
        }

        public override int GetHashCode()
        {
            // Lowercasing keeps equal ids, e.g. "Help" and "help", in the same hash bucket.
            return _id.ToLower().GetHashCode();
        }
    }
}
