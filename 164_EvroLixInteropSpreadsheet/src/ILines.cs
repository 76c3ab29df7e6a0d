/*
 * Declares a COM dispatch interface for a collection of lines, called through IDispatch by DispId.
 * It uses the same ids, 65555 to 65566, as the other collection interfaces. Add, Duplicate, Item
 * and NamedItem return their result wrapped as Line, while Group returns a GroupObject.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("85A2C26C-4A5C-414D-9EC2-CAB60B4CAF0E")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILines
    {
        /// <summary>
        /// Position and size are passed as four integers, and the created line comes back as an
        /// interface pointer wrapped as Line.
        /// </summary>
        [DispId(65555)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Line Add(int Left, int Top, int Width, int Height);

        [DispId(65556)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BringToFront();

        [DispId(65557)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Cut();

        [DispId(65558)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Line Duplicate();

        /// <summary>
        /// Group is the only member here whose return is not a Line: it yields a GroupObject, so
        /// code that expects a Line from it will not compile.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65560)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();

        /// <summary>
        /// Index is passed as an integer and the result is wrapped as Line; NamedItem, at DispId
        /// 65566, looks up an item by name instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(65561)]
        Line Item(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        void SendToBack();

        [DispId(65564)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65565)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Copy();

        /// <summary>
        /// ItemName is marshaled as a BSTR, the length-prefixed COM string type, before the
        /// dispatch call is made.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        Line NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
    }
}
