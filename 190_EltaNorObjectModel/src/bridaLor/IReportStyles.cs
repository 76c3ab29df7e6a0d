/*
 * Collection of report styles looked up by index or unique name and removed by index, unique name
 * or instance; Add takes an existing style and returns nothing.
 */
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary> Collection of available report styles </summary>
    public interface IReportStyles : IEnumerable<IReportStyle>
    {
        int Count { get; }

        IReportStyle this[int index] { get; }
        IReportStyle this[string uniqueName] { get; }

        void Add(IReportStyle style);

        void Remove(int index);
        void Remove(string uniqueName);
        void Remove(IReportStyle style);

        void RemoveAll();
    }
}
