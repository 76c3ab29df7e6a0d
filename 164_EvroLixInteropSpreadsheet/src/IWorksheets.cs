/*
 * Declares a COM interface that is bound only through IDispatch. Every call is dispatched by its
 * DispId, so those numbers, not member order or names, pick the COM member that runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	[ComImport(), Guid("85D63BB9-8AC9-4864-8570-A2EBAB3F19B0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FHidden)]
	public interface IWorksheets
	{
		/// <summary>
		/// Item takes any value as a VARIANT and returns an untyped IDispatch object that callers
		/// must cast.
		/// </summary>
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.IDispatch)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		object Item([Optional()][MarshalAs(UnmanagedType.Struct)]object Item);
		[DispId(6)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void PrintPreview();
		[DispId(7)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void Select();
		[DispId(8)]
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		bool Add([Optional()][MarshalAs(UnmanagedType.Struct)]object Before, [Optional()][MarshalAs(UnmanagedType.Struct)]object Count, [Optional()][MarshalAs(UnmanagedType.Struct)]object Type);
	}
}
