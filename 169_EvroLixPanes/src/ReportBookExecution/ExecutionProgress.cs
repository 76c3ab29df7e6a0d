/*
 * Estimates how many steps a report book run will take and counts the steps already done. Add
 * registers a value for each context object of a report, Update and Changed adjust those values,
 * and Estimate multiplies each report's nonzero values, sums the products over all reports and
 * adds the steps already finished. The last context object added for a report is handled
 * differently from the others. Updating it adds its old value to the finished count, while the
 * other objects are stored one higher and later decremented by Changed. Estimate also counts its
 * own calls, which Index exposes.
 */
using System;
using System.Collections.Generic;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;

namespace EvroLix.Panes.ReportBookExecution
{
	class ExecutionProgress
	{
		/// <summary>
		/// Holds, for each report, the value of each context object. Add must run for a report
		/// before UpdateParameter or Changed, because their indexers throw otherwise.
		/// </summary>
		private Dictionary<IReportBase, Dictionary<ContextObjectID, int>> reports;
		/// <summary>
		/// Holds the last context object registered for each report. Clear leaves this dictionary
		/// as it is.
		/// </summary>
		private Dictionary<IReportBase, ContextObjectID> lastObjectsIDs;

		private long count;
		/// <summary>
		/// Counts the calls to Estimate and is returned by Index.
		/// </summary>
		private long estimated;

		public ExecutionProgress()
		{
			this.reports = new Dictionary<IReportBase, Dictionary<ContextObjectID, int>>();
			this.lastObjectsIDs = new Dictionary<IReportBase, ContextObjectID>();
		}

		public void Clear()
		{
			this.reports.Clear();
			this.count = 0;
			this.estimated = 0;
		}

		public void Add(IReportBase report, IBookReportParameter parameter, int value)
		{
			if (!this.reports.ContainsKey(report))
			{
				Dictionary<ContextObjectID, int> objDict = new Dictionary<ContextObjectID, int>();
				this.reports.Add(report, objDict);
			}
			this.AddParameter(report, parameter, value);
		}

		private void AddParameter(IReportBase report, IBookReportParameter parameter, int value)
		{
			Dictionary<ContextObjectID, int> objDict;
			objDict = this.reports[report];
			// A repeated context object keeps its first value and does not move the last-object
			// marker.
			if (!objDict.ContainsKey(parameter.ContextID))
			{
				objDict.Add(parameter.ContextID, value);

				if (!this.lastObjectsIDs.ContainsKey(report))
				{
					this.lastObjectsIDs.Add(report, parameter.ContextID);
				}
				else
				{
					this.lastObjectsIDs[report] = parameter.ContextID;
				}
			}
		}

		public void Update(IReportBase report, IBookReportParameter parameter, int value)
		{
			if (this.reports.ContainsKey(report))
			{
				this.UpdateParameter(report, parameter, value);
			}
		}

		public void UpdateParameter(IReportBase report, IBookReportParameter parameter, int value)
		{
			Dictionary<ContextObjectID, int> objDict;
			objDict = this.reports[report];
			if (objDict.ContainsKey(parameter.ContextID))
			{
				// Example: if the last object holds 4 and is updated to 5, count grows by 4 and
				// the entry becomes 5.
				if (parameter.ContextID == this.lastObjectsIDs[report])
				{
					this.count += objDict[parameter.ContextID];
					objDict[parameter.ContextID] = value;
				}
				else
				{
					objDict[parameter.ContextID] = value + 1;
				}
			}
		}

		public void Changed(IReportBase report, IBookReportParameter parameter)
		{
			Dictionary<ContextObjectID, int> objDict;
			objDict = this.reports[report];
			if (objDict.ContainsKey(parameter.ContextID))
			{
				if (parameter.ContextID != this.lastObjectsIDs[report])
				{
					objDict[parameter.ContextID]--;
				}
			}
		}

		public long Estimate()
		{
			long count = 0;
			foreach (Dictionary<ContextObjectID, int> objDict in this.reports.Values)
			{
				// Starts at 1, so a report with no values or only zeros adds 1. For example,
				// values 3, 0 and 2 give 6.
				long subCount = 1;
				foreach (KeyValuePair<ContextObjectID, int> kvp in objDict)
				{
					if (kvp.Value != 0)
					{
						subCount = subCount * kvp.Value;
					}
				}
				count += subCount;
			}
			estimated++;
			return count + this.count;
		}

		public long Index
		{
			get { return estimated; }
		}
	}
}
