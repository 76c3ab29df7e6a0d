using System;

namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Defines the means and methods of a report catalog object.
	/// </summary>
	public interface IReport
	{
		Guid ID { get; }

		/// <summary>
		/// In the catalog model, setting a name or the description needs a successful check-out,
		/// and Update checks the report back in.
		/// </summary>
		string UniqueName { get; set; }

		string LocalizedName { get; set; }

		string Description { get; set; }

		ReportType Type { get; }

		float Position { get; }

		ObjectPermissionAccess Permission { get; }

		IFolder Parent { get; }

		bool Update();

		bool Refresh();
	}
}
