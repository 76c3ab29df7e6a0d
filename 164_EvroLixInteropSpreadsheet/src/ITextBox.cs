/*
 * Declares a late-bound COM contract for one text box shape. Because it is dispatch-only, each
 * call goes through IDispatch using the DispId on its member, and the runtime supplies the body
 * through a wrapper around the native object. Members flagged hidden in the type library can still
 * be called but are kept out of object browsers.
 */
namespace EvroLix.InteropSpreadsheet
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("108BAB77-8B74-4C0D-86BB-2335DC127F8B")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface ITextBox
    {
        [DispId(65558), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void BringToFront();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Copy();
        /// <summary>
        /// Both arguments travel as VARIANTs. When a caller leaves one out, a missing-parameter
        /// marker is sent so the native side applies its own default.
        /// </summary>
        [DispId(65560), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65561), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65562)]
        bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
        [DispId(65563), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SendToBack();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65564), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void GetObjectOffset(ref int pX, ref int pY);
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Characters Characters([Optional, MarshalAs(UnmanagedType.Struct)] object start, [Optional, MarshalAs(UnmanagedType.Struct)] object Length);
    }
}
