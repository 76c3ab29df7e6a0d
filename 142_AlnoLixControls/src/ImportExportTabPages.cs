using System.Windows.Forms;

using AlnoLix.Resource;
using AlnoLix.Tree;
using AlnoLix.Tools;
using QuateTo.Resources;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Definition of the different tab pages in Import/Export Dialog.
	/// </summary>
	public enum ImportExportTabPages
	{
		/// <summary>
		/// index for Import tab page.
		/// </summary>
		Import = 0,
		/// <summary>
		/// index for Export tab page.
		/// </summary>
		Export = 1,
	}
}
