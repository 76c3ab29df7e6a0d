/*
 * Declares the dispatch interface that ClientListDesignerClass implements, through which its
 * methods reach the COM control. Because it is IDispatch-based, each call is made by DispId
 * through IDispatch::Invoke rather than by vtable slot.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    /// <summary>
    /// FHidden keeps the interface out of type browsers, and the Guid identifies the interface the
    /// control exposes.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("4860FB71-D5FF-4D9D-AEEC-11ADBB3EEBA4"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DClientListDesigner
    {
        /// <summary>
        /// These DispIds must equal the ones on ClientListDesignerClass, since the class implements
        /// this interface and a mismatched id would invoke a different member.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        bool IsValidList();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void Initialize(int pListManager);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        bool ImportGlobalList([MarshalAs(UnmanagedType.BStr)] string ListGuid);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(5)]
        bool ImportLocalListFromXml([MarshalAs(UnmanagedType.BStr)] string ListDef);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string ExportListToXml();
        /// <summary>
        /// Arguments are sent as BSTRs in declared order, and reordering them changes which value
        /// the control reads as the cube, dimension or hierarchy.
        /// </summary>
        [DispId(7), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        bool SetListProperties([MarshalAs(UnmanagedType.BStr)] string DatabaseAlias, [MarshalAs(UnmanagedType.BStr)] string Cube, [MarshalAs(UnmanagedType.BStr)] string Dimension, [MarshalAs(UnmanagedType.BStr)] string Hierarchy);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(8)]
        void UpdatePreview(int Type);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(9)]
        void SetLocalContext(int RecalcObj);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        int PreTranslateMessage2(int pMsg);
    }
}
