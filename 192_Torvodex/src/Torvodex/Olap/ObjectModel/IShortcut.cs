/*
 * Typed value that also carries a unique name and a description.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IShortcut : ITypedValue
	{
		string UniqueName { get; }
		string Description { get; }
	}
}
