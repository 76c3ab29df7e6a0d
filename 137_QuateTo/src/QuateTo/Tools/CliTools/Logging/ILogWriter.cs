namespace QuateTo.Tools.CliTools.Logging
{
    /// <summary>
    /// Interface for all writers used by tools utilizing <see cref="Logger"/>.
    /// </summary>
    public interface ILogWriter
    {
        /// <summary>
        /// A descriptive identifier of the writer. Can be used to identify
        /// which writer a log warning came from.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Writes the given text. Note that <paramref name="text"/> might
        /// be array if case of console color changes when writing to a
        /// console log writer.
        /// </summary>
        /// <param name="text">Text to write.</param>
        void Write(string text);
    }
}
