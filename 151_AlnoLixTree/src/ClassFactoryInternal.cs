using System.Data.SqlTypes;

using AlnoLix.Log;
using AlnoLix.Resource;
using AlnoLix.Data;

namespace AlnoLix.Tree
{
	public class ClassFactoryInternal
	{
		/// <summary>
		/// Only code in this assembly or derived classes can create it.
		/// </summary>
		protected internal ClassFactoryInternal()
		{
		}
	}
}
