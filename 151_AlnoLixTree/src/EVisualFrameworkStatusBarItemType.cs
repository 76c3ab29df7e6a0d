/*
 * Names the kinds of item a VisualFramework status bar can show, Date, Time, Text or Progress,
 * after Unknown at 0, each with a GUID.
 */
using System;
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different VisualFramework statusbar item types
	/// </summary>	
	public enum EVisualFrameworkStatusBarItemType
	{
		[EnumMetaIdentification("5F7DB564-7228-439A-A5AC-EB2D25AE16C1")]
		Unknown,
		[EnumMetaIdentification("69E4E0CC-36D3-44FD-9A62-8B22C66FCE7C")]
		Date,
		[EnumMetaIdentification("72182965-0209-47A0-83A3-2478D7B3AF65")]
		Time,
		[EnumMetaIdentification("A588FCC0-0A9A-47D6-A65F-3A5B2C2EB49A")]
		Text,
		/// <summary>
		/// Progress is 4, the last value.
		/// </summary>
		[EnumMetaIdentification("A15B7E8E-1AA5-4AAC-85B6-102DAFD5F109")]
		Progress,
	}
}
