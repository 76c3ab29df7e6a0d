/*
 * Declares an internal factory with no creation methods, only a protected internal parameterless
 * constructor.
 */
namespace FendeZo
{
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerLibrary;
    using System.Runtime.CompilerServices;

    internal class ClassFactoryStringHierarchy
    {
        protected internal ClassFactoryStringHierarchy()
        {
        }
    }
}
