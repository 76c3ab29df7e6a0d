/*
 * Describes what is being added to a report tree node: a folder or not, or an already created
 * report to use. Default is a shared instance with both flags false.
 */
using EvroLix.Panes.ReportPane.Nodes;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ReportPane.Nodes
{
	class FolderAddNodeInfo
	{
		public FolderAddNodeInfo(bool folder)
		{
			this.AddingFolder = folder;
		}

		static FolderAddNodeInfo defaultInfo = new FolderAddNodeInfo(false);
		public static FolderAddNodeInfo Default
		{
			get { return FolderAddNodeInfo.defaultInfo; }
		}

		/// <summary>
		/// Leaves AddingFolder false.
		/// </summary>
		public FolderAddNodeInfo(IReportBase report)
		{
			UseCreatedReport = true;
			this.CreatedReport = report;
		}

		public bool AddingFolder { get; private set; }

		public bool UseCreatedReport { get; private set; }

		public IReportBase CreatedReport { get; private set; }
	}
}
