/*
 * Names column positions in a member row set, with the unique name at zero.
 */
namespace EltaNor.DatabaseInterfaces.AleaNative {
    public enum MemberRowSetColumns {
        UniqueName = 0,
        Caption,
        LevelNumber,
        ParentUniqueName,
        ParentLevel,
        ChildrenCardinality
    }
}
