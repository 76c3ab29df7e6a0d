/*
 * Declares an empty internal class whose only constructor is protected internal.
 */
namespace FendeZo
{
    class ClassFactoryPlanning
    {
        protected internal ClassFactoryPlanning()
        {
        }
    }
}
