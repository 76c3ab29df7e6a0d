using System.Linq;

using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools.Arguments
{
    using System.Collections.Generic;

    /// <summary>
    /// Job to be executed.
    /// </summary>
    /// <seealso cref="QuateTo.Tools.CliTools.Argument" />
    internal class JobArg : Argument
    {
        /// <summary>
        /// Argument identifier.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("Job");

        /// <summary>
        /// Argument long format(s).
        /// </summary>
        public static readonly string[] LongNamesList = new string[] { "job" };

        /// <summary>
        /// Argument short format(s).
        /// </summary>
        private static readonly string[] ShortNamesList = new string[] { "j" };

        /// <summary>
        /// Gets the argument identifier.
        /// </summary>
        public override ArgId Id
        {
            get
            {
                // ID is static, so every JobArg instance reports the same identifier.
                return ID;
            }
        }

        /// <summary>
        /// Gets the long name(s).
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Gets the short name(s).
        /// </summary>
        protected override IEnumerable<string> ShortNames
        {
            get
            {
                // Only "j" is a short name. The "job" long name is the public list above.
                return ShortNamesList;
            }
        }

        /// <summary>
        /// Determines whether [is value valid] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [is value valid] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsValueValid(string value)
        {
            // A value is valid only when a registered job has an id equal to JobId.Create(value),
            // so an empty registry rejects every value. Case and format rules come from
            // JobId.Equals.
            return JobRegistry.Instance.Any(job => job.Id.Equals(JobId.Create(value)));
        }
    }

    /// <summary>
    /// Request for help.
    /// </summary>
    /// <seealso cref="QuateTo.Tools.CliTools.Argument" />
    internal class HelpArg : Argument
    {
        /// <summary>
        /// Argument identifier.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("Help");

        /// <summary>
        /// Argument long format(s).
        /// </summary>
        public static readonly string[] LongNamesList = new string[] { "help" };

        /// <summary>
        /// Argument short format(s).
        /// </summary>
        private static readonly string[] ShortNamesList = new string[] { "h", "?" };

        /// <summary>
        /// Gets the argument identifier.
        /// </summary>
        public override ArgId Id
        {
            get
            {
                // ID is static, so every HelpArg instance reports the same identifier.
                return ID;
            }
        }

        /// <summary>
        /// Gets the long name(s).
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Gets the short name(s).
        /// </summary>
        protected override IEnumerable<string> ShortNames
        {
            get
            {
                // Both "h" and "?" ask for help. Changing this list changes which switches are
                // recognised.
                return ShortNamesList;
            }
        }

        /// <summary>
        /// Determines whether [is value valid] [the specified value].
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        ///   <c>true</c> if [is value valid] [the specified value]; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsValueValid(string value)
        {
            // Value is not expected.
            return true;
        }
    }
}
