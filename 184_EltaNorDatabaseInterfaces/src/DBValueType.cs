/*
 * Kinds of database value, with Empty as the zero default.
 */
namespace EltaNor.DatabaseInterfaces
{
    public enum DBValueType
    {
        Empty = 0,
        Null,
        Date,
        Number,
        Boolean,
        Currency,
        String
    }
}
