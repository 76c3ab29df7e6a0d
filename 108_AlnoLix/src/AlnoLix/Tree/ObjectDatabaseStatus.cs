/*
 * Lists eleven object states numbered 0 to 10, from database states through LocalNew, LocalDeleted
 * and Invalid, without GUID attributes.
 */
namespace AlnoLix.Tree
{
    public enum ObjectDatabaseStatus
    {
		DatabaseNormal = 0,
		DatabaseCheckedoutByCurrentUser = 1,
		DatabaseCheckedoutByOtherUser = 2,
		DatabaseMarkedDeletedByCurrentUser = 3,
		DatabaseMarkedDeletedByOtherUser = 4,
		DatabaseNewByCurrentUser = 5,
		DatabaseNewByOtherUser = 6,
		DatabaseUnknown = 7,
		LocalNew = 8,
		LocalDeleted = 9,
		Invalid = 10,
    }
}
