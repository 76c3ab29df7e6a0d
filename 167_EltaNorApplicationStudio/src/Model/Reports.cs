using System;
using System.Collections.Generic;

namespace EltaNor.ApplicationStudio.Model
{
	using EltaNor.ObjectModel.bridaLor;
	using MTReport = EltaNor.ObjectModel.bridaLor;

	/// <summary>
	/// Reports of application studio.
	/// </summary>
	internal class Reports : IReports
	{
		#region  Private Membres
		private Folder parent;
		private MTReport.IReports mtReports;
		/// <summary>
		/// Cache of wrappers keyed by report ID. It is rebuilt on Refreshed and extended on Added,
		/// so enumeration hands out the same objects the indexers return.
		/// </summary>
		private Dictionary<Guid, Report> reports;
		#endregion

		/// <summary>
		/// Creates a new reports object.
		/// </summary>
		/// <param name="_parent">The parent folder of the reports object.</param>
		/// <param name="_reports">The reports object.</param>
		public Reports(Folder _parent, MTReport.IReports _reports)
		{
			parent = _parent;
			mtReports = _reports;

			// Because the model API should be up to date if the
			// mtReports object gets updated, we need to listen
			// to the events.
			mtReports.Refreshed += new
				EventHandler<EventArgs>(mtReports_Refreshed);
			mtReports.Added += new
				EventHandler<ReportEventArgs>(mtReports_Added);

			reports = new Dictionary<Guid, Report>();
			// Fills the cache once here. Later fills come from the Refreshed event.
			RefreshInternal();
		}

		#region  IReports 成员

		public int Count
		{
			// Read from mtReports, not from the cache, so it can differ from the number of
			// enumerated reports until the cache is rebuilt.
			get { return mtReports.Count; }
		}

		public IReport this[Guid id]
		{
			get { return Get(mtReports[id]); }
		}

		public IReport this[int index]
		{
			get { return Get(mtReports[index]); }
		}

		public IReport this[string name]
		{
			get { return Get(mtReports[name]); }
		}


		public void Refresh()
		{
			mtReports.Refresh();
		}

		#endregion

		#region  IEnumerable<IReport> 成员

		public IEnumerator<IReport> GetEnumerator()
		{
			// Dictionary order is unspecified, so this need not match the index order of
			// mtReports.
			foreach (Report report in reports.Values)
			{
				yield return report;
			}
		}

		#endregion

		#region  IEnumerable 成员

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			foreach (Report report in reports.Values)
			{
				yield return report;
			}
		}

		#endregion

		/// <summary>
		/// Refreshes the indernal cached report objects.
		/// </summary>
		public void RefreshInternal()
		{
			// Clearing first drops wrappers of reports that are gone. The Add below throws
			// ArgumentException if mtReports yields one ID twice.
			reports.Clear();

			foreach (IReportBase base_ in mtReports)
			{
				reports.Add(base_.ID, new Report(parent, base_));
			}
		}

		/// <summary>
		/// Gets a report object from cache. If it is outdated
		/// we refresh the cache.
		/// </summary>
		/// <param name="report">The corresponding MTReport object.</param>
		/// <returns>The wanted report object.</returns>
		private IReport Get(IReportBase report)
		{
			// A null from the underlying lookup passes through as null. An ID missing from the
			// cache causes a full rebuild before the lookup.
			if (report != null)
			{
				// Update cache.
				if (!reports.ContainsKey(report.ID))
					RefreshInternal();

				return reports[report.ID];
			}
			else
				return null;
		}

		/// <summary>
		/// Handles the added event raised by the MTReports object.
		/// </summary>
		private void mtReports_Added(
			object sender, ReportEventArgs e)
		{
			reports.Add(e.Object.ID, new Report(parent, e.Object));
		}


		private void mtReports_Refreshed(object sender, EventArgs e)
		{
			RefreshInternal();
		}
	}
}
