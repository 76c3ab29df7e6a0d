/*
 * Declares the late-bound COM contract for a collection of text boxes, called through IDispatch by
 * DispId in the same way as the single-box interface. Several members return TextBox or
 * GroupObject results marshaled as COM interface pointers, which the runtime wraps so they can be
 * used through their own declared interfaces. Members flagged hidden in the type library can still
 * be called.
 */
namespace EvroLix.InteropSpreadsheet
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("84055793-3209-4697-BD41-953E1CEB22D0"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    public interface ITextBoxes
    {
        /// <summary>
        /// Position and size are passed by value as plain 32-bit integers. The new text box comes
        /// back as a COM interface pointer that the runtime wraps.
        /// </summary>
        [DispId(65555), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TextBox Add(int Left, int Top, int Width, int Height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65556)]
        void BringToFront();
        [DispId(65557), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Cut();
        [DispId(65558), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void Delete();
        [DispId(65559), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TextBox Duplicate();
        [DispId(65560), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();
        /// <summary>
        /// Looks up an entry by integer index. NamedItem below does the same lookup keyed by a name
        /// string, which is marshaled as a BSTR.
        /// </summary>
        [DispId(65561), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TextBox Item(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65562), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();
        [DispId(65563), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SendToBack();
        [DispId(65564), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [MarshalAs(UnmanagedType.Struct), Optional] object Format);
        [DispId(65565), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TextBox NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
        /// <summary>
        /// Uses DispId 2, the same number as Characters on the single text box interface, so
        /// late-bound callers reach it by the same dispatch identifier on either object. Both range
        /// arguments are optional VARIANTs.
        /// </summary>
        [DispId(2), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Characters Characters([Optional, MarshalAs(UnmanagedType.Struct)] object start, [Optional, MarshalAs(UnmanagedType.Struct)] object Length);
    }
}
