namespace QuateTo.Tools.CliTools.Help
{
    /// <summary>
    /// Interface for automated help generation.
    /// </summary>
    public interface IHelpProvider
    {
        /// <summary>
        /// A description of the help provider.
        /// </summary>
        string HelpDescription { get; }

        /// <summary>
        /// Writes help information for the registered
        /// arguments to the specified <see cref="HelpBuilder"/>.
        /// </summary>
        /// <param name="hb">The help builder to log to.</param>
        void WriteHelp(HelpBuilder hb);
    }
}
