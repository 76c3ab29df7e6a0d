/*
 * Declares a hidden, dispatch-only COM interface of fourteen methods, which ScriptManagerClass
 * implements. Callers reach the native object through IDispatch, so each method's DispId, not its
 * place in the declaration, decides which method runs. Eight of the fourteen methods take a uint
 * engine value first. Strings cross as BSTRs, and loosely typed arguments cross as VARIANTs.
 */
namespace EvroLix.InteropScripting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIDispatch makes every call go through IDispatch::Invoke with the DispId on each
    /// member, and FHidden keeps the interface out of type-library browsers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("F1D6E2F6-6A84-407F-8C80-526C3A449348"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IScriptManager
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1), PreserveSig]
        sbyte Initialize(int lpSession);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(2), PreserveSig]
        sbyte CreateScriptWindow(int hwndParent, [MarshalAs(UnmanagedType.BStr)] string strFont);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3), PreserveSig]
        sbyte Restart();
        [MethodImpl(MethodImplOptions.InternalCall), DispId(4), PreserveSig]
        sbyte SetPreferences([MarshalAs(UnmanagedType.Struct)] object pPrefStruct);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(5), PreserveSig]
        sbyte SetRights(bool bCanEdit);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(6), PreserveSig]
        bool RegisterObject(uint engine, short lObjectID, [MarshalAs(UnmanagedType.IDispatch)] object pObjDisp);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(7), PreserveSig]
        bool SaveScript(uint engine, uint sccType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(8), PreserveSig]
        bool OnSelectionChange(uint engine, int lNewSelection);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(9), PreserveSig]
        bool OnObjectEvent(uint engine, [MarshalAs(UnmanagedType.BStr)] string strObjectName, int dispidEvent, [MarshalAs(UnmanagedType.Struct)] object Arguments);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(10), PreserveSig]
        void SendNotify(uint engine, int lNotifyMessage, [MarshalAs(UnmanagedType.Struct)] object Params);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(11), PreserveSig]
        void OnUpdateUI(uint engine, [MarshalAs(UnmanagedType.Struct)] object pCmdUI);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(12), PreserveSig]
        bool IsScriptDirty(uint engine, uint sccType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(13), PreserveSig]
        void SetScriptClean(uint engine, uint sccType);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(14), PreserveSig]
        void SetMainWnd(int hWnd);
    }
}
