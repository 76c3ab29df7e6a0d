/*
 * Checkedout equals Inserted, Updated and Deleted combined: 1 | 2 | 4 = 7.
 */
namespace AlnoLix.ServerAPI.Database {

    public enum ECheckoutType {
        None = 0,
        Inserted = 1,
        Updated = 2,
        Deleted = 4,
        Checkedout = 7
    }
}
