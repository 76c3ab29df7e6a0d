/*
 * Pairs a typed value with the ListPropertyValueType describing its role.
 */
using System;


namespace QuaneRa.Executor.ListObjectModel
{
    public interface ITypedProperty
    {
        TypedBase Property { get; }
        ListPropertyValueType Type { get; }
    }
}
