/*
 * Four cache scopes; their implicit values run from 0 for None to 3 for All.
 */
namespace EltaNor.OlapObjectModel
{
	public enum CacheMode
	{
		None,
		User,
		Group,
		All
	}
}
