/*
 * A report link with its own parameter values, which SaveSnapshot saves from a given report
 * context.
 */
using QuateTo.ObjectModel;
using AlnoLix.Tree;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportSnapshot : IReportLink
    {
        IReportSnapshotParameters Parameters { get; }

        void SaveSnapshot(IReportContext context);
    }
}
