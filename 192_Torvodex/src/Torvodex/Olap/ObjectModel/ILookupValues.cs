/*
 * A typed value collection tagged with the kind of source, numbered 0 to 2, and that source's
 * name.
 */
namespace Torvodex.Olap.ObjectModel
{
	public enum LookupValueSource
	{
		Unknown = 0,
		ExportService = 1,
		ShortcutResolver = 2, 
	}

	public interface ILookupValues
		:
		ITypedValues
	{
		LookupValueSource SourceType { get; }
		string SourceName { get; }
	}
}
