/*
 * Object states numbered 0 to 3 in sequence, not as bit values like ECheckoutType.
 */
namespace AlnoLix.ServerAPI.Database {

    public enum EObjectStatus {
        Normal = 0,
        Deleted = 1,
        Checkedout = 2,
        Inserted = 3
    }
}
