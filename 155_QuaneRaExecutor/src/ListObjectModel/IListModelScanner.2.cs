/*
 * Exposes what a scan of a list model collects: typed properties, formulas, and member, level and
 * member-property names as typed strings.
 */
using System.Collections.Generic;


namespace QuaneRa.Executor.ListObjectModel
{
    /// <summary>
    /// This interface serves for visitor-pattern setting
    /// </summary>
    public interface IListModelScanner
    {
        List<ITypedProperty> Properties { get; }

        IEnumerable<TypedBase> Formulas { get; }

        IEnumerable<TypedString> Members { get; }

        IEnumerable<TypedString> Levels { get; }

        IEnumerable<TypedString> MemberProperties { get; }
    }
}
