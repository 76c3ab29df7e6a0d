/*
 * Exposes a creatable COM class for a collection of chart objects to managed code. Constructing it
 * makes the runtime create the COM object from the class Guid. Every member is an extern stub
 * whose body the runtime supplies by forwarding the call to the COM object under its dispatch ID,
 * 65555 through 65566 here. A failing COM call reaches the caller as an exception, not as a return
 * code.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	/// <summary>
	/// ClassInterface None means no class interface is generated, so callers reach the members
	/// through the interfaces listed; FCanCreate marks the class as creatable.
	/// </summary>
	[ComImport, Guid("981DEA7C-AB85-42AD-ADD3-5EB140631689"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class ChartObjectsClass : IChartObjects, ChartObjects
	{
		/// <summary>
		/// Takes position and size as four ints by value and returns the new item as a COM
		/// interface pointer; FHidden keeps it out of type browsers.
		/// </summary>
		[DispId(65555), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ChartObject Add(int Left, int Top, int Width, int Height);
		[DispId(65556), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void BringToFront();
		[DispId(65557), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Cut();
		[DispId(65558), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Delete();
		[DispId(65559), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ChartObject Duplicate();
		[DispId(65560), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Group();
		/// <summary>
		/// Looks up one item by integer position; NamedItem below does the same by name, sending
		/// ItemName as a BSTR.
		/// </summary>
		[DispId(65561), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ChartObject Item([In] int Index);
		[DispId(65562), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Select();
		[DispId(65563), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void SendToBack();
		/// <summary>
		/// Both arguments are marshalled as VARIANTs and may be left out by the caller.
		/// </summary>
		[DispId(65564), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		[DispId(65565), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public virtual extern void Copy();
		[DispId(65566), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)][return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern ChartObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
}
