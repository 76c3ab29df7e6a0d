/*
 * Declares ExceptionSelecting, a delegate type that takes no arguments and returns nothing.
 */
namespace EltaNor.ObjectProperties
{
	public delegate void ExceptionSelecting();
}
