/*
 * Wraps a report-service report as an IReport inside its parent Folder: reads are forwarded to the
 * wrapped object, while name and description changes first need a successful check-out and are
 * written back by Update, which saves and then checks the report in.
 */
using System;

namespace EltaNor.ApplicationStudio.Model
{
	using EltaNor.ObjectModel.bridaLor;

	/// <summary>
	/// Report of an application studio report catalog.
	/// </summary>
	internal class Report : IReport
	{
		#region  Private Members
		private Folder parent;
		private IReportBase report;
		#endregion

		/// <summary>
		/// Creates a new report object.
		/// </summary>
		/// <param name="_parent">The parent folder of the report</param>
		/// <param name="_report">The wrapped report object</param>
		public Report(Folder _parent, IReportBase _report)
		{
			parent = _parent;
			report = _report;
		}

		#region  IReport 成员

		public Guid ID
		{
			get { return report.ID; }
		}

		public string UniqueName
		{
			get
			{
				return report.UniqueName;
			}
			set
			{
				// If check-out fails the new value is dropped without notice.
				if (report.CheckOut())
					report.UniqueName = value;
			}
		}

		public string LocalizedName
		{
			get
			{
				return report.LocalizedName;
			}
			set
			{
				if (report.CheckOut())
					report.LocalizedName = value;
			}
		}

		public string Description
		{
			get
			{
				return report.Description;
			}
			set
			{
				if (report.CheckOut())
					report.Description = value;
			}
		}

		public ReportType Type
		{
			// Numeric cast, so the underlying values must line up with ReportType's order.
			get { return (ReportType)report.Type; }
		}

		public float Position
		{
			get
			{
				return report.Position;
			}
		}

		public ObjectPermissionAccess Permission
		{
			get { return (ObjectPermissionAccess)report.Permission; }
		}

		public IFolder Parent
		{
			get { return parent; }
		}


		public bool Update()
		{
			// Saves first, so edits made under the setters' check-out are stored before check-in.
			report.Update();
			report.CheckIn();
			return true;
		}

		public bool Refresh()
		{
			return report.Refresh();
		}

		#endregion
	}
}
