/*
 * Exposes a wrapped collection as an untyped object, together with its Count.
 */
namespace EltaNor.ObjectProperties
{
	public interface IObjectFolder
	{
        object InnerCollection { get; }

		int Count{ get; }
	}
}
