namespace ZalneZa.Common.Console.ConsoleTools
{
    using System;
    using System.Diagnostics;
    using System.Reflection;
    using ZalneZa.Common.Console.Registry;

    /// <summary>
    /// Represents the job identifier.
    /// </summary>
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class JobId : IRegistryKey
    {
        /// <summary>
        /// Represents a constant for case insensitive comparing either <see cref="JobId"/> or <see cref="GroupId"/>.
        /// </summary>
        public const bool CmpIgnoreCase = true;

        private readonly string _id;

        private JobId(string id)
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

        /// <summary>
        /// Alias of CmpIgnoreCase for internal callers.
        /// </summary>
        internal static bool IgnoreCase
        {
            get { return CmpIgnoreCase; }
        }

        /// <summary>
        /// Creates a new <see cref="JobId"/> instance.
        /// </summary>
        /// <param name="id">a <see cref="string"/> containing a job name. It must not be NULL or white spaces.</param>
        public static JobId Create(string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                throw new ArgumentException(
                    string.Format("'id' must not be null or white-space string. Got: '{0}'", id ?? "<null>"), "id");
            }
            JobId jobId = new JobId(id);
            return jobId;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get { return string.Format("Id = {0}", _id); }
        }

        internal static JobId FromJob(Type t)
        {
            // Every job type must expose a public static field named ID; its value is read by
            // reflection.
            FieldInfo id = t.GetField("ID");
            if (id == null)
            {
                throw new NotImplementedException(
                    string.Format("The field 'ID' must be implemented on type {0}. e.g.:{1}"
                        + "\tpublic static readonly JobId ID = JobId.Create(\"my-job-name\");", t.Name, Environment.NewLine));
            }
            // The field is static, so the passed argument is ignored; a value of another type
            // makes the cast throw.
            JobId jid = (JobId)id.GetValue(t);
            return jid;
        }

        public override bool Equals(object obj)
        {
            JobId o = obj as JobId;
            if (o == null)
            {
                return false;
            }
            return string.Compare(_id, o._id, CmpIgnoreCase) == 0;
        }

        public override int GetHashCode()
        {
            // Lowercased so that ids equal ignoring case hash alike.
            return _id.ToLower().GetHashCode();
        }
    }
}
