namespace Ixritra.PM.Diagnostics
{
    /// <summary>
    /// Provides an interface for formatting detailed trace output.
    /// </summary>
    public abstract class DetailedTraceFormatter
    {
        #region Public interface methods

        /// <summary>
        /// indentLevel and indentSize are passed as given; how they are used is up to each
        /// subclass.
        /// </summary>
        public abstract string CreateString(DetailedTraceData detailedTraceData, int indentLevel, int indentSize);

        public string CreateString(DetailedTraceData detailedTraceData)
        {
            // Formats with no indentation.
            return CreateString(detailedTraceData, 0, 0);
        }

        #endregion
    }
}
