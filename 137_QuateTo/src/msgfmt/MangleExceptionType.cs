namespace msgfmt
{
	/// <summary>
	/// Why <see cref="mangleids.GetMangledId(System.Collections.Hashtable, string)"/> refused an id.
	/// </summary>
	public enum MangleExceptionType
	{
		/// <summary>The id is already among the entries.</summary>
		DuplicateId,
		/// <summary>The id, cut to its first 100 characters, equals one already among the entries.</summary>
		DuplicateMangledId
	}
}
