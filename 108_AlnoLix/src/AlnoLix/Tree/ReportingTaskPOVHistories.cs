/*
 * Collects the history entries recorded for ReportingTaskPOVHistory objects; it builds each new
 * entry through the root object's factory instead of constructing it directly.
 */
using System.Xml.Serialization;
using System.Web.Services;
using ZalneZa.Common.Application;
using AlnoLix.Tools;
using AlnoLix.Tools.DWConverters.Json;
using AlnoLix.TreeDb;
using AlnoLix.TreeDb.Logging;

namespace AlnoLix.Tree {
	/// <summary>
	/// A list of objects of type "ReportingTaskPOVHistory".
	/// </summary>
	public class ReportingTaskPOVHistories : HistoryCollectionBase<ReportingTaskPOVHistory> {

		/// <summary>
		/// Each new entry receives this collection's own Root and Parent.
		/// </summary>
		protected override ReportingTaskPOVHistory CreateHistory() {
			return Root.Factory.CreateReportingTaskPOVHistory(Root, Parent);
		}
	}
}
