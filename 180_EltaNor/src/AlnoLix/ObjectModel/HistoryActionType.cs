/*
 * Names the kind of change that one history entry records.
 */
namespace AlnoLix.ObjectModel
{
    public enum HistoryActionType
    {
        Create,
        CheckIn,
        Normal,
        Delete
    }
}
