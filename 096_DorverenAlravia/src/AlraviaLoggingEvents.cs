/*
 * Enumerates the event identifiers that logging uses to tag feature receiver problems.
 */
namespace Dorveren.Alravia
{
    public enum AlraviaLoggingEvents
    {
        AlraviaSiteCollectionFeatureReceiverIssue = 0,
        AlraviaWebFeatureReceiverIssue = 1,
    }
}
