/*
 * Declares the callback contract that a COM control uses to raise events into .NET, plus one
 * matching delegate type per event. Because the interface is dispatch-only, each event arrives
 * through IDispatch::Invoke and is matched by its DispId, not by its method name. The nine
 * delegates copy the nine methods' parameter lists one for one, so a handler of each delegate type
 * takes exactly the arguments the event carries.
 */
using EvroLix.InteropPOV;
using System;

namespace EvroLix.InteropPOV
{
    /// <summary>
    /// The Guid is the interface identifier that the event source looks up when a sink connects, so
    /// it must stay unchanged; FHidden keeps the interface out of type-library browsers, and
    /// FDispatchable marks it as callable through IDispatch.
    /// </summary>
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.Guid("FF0DAD45-C865-4D12-ADB5-0EEB13B13975")]
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden | System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    public interface _DPovEvents
    {
        /// <summary>
        /// PreserveSig with InternalCall means the method has no managed body and no
        /// HRESULT-to-exception mapping; a sink class supplies the behaviour, and the DispId has to
        /// equal the number the source fires, or the call is not routed here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(1)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void UpdateSize([System.Runtime.InteropServices.In] int lWidth, [System.Runtime.InteropServices.In] int lHeight);
        /// <summary>
        /// BeginLayout and EndLayout take no arguments, so they carry only the fact that the event
        /// fired; the signature itself holds no rule that they come in pairs.
        /// </summary>
        [System.Runtime.InteropServices.DispId(2)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BeginLayout();
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.InteropServices.DispId(3)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void EndLayout();

        /// <summary>
        /// Negative DispIds fall in the range COM reserves for standard events, so the source
        /// raises this under that stock id rather than a custom one; X and Y are typed by their
        /// aliases as pixel positions, and Button and Shift arrive as 16-bit values.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-606)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void MouseMove([System.Runtime.InteropServices.In] short Button, [System.Runtime.InteropServices.In] short Shift, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);

        /// <summary>
        /// This is the one method without FHidden, so browsers list it while the others stay
        /// hidden; the BSTR argument is marshalled into a managed string.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PovSelectionChange([System.Runtime.InteropServices.In] short DataPointIndex, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ItemText);

        /// <summary>
        /// Both text arguments are BSTRs marshalled into managed strings; nPos is a 16-bit
        /// position, so its values are limited to the short range.
        /// </summary>
        [System.Runtime.InteropServices.DispId(5)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PasteOlapList([System.Runtime.InteropServices.In] short nPos, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszDatabase, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszList);

        [System.Runtime.InteropServices.DispId(6)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        void DeleteDataPoint([System.Runtime.InteropServices.In] short Index);

        /// <summary>
        /// Shares the short-plus-BSTR shape of PovSelectionChange but has its own DispId, so a sink
        /// has to implement the two separately.
        /// </summary>
        [System.Runtime.InteropServices.DispId(7)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void PostSelectionChange([System.Runtime.InteropServices.In] short PovIndex, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ItemText);

        /// <summary>
        /// Another reserved negative DispId; the call carries no arguments at all.
        /// </summary>
        [System.Runtime.InteropServices.DispId(-600)]
        [System.Runtime.InteropServices.TypeLibFunc(System.Runtime.InteropServices.TypeLibFuncFlags.FHidden)]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Click();
    }

    /// <summary>
    /// ComVisible(false) keeps the delegates out of COM exports, since they exist only for managed
    /// code.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_BeginLayoutEventHandler();
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_ClickEventHandler();
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_DeleteDataPointEventHandler(short Index);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_EndLayoutEventHandler();
    /// <summary>
    /// The ComAliasName attributes repeat the pixel aliases from the interface method so that both
    /// signatures stay the same.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_MouseMoveEventHandler(short Button, short Shift, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_XPOS_PIXELS")] int X, [System.Runtime.InteropServices.ComAliasName("stdole.OLE_YPOS_PIXELS")] int Y);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_PasteOlapListEventHandler(short nPos, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszDatabase, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string pszList);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_PostSelectionChangeEventHandler(short PovIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ItemText);
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_PovSelectionChangeEventHandler(short DataPointIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ItemText);
    /// <summary>
    /// Takes the width and height as 32-bit ints, in the same order as UpdateSize on the interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPovEvents_UpdateSizeEventHandler(int lWidth, int lHeight);
}
