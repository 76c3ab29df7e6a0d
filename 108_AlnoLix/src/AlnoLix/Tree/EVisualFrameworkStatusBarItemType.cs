/*
 * Lists status bar item kinds Date, Time, Text and Progress, numbered 1 to 4, with Unknown at 0
 * and a GUID attribute on each.
 */
using System;

namespace AlnoLix.Tree
{
    public enum EVisualFrameworkStatusBarItemType
	{
		[EnumMetaIdentification("5F7DB564-7228-439A-A5AC-EB2D25AE16C1")]
		Unknown = 0,

		[EnumMetaIdentification("69E4E0CC-36D3-44FD-9A62-8B22C66FCE7C")]
		Date = 1,

		[EnumMetaIdentification("72182965-0209-47A0-83A3-2478D7B3AF65")]
		Time = 2,

		[EnumMetaIdentification("A588FCC0-0A9A-47D6-A65F-3A5B2C2EB49A")]
		Text = 3,

		[EnumMetaIdentification("A15B7E8E-1AA5-4AAC-85B6-102DAFD5F109")]
		Progress = 4,
    }
}
