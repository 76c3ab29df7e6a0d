/*
 * Refreshable object carrying a unique name, a display name and a description.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapObject : IRefreshable
	{
		string UniqueName { get; }
		string DisplayName { get;  }
		string Description { get;  }
	}
}
