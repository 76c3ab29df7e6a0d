/*
 * Enumerates additional list operations; None is zero, the default value.
 */
namespace QuaneRa.Executor
{
	public enum AdditionalOperation
	{
        None,
		GetAscendants,
		GetDefaultMember,
        ValidateListOfMembers,
        GetExpandAllDrillPath
	}
}
