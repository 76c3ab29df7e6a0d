/*
 * Property bag call outcomes: two specific failures, a generic error, or success.
 */
namespace Dorveren.CompanyOn.Core
{
    public enum SharepointPropertyBagAPIReturnCode
    {
        InvalidSiteCollection,
        InvalidPropertyName,
        Error,
        NoError
    };
}
