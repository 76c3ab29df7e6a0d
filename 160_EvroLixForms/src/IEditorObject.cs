/*
 * Declares a named object with a validity flag and a typed Value.
 */
namespace EvroLix.Forms
{
    public interface IEditorObject
    {
        string Name { get; }
        bool IsValid { get; }
        T Value<T>() where T: class;
    }
}
