/*
 * Callback shapes that read an element's formula, set its caption, or set a value.
 */
namespace EltaNor.Common
{
    public delegate string GetFormula<T>(T element);
    public delegate void SetCaption<T>(T element, string caption);
    public delegate void SetValue<in T>(T value);
    public delegate bool MoveAsChildDelegate(string name);
}
