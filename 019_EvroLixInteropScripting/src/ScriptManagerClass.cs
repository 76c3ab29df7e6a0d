/*
 * Binds a creatable, hidden COM coclass to IScriptManager and ScriptManager. Constructing it
 * creates the native object from its GUID. The runtime implements each extern member by forwarding
 * the call to that object. With ClassInterfaceType.None, no class interface is generated, so
 * clients see only the implemented interfaces. The members are declared in a different order from
 * IScriptManager, yet each DispId matches the one on the same-named interface method, so a call by
 * ID reaches the same operation through either type.
 */
namespace EvroLix.InteropScripting
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("6968F781-754C-41FF-80C8-3A2F679E3A12"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public class ScriptManagerClass : IScriptManager, ScriptManager
    {
        /// <summary>
        /// The declaration order here has no effect on dispatch; CreateScriptWindow keeps DispId 2,
        /// as in IScriptManager, and passes strFont as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(2)]
        public virtual extern sbyte CreateScriptWindow(int hwndParent, [MarshalAs(UnmanagedType.BStr)] string strFont);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern sbyte Initialize(int lpSession);
        /// <summary>
        /// Arguments is sent as a VARIANT, as are pPrefStruct, Params and pCmdUI below, so boxed
        /// values and COM objects can both be passed.
        /// </summary>
        [DispId(9), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool OnObjectEvent(uint engine, [MarshalAs(UnmanagedType.BStr)] string strObjectName, int dispidEvent, [MarshalAs(UnmanagedType.Struct)] object Arguments);
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern bool OnSelectionChange(uint engine, int lNewSelection);
        /// <summary>
        /// lObjectID is a 16-bit short, so IDs outside -32768 through 32767 cannot be passed, and
        /// pObjDisp goes out as an IDispatch pointer.
        /// </summary>
        [DispId(6), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern bool RegisterObject(uint engine, short lObjectID, [MarshalAs(UnmanagedType.IDispatch)] object pObjDisp);
        [MethodImpl(MethodImplOptions.InternalCall), DispId(3), PreserveSig]
        public virtual extern sbyte Restart();
        /// <summary>
        /// SaveScript (7) and IsScriptDirty (12) take the same engine and sccType pair as
        /// SetScriptClean (13) and return bool.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern bool SaveScript(uint engine, uint sccType);
        [DispId(5), PreserveSig, MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern sbyte SetRights(bool bCanEdit);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(4)]
        public virtual extern sbyte SetPreferences([MarshalAs(UnmanagedType.Struct)] object pPrefStruct);
        /// <summary>
        /// SetMainWnd, OnUpdateUI, SendNotify and SetScriptClean are the four void methods, so
        /// their results give the caller nothing to check.
        /// </summary>
        [DispId(14), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern void SetMainWnd(int hWnd);
        [DispId(11), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern void OnUpdateUI(uint engine, [MarshalAs(UnmanagedType.Struct)] object pCmdUI);
        [DispId(10), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern void SendNotify(uint engine, int lNotifyMessage, [MarshalAs(UnmanagedType.Struct)] object Params);
        [MethodImpl(MethodImplOptions.InternalCall), PreserveSig, DispId(13)]
        public virtual extern void SetScriptClean(uint engine, uint sccType);
        [DispId(12), MethodImpl(MethodImplOptions.InternalCall), PreserveSig]
        public virtual extern bool IsScriptDirty(uint engine, uint sccType);
    }
}
