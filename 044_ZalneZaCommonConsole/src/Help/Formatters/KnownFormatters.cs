namespace ZalneZa.Common.Console.Help.Formatters
{
	/// <summary> Provides easy access to predefined console formatter instances. </summary>
	public static class KnownFormatters
	{
		/// <summary> Creates plain-text to console formatter. </summary>
		/// <returns>New instance of <see cref="IFormatter"/> formatter.</returns>
		public static IFormatter CreateConsoleFormatter()
		{
			// Each call returns a new instance; formatters are not shared between callers.
			return new PlainTextFormatter();
		}

		/// <summary> Creates html formatter. </summary>
		/// <param name="writeInnerHtmlOnly"> Only write inner Html. Do not write out the surfounding &lt;html&gt; tags. Defaults to false </param>
		/// <param name="initialIndent"> An integer representing the number of tabs to be used for initial indention. Defaults to zero </param>
		/// <returns>New instance of <see cref="IFormatter"/> formatter.</returns>
		public static IFormatter CreateHtmlFormatter(bool writeInnerHtmlOnly = false, int initialIndent = 0)
		{
			// When writeInnerHtmlOnly is true, the surrounding html tags are left out so the
			// output can be embedded in a page.
			return new HtmlFormatter(writeInnerHtmlOnly, initialIndent);
		}

		/// <summary> Creates inforwiki formatter. </summary>
		/// <param name="writeInnerHtmlOnly"> Only write inner Html. Do not write out the surfounding &lt;html&gt; tags. Defaults to false </param>
		/// <param name="initialIndent"> An integer representing the number of tabs to be used for initial indention. Defaults to zero </param>
		/// <returns>New instance of <see cref="IFormatter"/> formatter.</returns>
		public static IFormatter CreateDorverenWikiFormatter(bool writeInnerHtmlOnly = false, int initialIndent = 0)
		{
			// Takes the same options as the HTML formatter, so callers can switch format without
			// changing their arguments.
			return new DorverenWikiFormatter(writeInnerHtmlOnly, initialIndent);
		}
	}
}
