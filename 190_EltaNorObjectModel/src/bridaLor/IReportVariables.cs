using QuateTo.Tools.Xml;
using System;
using System.Collections;
using System.Collections.Generic;

using QuateTo.ObjectModel;

using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Local collection of variables provided by a report or queue.
    /// </summary>
    public interface IReportVariables : INamedRepositoryObjects<IReportVariable, ReportVariableEventArgs>, IEnumerable<IReportVariable>
    {
        #region Properties

        /// <summary>
        /// Report context that owns the variables.
        /// </summary>
        IReportContext Parent { get; }

        #endregion
        #region Methods

        /// <summary>
        /// Overloads add a user value and a persistence flag in steps.
        /// </summary>
        IReportVariable Add(string name, string defaultValue);
        IReportVariable Add(string name, string defaultValue, string userValue);
        /// <summary>
        /// The persistent flag is passed when the variable is added.
        /// </summary>
        IReportVariable Add(string name, string defaultValue, string userValue, bool persistent);

        /// <summary>Removes all variables from the report.</summary>
        void RemoveAll();

        #endregion

        #region Package import/export

        /// <summary>Imports variables from a package into the report</summary>
        /// <param name="xmlLoader">An XmlLoader that is initialized with a variable package</param>
        /// <param name="createNew">Retry: the name is uses as a new variable </param>
        /// <returns>A collection of successfully imported variables </returns>
        IList<IReportVariable> Paste(XmlLoader xmlLoader, ContextObjectIDManager coManager, bool createNew);

        /// <summary>Exports all variables into a package</summary>
        void Copy(XmlBuilder xmlBuilder);

        #endregion

        /// <summary>Whether the current report definition contains special user variable</summary>
        bool ContainsUserVariable { get; }

        // Refreshing event raised as the first refreshing EventHandler before all INamedRepositoryObjects refreshing event handlers
        event EventHandler<EventArgs> Refreshing;
    }
}
