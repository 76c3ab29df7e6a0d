namespace EvroLix.ScriptingEditor
{
	/// <summary>
	/// The script engine's and the editor's settings that the settings dialog edits; the host reads them on
	/// Commands.UpdateSettings.
	/// </summary>
	public class ScriptEditorSettings
	{
		public bool AutorunAppScript { get; set; }

		public bool AutorunReportScript { get; set; }

		public bool AutoSave { get; set; }

		public bool ScriptDebugging { get; set; }

		/// <summary>Syntax highlighting from the definition file SyntaxFile.</summary>
		public bool HighlightingInDlg { get; set; }

		public string SyntaxFile { get; set; } = "";
	}
}
