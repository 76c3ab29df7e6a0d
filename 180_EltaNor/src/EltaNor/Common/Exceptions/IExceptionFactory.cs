namespace EltaNor.Common.Exceptions
{
    /// <summary>
    /// Builds a ReportingException from a description and the owning root.
    /// </summary>
    public interface IExceptionFactory
    {
        /// Creates a new ReportingException instance with specified
        /// arguments
        ReportingException CreateException(
            string description, IObjectModelRoot root);
    }
}
