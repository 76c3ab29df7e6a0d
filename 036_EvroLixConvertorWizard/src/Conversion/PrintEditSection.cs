using System;
using System.Drawing.Printing;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using EltaNor.Forms;
using EvroLix.ObjectModel;

using EvroLix.Application;
using EvroLix.Forms;

using EvroLix.ConvertorWizard;
using EvroLix.ConvertorWizard.Conversion;

namespace EvroLix.ConvertorWizard.Conversion
{
	/// <summary>
	/// Enumeration that describes which sections should be displayed when editing print.
	/// </summary>
	[Flags]
	enum PrintEditSection : int
	{
		/// <summary>
		/// Nothing should be displayed.
		/// </summary>
		None		= 0x00,

		/// <summary>
		/// Reports can be displayed.
		/// </summary>
		Reports		= 0x01,

		/// <summary>
		/// Ranges can be displayed.
		/// </summary>
		Ranges		= 0x02,

		/// <summary>
		/// Print layout can be displayed (headers, footers and page numbering).
		/// </summary>
		PrintLayout	= 0x04,

		/// <summary>
		/// Page layout (margins, paper size and source, orientation etc.) can be displayed.
		/// </summary>
		PageLayout	= 0x10,

		/// <summary>
		/// This is not actually a section enumeration. It is used to allow edit all the available sections at once.
		/// </summary>
		All			= Reports + Ranges + PrintLayout + PageLayout
	}
}
