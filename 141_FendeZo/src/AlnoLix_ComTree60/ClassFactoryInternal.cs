/*
 * Declares an internal factory class that has only an empty constructor.
 */
namespace AlnoLix_ComTree60
{
	internal class ClassFactoryInternal
	{
		protected internal ClassFactoryInternal()
		{
		}
	}
}
