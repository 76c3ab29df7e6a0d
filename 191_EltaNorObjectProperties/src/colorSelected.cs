/*
 * Declares colorSelected, a delegate type that receives a single Color argument.
 */
using System.Drawing;

namespace EltaNor.ObjectProperties
{
	public delegate void colorSelected(Color color);
}
