/*
 * Lists the ways items can appear, with Unknown set to -1.
 */
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;
using System.Windows.Forms;
using Agora.Gateway;
using Agora.CommonUI;
namespace EltaNor.Forms
{
	public enum AppearanceType
	{
		Unknown = -1,

		SmallIcons = 0,

		LargeIcons = 1,

		Tree = 2
	}
}
