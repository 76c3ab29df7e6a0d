namespace QuateTo.ObjectModel {
	/// <summary>
	/// The content object states.
	/// </summary>
	public enum ContentObjectState {
		/// <summary>
		/// Unknown has value 0, so an unset ContentObjectState reads as Unknown.
		/// </summary>
		Unknown,
		Valid,
		Modified,
		Invalid
	}
	/// <summary>
	/// The content update types.
	/// </summary>
	public enum ContentUpdate {
		/// <summary>
		/// Unknown is -1, so default(ContentUpdate) is Initial (0), not Unknown.
		/// </summary>
		Unknown																													= -1,
		/// <summary>
		/// A content package defines an initial version. Typically called when creating a new content package.
		/// </summary>
		Initial																													= 0x0000,
		/// <summary>
		/// A content package update is a patch of an initial package.
		/// </summary>
		Patch																														= 0x0001,
		/// <summary>
		/// A content package update is a new initial package but renamed.
		/// </summary>
		Full																														= 0x0002
	}
  }
