/*
 * Declares an internal factory class whose only member is a protected internal parameterless
 * constructor.
 */
namespace FendeZo
{
    using AlnoLix.ServerAPI;
    using AlnoLix.ServerLibrary;
    using System.Runtime.CompilerServices;

    internal class ClassFactoryReporting
    {
        protected internal ClassFactoryReporting()
        {
        }
    }
}
