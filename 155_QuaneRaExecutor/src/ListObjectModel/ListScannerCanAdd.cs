

/*
 * Callback judging a typed value together with its ListPropertyValueType.
 */
namespace QuaneRa.Executor.ListObjectModel
{
    public delegate bool ListScannerCanAdd(ListPropertyValueType valueType, TypedBase typedValue);
}
