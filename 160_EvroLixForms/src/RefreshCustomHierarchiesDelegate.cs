/*
 * Declares a parameterless delegate with no result, named for refreshing custom hierarchies.
 */
namespace EvroLix.Forms
{
	public delegate void RefreshCustomHierarchiesDelegate();
}
