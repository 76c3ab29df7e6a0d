/*
 * Declares an internal class whose only member is a parameterless constructor.
 */
namespace AlnoLix_ComTree60 {
	internal class ClassFactory {

		protected internal ClassFactory() {}
	}
}
