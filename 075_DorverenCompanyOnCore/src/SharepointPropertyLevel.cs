namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Scope of a property bag, listed from farm down to site collection.
    /// </summary>
    public enum SharepointPropertyLevel
    {
        SPFarm,
        SPWebApplication,
        SPSite,
        // The same levels under the names the feature receivers use.
        wssAdmin = SPFarm,
        Farm = SPFarm,
        webApplication = SPWebApplication,
        webApp = SPWebApplication,
        webLevel = SPSite,
        Site = SPSite,
        SiteCollection = SPSite
    };
}
