namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Sets the permitted type of objects that can be contained within the
	/// folder.
	/// </summary>
	public enum FolderType
	{
		/// <summary>
		/// Indicates an invalid folder type.
		/// </summary>
		Unknown,

		/// <summary>
		/// Indicates that the folder can only hold standard reports.
		/// </summary>
		Standard,

		/// <summary>
		/// Indicates that the folder can only hold style sheet objects.
		/// </summary>
		Style,

		/// <summary>
		/// Indicates that the folder can hold both standard reports and template
		/// reports.
		/// </summary>
		Template
	}
}
