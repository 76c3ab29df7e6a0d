/*
 * Numbers twelve values, from 0 (ltNone) through 11 (ltSolid300), in declaration order.
 */
namespace EvroLix.InteropSpreadsheet
{
	public enum LineType
	{
		ltNone,
		ltDashed,
		ltDashedLong,
		ltBroken,
		ltBrokenDouble,
		ltSolid,
		ltSolid25,
		ltSolid50,
		ltSolid75,
		ltSolid100,
		ltSolid200,
		ltSolid300
	}
}
