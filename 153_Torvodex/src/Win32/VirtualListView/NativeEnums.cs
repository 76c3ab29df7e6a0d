/*
 * Mirrors Win32 list-view constants: next-item search flags, item state bits, LVITEM mask bits,
 * LVM_ messages offset from LVM_FIRST, LVN_ notification codes counted down from -100, style bits,
 * item-count flags and window messages. The values must match the Windows headers exactly, because
 * they are passed to the native control.
 */
using System;

namespace Torvodex.Win32.VirtualListView
{
	internal enum LVNI
	{
		ALL = 0,
		FOCUSED = 1,
		SELECTED = 2,
		CUT = 4,
		DROPHILITED = 8,
		ABOVE = 256,
		BELOW = 512,
		TOLEFT = 1024,
		TORIGHT = 2048,
	}

	[Flags]
	internal enum ListViewCallBackMask : uint
	{
		LVIS_FOCUSED = 1u,
		LVIS_SELECTED = 2u,
		LVIS_CUT = 4u,
		LVIS_DROPHILITED = 8u,
		LVIS_GLOW = 16u,
		LVIS_ACTIVATING = 32u,
		/// <summary>
		/// The overlay index takes bits 8 to 11 (0x0F00 = 3840) and the state image takes bits 12
		/// to 15 (0xF000 = 61440).
		/// </summary>
		LVIS_OVERLAYMASK = 3840u,
		LVIS_STATEIMAGEMASK = 61440u,
	}

	internal enum ListViewItemMask : short
	{
		LVIF_TEXT = 1,
		LVIF_IMAGE = 2,
		LVIF_PARAM = 4,
		LVIF_STATE = 8,
		LVIF_INDENT = 16,
		LVIF_NORECOMPUTE = 2048,
		LVIF_GROUPID = 256,
		LVIF_COLUMNS = 512,
	}

	internal enum ListViewMessages
	{
		LVM_FIRST = 4096,
		/// <summary>
		/// Each message is LVM_FIRST plus an offset; for example, 4100 = 4096 + 4.
		/// </summary>
		LVM_GETITEMCOUNT = 4100,
		LVM_SETCALLBACKMASK = 4107,
		LVM_GETNEXTITEM = 4108,
		LVM_SETITEMSTATE = 4139,
		LVM_GETITEMSTATE = 4140,
		LVM_SETITEMCOUNT = 4143,
		LVM_GETSUBITEMRECT = 4152,
	}

	internal enum ListViewNotices
	{
		LVN_FIRST = -100,
		LVN_LAST = -199,
		LVN_BEGINDRAG = -109,
		LVN_BEGINRDRAG = -111,
		LVN_GETDISPINFOA = -150,
		LVN_GETDISPINFOW = -177,
		LVN_SETDISPINFOA = -151,
		LVN_SETDISPINFOW = -178,
		LVN_ODCACHEHINT = -113,
		LVN_ODFINDITEMW = -179,
	}

	internal enum ListViewStyles : short
	{
		LVS_OWNERDATA = 4096,
		LVS_SORTASCENDING = 16,
		LVS_SORTDESCENDING = 32,
		LVS_SHAREIMAGELISTS = 64,
		LVS_NOLABELWRAP = 128,
		LVS_AUTOARRANGE = 256,
	}

	internal enum ListViewStylesICF : uint
	{
		LVSICF_NOINVALIDATEALL = 1u,
		LVSICF_NOSCROLL = 2u,
	}

	internal enum WindowsMessage : uint
	{
		WM_SETFOCUS = 7u,
		WM_NOTIFY = 78u,
		WM_USER = 1024u,
		WM_REFLECT = 8192u,
	}
}
