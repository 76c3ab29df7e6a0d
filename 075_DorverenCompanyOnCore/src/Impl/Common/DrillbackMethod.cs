namespace Dorveren.CompanyOn.Core.Impl.Common
{
    /// <summary>
    /// The methods for doing drillbacks.
    /// </summary>
    public enum DrillbackMethod
    {
        URLRedirect,
        JavascriptMessage,
        URLRedirect_External
    }
}
