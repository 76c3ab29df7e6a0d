/*
 * Names four record states, Normal at 0 being the default, without GUID attributes.
 */
namespace AlnoLix.Tree
{
    public enum EReasonType
	{
		Normal = 0,
		Deleted = 1,
		Checkedout = 2,
		Inserted = 3,
	}
}
