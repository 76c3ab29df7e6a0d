/*
 * Minimal read-only naming contract: unique name, display name and description.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface INamedObject
	{
		string UniqueName{ get; }
		string DisplayName{ get; }
		string Description{ get; }
	}
}
