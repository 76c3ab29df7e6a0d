/*
 * Declares a parameterless delegate type that returns an array of Color values.
 */
using System.Drawing;

namespace EltaNor.ObjectProperties
{
	public delegate Color[] GetExcelColorsDelegate();
}
