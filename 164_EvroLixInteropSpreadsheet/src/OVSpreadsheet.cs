/*
 * Declares numbered kinds of worksheet drawing objects and a COM-imported class whose methods have
 * no managed bodies. The runtime forwards each call to the COM object with the given Guid,
 * addressed by its DispId.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{

	/// <summary>
	/// Values are explicit and have gaps (no 9, 17–19, 21, 23, 24, 26, 27), so existing numbers
	/// must stay fixed.
	/// </summary>
	public enum WorksheetObject
	{
		woNone               = 0,
		woRectangle          = 1,
		woEllipse            = 2,
		woLine               = 3,
		woGroupObject        = 4,
		woSelection          = 5,
		woPolygon            = 6,
		woText               = 7,
		woOLEObject          = 8,
		woEmptyRectangle     = 10,
		woEmptyEllipse       = 11,
		woEmptyPolygon       = 12,
		woArrow              = 13,
		woArc                = 14,
		woEmptyArc           = 15,
		woPicture            = 16,
		woChartContainer     = 20,
		woActiveXObject      = 22,
		woHyperBlock         = 25,
		woActiveXChart       = 28,
		woActiveXListView    = 29,
		woActiveXButton      = 30
	}

	/// <summary>
	/// ClassInterfaceType.None generates no class interface, so callers reach these members through
	/// the implemented interfaces.
	/// </summary>
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)] 
	[TypeLibType(TypeLibTypeFlags.FCanCreate|	TypeLibTypeFlags.FHidden)]
	[Guid("F5C5B87F-A2B6-4547-BB26-5877E1840D05")] 
	public class WorksheetsClass : IWorksheets, Worksheets
	{
		/// <summary>
		/// The argument is marshalled as a VARIANT and may be omitted; the result comes back as an
		/// IDispatch object.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		public virtual extern Object Item([Optional, MarshalAs(UnmanagedType.Struct)] Object Item);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(6)]
		public virtual extern void PrintPreview();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		public virtual extern void Select();
		/// <summary>
		/// All three arguments are optional VARIANTs.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		public virtual extern bool Add([Optional, MarshalAs(UnmanagedType.Struct)] object Before, [Optional, MarshalAs(UnmanagedType.Struct)] object Count, [Optional, MarshalAs(UnmanagedType.Struct)] object Type);
	}

}
