/*
 * Declares managed views of five COM dispatch interfaces. Two of them describe single objects and
 * three describe collections, whose Add, Duplicate, Item and NamedItem members hand back
 * ListViewObject, DrawObject or HyperBlock values and whose Group members hand back GroupObject
 * values. Each interface is declared with InterfaceIsIDispatch, so every call is sent to the COM
 * server through IDispatch::Invoke using the member's DispId. Strings cross as BSTR, booleans as
 * VARIANT_BOOL, and object parameters and results as VARIANT. The interfaces hold no managed
 * state, and the declarations impose no order of calls.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    /// <summary>
    ///   Interface IListViewObject
    /// </summary>
    [ComImport]
    [Guid("9565F895-336B-4D27-B13A-C56767C2DBE6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IListViewObject
    {
        /// <summary>
        /// Binding is by DispId, not by method name, so renaming a member is harmless but changing
        /// a DispId calls a different server member. This interface uses 131094 to 131100 for the
        /// seven members from BringToFront to GetObjectOffset. IOlapBlock declares the same seven
        /// in the same order under 65558 to 65564.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(131094)]
        void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(131095)]
        void Copy();

        /// <summary>
        /// Both parameters are marked Optional and marshalled as VARIANT. A C# caller may omit
        /// either one, and the compiler then passes Type.Missing, which reaches the server as a
        /// not-supplied argument rather than as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(131096)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(131097)]
        void Select();

        /// <summary>
        /// FileName is converted to a BSTR and FileFormat is passed as a plain int. The
        /// VARIANT_BOOL result is mapped to bool, with 0 becoming false and -1 becoming true.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(131098)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(131099)]
        void SendToBack();

        /// <summary>
        /// Both coordinates are passed by reference, so the values go in and whatever the server
        /// writes comes back in the same variables. C# requires both to be assigned before the
        /// call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(131100)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void GetObjectOffset(ref int pX, ref int pY);

        /// <summary>
        /// Index is sent as an int. DoNotSendEvent may be omitted, and any managed value given for
        /// it is boxed into a VARIANT; for example, true arrives as a VT_BOOL. The reply is a
        /// VARIANT_BOOL mapped to bool.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool SetSelectionIndex(int Index, [Optional, MarshalAs(UnmanagedType.Struct)] object DoNotSendEvent);

        /// <summary>
        /// Declared to return a 32-bit int, so the server's value is read as exactly that width.
        /// The same shape is repeated by GetDrillListPtr and by IOlapBlock.GetListPtr.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(15)]
        int GetListPtr();

        /// <summary>
        /// The VARIANT result is converted to whatever managed type it holds; a SAFEARRAY, for
        /// instance, arrives as a managed array. Callers must therefore test the runtime type
        /// before casting.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetElements();

        /// <summary>
        /// This getter pairs with SetLocalListDefinition below, and both carry the definition as a
        /// BSTR string. IOlapBlock exposes the same pair under DispIds 28 and 29 instead of 17 and
        /// 18.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocalListDefinition();

        /// <summary>
        /// Takes the definition as a BSTR and also returns a BSTR string, so the call yields a
        /// value and not just a side effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetLocalListDefinition([MarshalAs(UnmanagedType.BStr)] string Definition);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool HasJump();

        /// <summary>
        /// Like GetElements, the result is an untyped VARIANT, so its managed type is only known at
        /// run time.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetUniqueNames();

        /// <summary>
        /// DispId 21 is skipped here. DispIds need not be contiguous; they only have to match the
        /// server.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(22)]
        int GetDrillListPtr();
    }

    /// <summary>
    ///   Interface IListViewObjects
    /// </summary>
    [ComImport]
    [Guid("E8A2C0E1-4C1D-4832-A0BC-8F5E862B2B80")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IListViewObjects
    {
        /// <summary>
        /// The collection members from Add to Copy use DispIds 65555 to 65565 in the same order as
        /// in IOLEObjects and IOlapBlocks. Only the element type differs between the three, and
        /// here the new element is returned as a ListViewObject interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65555)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ListViewObject Add(int Left, int Top, int Width, int Height);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65556)]
        void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65557)]
        void Cut();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        void Delete();

        /// <summary>
        /// Returns the copy as a ListViewObject, while Group returns a GroupObject, so the two
        /// results are of different wrapper types.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ListViewObject Duplicate();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65560)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();

        /// <summary>
        /// Looks up an element by its int position and returns it typed as ListViewObject.
        /// NamedItem below looks up an element by name instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ListViewObject Item(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65563)]
        void SendToBack();

        /// <summary>
        /// This is the same optional-VARIANT pattern as the single-object CopyPicture; omitted
        /// arguments reach the server as not supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65565)]
        void Copy();

        /// <summary>
        /// The name is sent as a BSTR. This lookup exists here and in IOlapBlocks, but IOLEObjects
        /// has no NamedItem.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ListViewObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);

        /// <summary>
        /// AddControl sits outside the 65555-based block, under DispId 1. It takes the same four
        /// int arguments as Add, but its result is an untyped IDispatch surfaced as object, so
        /// callers must cast it or use late binding.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AddControl(int Left, int Top, int Width, int Height);
    }

    /// <summary>
    ///   Interface IOLEObjects
    /// </summary>
    [ComImport]
    [Guid("408B3992-5EF0-4807-9F44-C26EB10FE33B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IOLEObjects
    {
        /// <summary>
        /// This collection's Add, Duplicate and Item return DrawObject, and its Group returns
        /// GroupObject. The DispIds are the same as in the other two collections.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65555)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DrawObject Add(int Left, int Top, int Width, int Height);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65556)]
        void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65557)]
        void Cut();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        void Delete();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DrawObject Duplicate();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();

        /// <summary>
        /// IOLEObjects has no NamedItem, so this index-based lookup is its only way to reach a
        /// single element.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DrawObject Item(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        void Select();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        void SendToBack();

        /// <summary>
        /// Both optional arguments are marshalled as VARIANT, and any that are omitted reach the
        /// server as not supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65565)]
        void Copy();
    }

    /// <summary>
    ///   Interface IOlapBlock
    /// </summary>
    [ComImport]
    [Guid("D7A38057-5AA8-4035-AB88-205CE72FA17C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IOlapBlock
    {
        /// <summary>
        /// This interface has the same seven members as IListViewObject, from BringToFront to
        /// GetObjectOffset, but they sit under 65558 to 65564. Calling a member through the wrong
        /// interface would therefore invoke a different DispId.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65558)]
        void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        void Copy();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65561)]
        void Select();

        /// <summary>
        /// The result is converted from VARIANT_BOOL exactly as in IListViewObject.SavePicture.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65563)]
        void SendToBack();

        /// <summary>
        /// Both coordinates are passed by reference and must be assigned before the call; the
        /// values written by the server come back in the same variables.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65564)]
        void GetObjectOffset(ref int pX, ref int pY);

        /// <summary>
        /// ListName is sent as a BSTR and Local as a VARIANT_BOOL. Nothing is returned, so no
        /// result signals success or failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        void SetList([MarshalAs(UnmanagedType.BStr)] string ListName, [MarshalAs(UnmanagedType.VariantBool)] bool Local);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetLocalListDefinition();

        /// <summary>
        /// This member returns a BSTR string just as IListViewObject.SetLocalListDefinition does,
        /// but it is bound to DispId 29 rather than 18.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string SetLocalListDefinition([MarshalAs(UnmanagedType.BStr)] string Definition);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(30)]
        int GetListPtr();
    }

    /// <summary>
    ///   Interface IOlapBlocks
    /// </summary>
    [ComImport]
    [Guid("CE88213B-F467-44BB-B7BF-BC818F63CBE6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    public interface IOlapBlocks
    {
        /// <summary>
        /// The new element is returned as a HyperBlock interface pointer. Add, Duplicate, Item and
        /// NamedItem in this collection all share that element type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65555)]
        [return: MarshalAs(UnmanagedType.Interface)]
        HyperBlock Add(int Left, int Top, int Width, int Height);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65556)]
        void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65557)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Cut();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        void Delete();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        [return: MarshalAs(UnmanagedType.Interface)]
        HyperBlock Duplicate();

        /// <summary>
        /// Group returns a GroupObject, matching the other two collections under the same DispId
        /// 65560.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65560)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        HyperBlock Item(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        void SendToBack();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Copy();

        /// <summary>
        /// The name is sent as a BSTR and the element found is returned as a HyperBlock. This
        /// member has the same DispId, 65566, as NamedItem in IListViewObjects.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        HyperBlock NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
    }
}
