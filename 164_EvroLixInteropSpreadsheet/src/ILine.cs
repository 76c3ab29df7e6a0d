/*
 * Declares a COM dispatch interface for one line object, called through IDispatch by DispId. All
 * seven members have the same names, signatures and DispIds, 65558 to 65564, as those of
 * IGroupObject.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("83F124D1-4182-4881-BA51-D8CDB98286C1")]
    public interface ILine
    {
        [DispId(65558)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BringToFront();

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Copy();

        /// <summary>
        /// Appearance and Format are optional VARIANTs; a C# caller may omit either one, and
        /// Type.Missing is then passed.
        /// </summary>
        [DispId(65560)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

        [DispId(65561)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();

        [DispId(65562)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

        [DispId(65563)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SendToBack();

        /// <summary>
        /// pX and pY are ref, so the values the object writes end up in the caller's variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void GetObjectOffset(ref int pX, ref int pY);
    }
}
