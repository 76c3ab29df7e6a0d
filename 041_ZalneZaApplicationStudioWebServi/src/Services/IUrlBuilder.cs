namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Services
{
    /// <summary>
    /// Provides a set of methods to build and properly escape configurable URLs
    /// </summary>
    public interface IUrlBuilder
    {
        /// <summary>
        /// Builds a configurable, fully escaped URL to ISS.
        /// </summary>
        /// <param name="parameters">
        /// The parameters by which the URL will be constructed
        /// </param>
        /// <returns>A configurable fully escaped URL to ISS</returns>
        string GetUrl(UrlParameters parameters);
        
        /// <summary>
        /// Builds a configurable, fully escaped URL to ISS without instance ID
        /// </summary>
        /// <param name="parameters">
        /// The parameters by which the URL will be constructed
        /// </param>
        /// <returns>A configurable fully escaped URL to ISS without instance ID</returns>
        string GetUrlWithOutInstanceId(UrlParameters parameters);
    }
}
