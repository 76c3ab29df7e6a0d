/*
 * Extends IObjectProperties with a single read-only IsServerList flag.
 */
using QuaneRaControls;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	public interface IListProperties : IObjectProperties
	{
		bool IsServerList{ get; }		
	}
}
