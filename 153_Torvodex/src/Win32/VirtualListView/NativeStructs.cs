/*
 * Declares interop layouts for list-view notifications and item data, plus a SendMessage import.
 * The field order mirrors the Win32 structures so that notification pointers can be marshaled into
 * them.
 */
using System;
using System.Runtime.InteropServices;

namespace Torvodex.Win32.VirtualListView
{
	internal struct NMHDR
	{
		public IntPtr hwndFrom;
		public IntPtr idFrom;
		public int code;
	}

	internal struct POINT
	{
		private long x;
		private long y;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct LVITEM
	{
		public uint mask;
		public int iItem;
		public int iSubItem;
		public uint state;
		public uint stateMask;
		public IntPtr pszText;
		public int cchTextMax;
		public int iImage;
		public IntPtr lParam;
		public int iIndent;
		public int iGroupId;
		public uint cColumns;
		public IntPtr puColumns;
	}

	internal struct LVDISPINFO
	{
		/// <summary>
		/// The header comes first, so a WM_NOTIFY lParam can be read as NMHDR to check code before
		/// the full structure is read.
		/// </summary>
		public NMHDR hdr;
		public LVITEM item;
	}

	internal struct NMLISTVIEW
	{
		public NMHDR hdr;
		public int iItem;
		public int iSubItem;
		public uint uNewState;
		public uint uOldState;
		public uint uChanged;
		public POINT ptAction;
		public IntPtr lParam;
	}

	internal struct WindowsFunction
	{
		[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
		public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
	}
}
