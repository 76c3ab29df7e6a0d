/*
 * Declares two empty internal classes whose constructors only this assembly or subclasses can
 * call.
 */
namespace FendeZo
{
    internal class ClassFactoryVariable
    {
        protected internal ClassFactoryVariable() { }
    }

    internal class ClassFactorySharedMedia
    {
        protected internal ClassFactorySharedMedia() { }
    }
}
