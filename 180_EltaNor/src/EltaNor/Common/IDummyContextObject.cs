/*
 * Lets a context object's parent be set from outside.
 */
namespace EltaNor.Common
{
    public interface IDummyContextObject
    {
        void SetParent(IContextObject parent);
    }
}
