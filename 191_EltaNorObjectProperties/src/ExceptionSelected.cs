/*
 * Declares a delegate type that receives an ExceptionSelectedEventArgs with a selected row and a
 * row count.
 */
namespace EltaNor.ObjectProperties
{
	public delegate void ExceptionSelected(ExceptionSelectedEventArgs args);
}
