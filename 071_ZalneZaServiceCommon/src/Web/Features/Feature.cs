using System.Diagnostics;

namespace ZalneZa.Service.Common.Web.Features
{
	/// <summary>
	/// Base feature implementation detecting whether the feature is installed.
	/// </summary>
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public abstract class Feature : IFeature
	{
		#region Private Properties

		private string DebuggerDisplay
		{
			// This calls Status, which reads the registry or runs a tool each time the debugger
			// shows the object.
			get { return string.Format("'{0}'/'{1}': {2}", Group.Name, DisplayName, Status.Type); }
		}

		#endregion

		#region IFeature Members

		/// <summary>
		/// Gets the diplay name (for the UI) of the feature.
		/// </summary>
		public abstract string DisplayName { get; }

		/// <summary>
		/// Gets the current feature availability status.
		/// </summary>
		public abstract FeatureStatus Status { get; }

		/// <summary>
		/// Gets the feature group.
		/// </summary>
		public abstract FeatureGroup Group { get; }

		#endregion
	}
}
