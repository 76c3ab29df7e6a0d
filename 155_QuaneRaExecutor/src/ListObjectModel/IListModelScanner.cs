/*
 * Declares the scanner contract for typed list-model values, plus the delegates that decide which
 * values are collected and which runtime types are walked.
 */
using System;
using System.Collections.Generic;

namespace QuaneRa.Executor.ListObjectModel
{
    internal delegate bool ListScannerCanAdd(ListPropertyValueType type, TypedBase value);
    internal delegate bool ListScannerCanScan(Type type);

    internal interface IListModelScanner
    {
        List<ITypedProperty> Properties { get; }

        IEnumerable<TypedBase> Formulas { get; }

        IEnumerable<TypedString> Members { get; }

        IEnumerable<TypedString> Levels { get; }

        IEnumerable<TypedString> MemberProperties { get; }
    }
}
