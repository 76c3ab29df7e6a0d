/*
 * Extends IObjectProperties with a read-only ObjectValue returned as a plain object.
 */
namespace EltaNor.ObjectProperties
{
	public interface IExtendedObjectProperties : IObjectProperties
	{		
		object ObjectValue{ get; }
	}
}
