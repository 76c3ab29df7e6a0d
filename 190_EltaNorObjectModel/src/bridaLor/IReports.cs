using System.Collections.Generic;
using System.Linq;
using System.Collections;

using QuateTo.ObjectModel;

using AlnoLix.Tree;
using AlnoLix.ObjectModel;

using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor.Engine;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Read-only access to a collection of solutions and reports for operative usage</summary>
    public interface IReports : INamedRepositoryObjects<IReportBase, ReportEventArgs>, IEnumerable<IReportBase>
    {
        /// <summary>Sorts the reports ascending by position</summary>
        IEnumerable<IReportBase> SortedByPosition { get; }

        #region Read-only from IReports
        /// <summary>
        /// Creates a link to an existing report under the given name.
        /// </summary>
        IReportLink Add(string name, IReport link);
        #endregion
        /// <summary>
        /// Creates a report from a template.
        /// </summary>
        IReport Add(string name, IReportTemplate template);

        /// <summary>
        /// A snapshot is created from a report or a link, for the given engine context.
        /// </summary>
        IReportSnapshot AddSnapshot(string name, IReport link, EngineContextID engineID);
        /// <summary>
        /// Same as the overload above, starting from a link.
        /// </summary>
        IReportSnapshot AddSnapshot(string name, IReportLink link, EngineContextID engineID);
    }
}
