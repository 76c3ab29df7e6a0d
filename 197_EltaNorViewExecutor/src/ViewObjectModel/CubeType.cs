/*
 * Tells a hyper cube apart from a virtual cube.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum CubeType
	{
		HyperCube,
		VirtualCube,
	}
}
