/*
 * Declares a COM dispatch interface for a collection of grouped objects, reached through IDispatch
 * by DispId. Add, Duplicate, Group, Item and NamedItem each return an interface pointer that the
 * runtime wraps as GroupObject, while the other members act on the collection and return nothing.
 * Its ids, 65555 through 65566, map to the same member names as those of the drawing-object and
 * line collection interfaces.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [Guid("3549B13C-11B2-442F-8A33-6730C03D49A1")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGroupObjects
    {
        /// <summary>
        /// The four integers set the new group's position and size, and the call is bound through
        /// DispId 65555, the same id that Add uses on the other collection interfaces.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(65555)]
        GroupObject Add(int Left, int Top, int Width, int Height);

        [DispId(65556)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BringToFront();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65557)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Cut();

        [DispId(65558)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();

        [DispId(65559)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Duplicate();

        [DispId(65560)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();

        /// <summary>
        /// Index is passed as a plain integer, so a lookup by name goes through NamedItem instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Item(int Index);

        [DispId(65562)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();

        [DispId(65563)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SendToBack();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Copy();

        /// <summary>
        /// ItemName is marshaled as a BSTR, and the result is wrapped as GroupObject, the same type
        /// that Item returns.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        GroupObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
    }
}
