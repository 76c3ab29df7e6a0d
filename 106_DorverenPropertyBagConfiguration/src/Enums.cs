/*
 * Enumerations choosing which property bag a Utilities call targets and reporting its outcome.
 */
namespace Dorveren.PropertyBagConfiguration.Tool
{
    public enum SharepointPropertyLevel
    {
        SPFarm,
        SPWebApplication,
        SPSite
    }

    public enum SharepointPropertyBagAPIReturnCode
    {
        InvalidSiteCollection, InvalidPropertyName, Error, NoError
    }
}
