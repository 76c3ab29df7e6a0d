namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Scope of a property bag, listed from farm down to site collection.
    /// </summary>
    public enum SharepointPropertyLevel
    {
        SPFarm,
        SPWebApplication,
        SPSite
    };
}
