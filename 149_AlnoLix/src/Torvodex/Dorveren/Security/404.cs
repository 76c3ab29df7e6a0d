/*
 * Declares a delegate type that takes a name string and returns a bool.
 */
namespace Torvodex.Dorveren.Security
{
    public delegate bool MoveAsChildDelegate(string name);
}
