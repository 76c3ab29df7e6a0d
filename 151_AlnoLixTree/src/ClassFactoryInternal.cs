/*
 * Has no state or members, and only same-assembly or derived code can construct it.
 */
using System.Data.SqlTypes;

using AlnoLix.Resource;

namespace AlnoLix.Tree
{
	public class ClassFactoryInternal
	{
		protected internal ClassFactoryInternal()
		{
		}
	}
}
