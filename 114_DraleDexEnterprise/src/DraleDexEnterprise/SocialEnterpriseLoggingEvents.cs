/*
 * Names two logging events: one for site-collection feature receiver issues, one for web feature
 * receiver issues.
 */
namespace DraleDexEnterprise
{
    public enum SocialEnterpriseLoggingEvents
    {
        SocialEnterpriseSiteCollectionFeatureReceiverIssue,        
        SocialEnterpriseWebFeatureReceiverIssue
    }
}
