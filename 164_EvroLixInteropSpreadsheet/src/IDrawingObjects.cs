/*
 * Declares a COM dispatch interface over a collection of drawing objects. Each call goes through
 * IDispatch and is bound by the DispId on the member, not by its position, so the ids must match
 * the host's type information. Add, Duplicate, Item and NamedItem return an interface pointer
 * wrapped as DrawObject, Group returns a GroupObject, and Characters returns Characters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    /// <summary>
    /// The Guid is the interface identifier requested when a COM object is cast to this type, and
    /// the TypeLibType flags mark the interface as hidden and dispatch-capable.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("7B82FB42-8DFD-4D3D-B54F-E0E90F312BF2")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDrawingObjects
    {
        /// <summary>
        /// Left, Top, Width and Height go out as plain integers, and the new item comes back as an
        /// interface pointer that the runtime wraps for use as DrawObject.
        /// </summary>
        [DispId(65555)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DrawObject Add(int Left, int Top, int Width, int Height);

        [DispId(65556)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BringToFront();

        /// <summary>
        /// The FHidden flag only hides Cut from type library browsers; it remains callable by its
        /// DispId.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65557)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Cut();

        [DispId(65558)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DrawObject Duplicate();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65560)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(65561)]
        DrawObject Item(int Index);

        [DispId(65562)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Select();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        void SendToBack();

        /// <summary>
        /// Appearance and Format are marshaled as VARIANTs; a C# caller may omit either one, and
        /// Type.Missing is then sent instead of null.
        /// </summary>
        [DispId(65564)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Copy();

        [DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        DrawObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AddVertex(int Left, int Top);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Reshape(int Vertex, bool Insert, [Optional][MarshalAs(UnmanagedType.Struct)] object Left, [Optional][MarshalAs(UnmanagedType.Struct)] object Top);

        /// <summary>
        /// Both start and Length are optional VARIANTs, so Characters() with no arguments is a
        /// valid call; the result is wrapped as Characters.
        /// </summary>
        [DispId(7)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        Characters Characters([Optional][MarshalAs(UnmanagedType.Struct)] object start, [Optional][MarshalAs(UnmanagedType.Struct)] object Length);
    }
}
