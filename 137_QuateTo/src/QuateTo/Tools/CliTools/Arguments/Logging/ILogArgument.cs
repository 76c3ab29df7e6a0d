using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Logging;

namespace QuateTo.Tools.CliTools.Arguments.Logging
{
    /// <summary>
    /// Base interface for all logging arguments.
    /// </summary>
    internal interface ILogArgument
    {
        /// <summary>
        /// The ID of the argument.
        /// </summary>
        ArgId Id { get; }

        /// <summary>
        /// Configures a log setting based on a command
        /// line argument.
        /// </summary>
        /// <param name="settings">The settings to configure.</param>
        void Setup(Settings settings);
    }
}
