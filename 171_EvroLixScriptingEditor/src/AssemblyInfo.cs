using System.Runtime.CompilerServices;

// The tests drive the editor's internal find/replace control and settings dialog.
[assembly: InternalsVisibleTo("EvroLix.ScriptingEditor.Tests")]
