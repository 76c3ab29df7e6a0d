/*
 * Describes the calls the list designer control makes out to its host. These include notifications
 * that the list changed or that errors should be cleared or shown, prompts and messages for the
 * user, dialogs for choosing elements or editing a formula, and queries about filtering, sorting
 * and member captions. The host answers prompts, dialogs and queries by assigning the ref
 * parameters, which the control reads after the call returns.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropClientListDesigner
{
    /// <summary>
    /// This is the interface named in ComSourceInterfaces on ClientListDesignerClass, and the
    /// control fires its members by these DispIds.
    /// </summary>
    [ComImport, Guid("5B95A923-166B-4F8F-991C-18C9283CB279"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DClientListDesignerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(1)]
        void ListChanged();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(2)]
        void ClearErrors();
        [DispId(3), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void ShowErrors();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(4)]
        void ShowQuestionCancel([MarshalAs(UnmanagedType.BStr)] string Text, ref bool ResultYes);
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void ShowQuestionDontRepeat([MarshalAs(UnmanagedType.BStr)] string Text, ref bool ResultYes, ref bool DontRepeat);
        [DispId(6), MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void ShowMessage([MarshalAs(UnmanagedType.BStr)] string Text);
        /// <summary>
        /// ElemSelection is both input and output, so a handler may replace it, and ResultOK is
        /// passed back alongside it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(7)]
        void ShowElemSelectorDialog([MarshalAs(UnmanagedType.BStr)] string CubeName, [MarshalAs(UnmanagedType.BStr)] string DimensionName, [MarshalAs(UnmanagedType.BStr)] string HierarchyName, [MarshalAs(UnmanagedType.BStr)] ref string ElemSelection, ref bool ResultOK);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(8)]
        void ShowEditFormulaDialog([MarshalAs(UnmanagedType.BStr)] ref string Formula, ref bool ResultOK);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(9)]
        void GetFilterByPropertyAliasCapability(ref bool CanFilterByProperty);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(10)]
        void GetSortByPropertyAliasCapability(ref bool CanSortByProperty);
        /// <summary>
        /// Caption and Result travel back by reference for the member given by UniqueName.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig), DispId(11)]
        void GetMemberPropertyCaption([MarshalAs(UnmanagedType.BStr)] string UniqueName, [MarshalAs(UnmanagedType.BStr)] ref string Caption, ref bool Result);
    }
}
