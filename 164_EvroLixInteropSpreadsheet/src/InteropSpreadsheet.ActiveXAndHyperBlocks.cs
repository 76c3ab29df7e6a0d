/*
 * Declares COM bindings through which managed code drives objects of an external component. Every
 * method here is extern with no managed body, and each call is dispatched by its DispId. There is
 * no managed state: all data lives in the component and crosses as integers, BSTR strings,
 * VARIANTs and interface pointers. Collection members (Add, Item, NamedItem, Duplicate) hand back
 * item objects, and callers then act on those items. The two classes are created from their
 * CLSIDs, and the enum supplies integer line styles.
 */
namespace EvroLix.InteropSpreadsheet {

    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Dispatch-only interface: calls go through IDispatch by DispId, so each DispId must match the
    /// component's own and must not be renumbered. Member order here does not matter.
    /// </summary>
    [ComImport]
    [Guid("21B83D49-7BA7-422D-9A6F-F8F8860E959E")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IAction {
        /// <summary>
        /// The result comes back as a COM interface pointer that the runtime wraps, and a null
        /// pointer from the component arrives as null. Index is forwarded unchecked, so the
        /// component decides which values are valid.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ActionParameter Parameter(int Index);
    }

    /// <summary>
    /// A collection interface that exposes only indexed access, under DispId 4.
    /// </summary>
    [ComImport]
    [Guid("17234DF7-770C-4759-98D4-0A40DC2AF786")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IActions {
        /// <summary>
        /// The method shares its name with its return type, which C# allows, so callers write
        /// actions.Action(i); the int index goes to the component unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Action Action(int Index);
    }

    /// <summary>
    /// The DispIds here, 65558 to 65564, are the same numbers HyperBlockClass uses for the same
    /// method names, so the two lists must stay in step.
    /// </summary>
    [ComImport]
    [Guid("8ED212D7-E20D-4D0F-9BA3-B85662BAB66C")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IActiveXControl {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BringToFront();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        void Copy();
        /// <summary>
        /// Both arguments are marshalled as VARIANTs; when C# callers omit them on this COM type,
        /// Type.Missing is passed, and the component sees the argument as not supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)]  object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)]  object Format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        void SendToBack();
        /// <summary>
        /// Both values are passed by reference, so C# requires them to be assigned before the call,
        /// and whatever the component stores is copied back into pX and pY.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void GetObjectOffset(ref int pX, ref int pY);
        /// <summary>
        /// Declared after 65564 but numbered 65562, which shows that member order does not matter
        /// for dispatch; FileName is sent as a BSTR and FileFormat as a plain int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        bool SavePicture([MarshalAs(UnmanagedType.BStr)]  string FileName, int FileFormat);
    }

    /// <summary>
    /// Collection counterpart of IActiveXControl; its members act on the set of controls and return
    /// ActiveXControl items.
    /// </summary>
    [ComImport]
    [Guid("A7DCF0A4-8DE2-4D02-A9EC-AFFDA78FD78B")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IActiveXControls {
        /// <summary>
        /// On the collections, DispIds 65555 to 65566 follow one fixed pattern. HyperBlocksClass
        /// repeats the same numbers, so a change to one list must be mirrored in the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65555)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ActiveXControl Add(int Left, int Top, int Width, int Height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65556)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void BringToFront();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65557)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Cut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ActiveXControl Duplicate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        GroupObject Group();
        /// <summary>
        /// Item picks by integer position and NamedItem picks by name, and both return the same
        /// wrapped item type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ActiveXControl Item(int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Select();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void SendToBack();
        /// <summary>
        /// The same method name has different numbers on item and collection: CopyPicture is 65564
        /// here but 65560 on IActiveXControl, and Copy is 65565 here but 65559 there, so DispIds
        /// must not be copied between the two.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)]  object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)]  object Format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        void Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ActiveXControl NamedItem([MarshalAs(UnmanagedType.BStr)]  string ItemName);
        /// <summary>
        /// Outside the 65555 to 65566 pattern. ObjectType travels as a VARIANT, and the result is a
        /// bare IDispatch typed as object, so the caller must cast it or use dynamic to reach its
        /// members.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object AddControl(int Left, int Top, int Width, int Height, [MarshalAs(UnmanagedType.Struct)]  object ObjectType);
    }

    /// <summary>
    /// ComImport class: "new HyperBlockClass()" creates the COM object from this CLSID. That needs
    /// the component to be registered on the machine, or creation fails with a COMException.
    /// </summary>
    [ComImport]
    [Guid("2B97843F-209B-485C-B36A-17C546AD3F1E")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class HyperBlockClass : IOlapBlock, HyperBlock {

        /// <summary>
        /// An extern virtual with no body: the runtime sends the call to the COM object under the
        /// DispId, and a failure reported by the component surfaces as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)]  object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)]  object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();

        /// <summary>
        /// Uses the same DispId, 65562, as IActiveXControl.SavePicture; the bool result is whatever
        /// the component returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)]  string FileName, int FileFormat);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void SendToBack();

        /// <summary>
        /// As on IActiveXControl, the two ints are copied in and copied back, so their values
        /// before the call are visible to the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);

        /// <summary>
        /// ListName is sent as a BSTR, and Local crosses as a COM boolean.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern void SetList([MarshalAs(UnmanagedType.BStr)]  string ListName, bool Local);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetLocalListDefinition();

        /// <summary>
        /// The string result is produced by the component, and this declaration puts no rule on how
        /// it relates to Definition or to GetLocalListDefinition.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SetLocalListDefinition([MarshalAs(UnmanagedType.BStr)]  string Definition);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern int GetListPtr();
    }

    /// <summary>
    /// A creatable collection class whose DispIds, 65555 to 65566, match IActiveXControls one for
    /// one, while its members return HyperBlock instead of ActiveXControl.
    /// </summary>
    [ComImport]
    [Guid("48020FC2-F574-49E7-8C4A-16B059FB1503")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class HyperBlocksClass : IOlapBlocks, HyperBlocks {

        /// <summary>
        /// The four ints are passed through unchanged, and the new block comes back as a wrapped
        /// interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65555)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern HyperBlock Add(int Left, int Top, int Width, int Height);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65556)]
        public virtual extern void BringToFront();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65557)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Cut();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        public virtual extern void Delete();

        /// <summary>
        /// Returns the copy as a new HyperBlock wrapper, separate from the wrappers the caller
        /// already holds.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65559)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern HyperBlock Duplicate();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Group();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern HyperBlock Item(int Index);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        public virtual extern void SendToBack();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        public virtual extern void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)]  object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)]  object Format);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65565)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();

        /// <summary>
        /// The name crosses as a BSTR, and finding the match is left entirely to the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern HyperBlock NamedItem([MarshalAs(UnmanagedType.BStr)]  string ItemName);
    }


    /// <summary>
    /// These values are sent to the component as plain integers. Renumbering them changes which
    /// line style is drawn.
    /// </summary>
    public enum HyperBlockLineType {
        /// <summary>
        /// Zero means no line is drawn.
        /// </summary>
        hbltNone = 0,
        /// <summary>
        /// Each value from 1 to 7 stands for a distinct solid style, and only the integer reaches
        /// the component.
        /// </summary>
        hbltSolid1 = 1,
        hbltSolid2 = 2,
        hbltSolid3 = 3,
        hbltSolid4 = 4,
        hbltSolid5 = 5,
        hbltSolid6 = 6,
        /// <summary>
        /// Casting an int with no named member, such as (HyperBlockLineType)8, still compiles, and
        /// it is sent to the component as that raw number.
        /// </summary>
        hbltSolid7 = 7
    }
}
