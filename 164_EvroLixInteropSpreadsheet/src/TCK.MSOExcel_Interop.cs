/*
 * Declares managed wrappers for COM classes of a spreadsheet component, along with enums for the
 * integer codes its API uses. Each class is marked ComImport with a fixed GUID, so creating one
 * with new asks COM to create that class ID. Each extern method marked MethodCodeType.Runtime has
 * no managed body, and the runtime forwards the call through the COM interface the class
 * implements. No state is kept on the managed side, so every call crosses into the native object.
 * Results that are themselves COM objects come back as interface-typed runtime-callable wrappers.
 */
namespace EvroLix.InteropSpreadsheet
{

    using System;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so members are reached only
    /// through the interfaces listed after the colon. FCanCreate marks the class as creatable
    /// directly.
    /// </summary>
    [Guid("368276FE-2344-4622-AEA7-5F31B7FA8E99"), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class ArcClass : IArc, Arc
    {
        /// <summary>
        /// Each DispId is the dispatch identifier a late-bound IDispatch caller uses for the
        /// member. In this class they run consecutively from 0x10016 to 0x1001c in declaration
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10016)]
        public virtual extern void BringToFront();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10017)]
        public virtual extern void Copy();
        /// <summary>
        /// Both arguments are marshaled as VARIANTs (UnmanagedType.Struct on object) and marked
        /// Optional, so a caller may pass Type.Missing for either one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10018)]
        public virtual extern void CopyPicture([In, Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, In, MarshalAs(UnmanagedType.Struct)] object Format);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10019), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Select();
        /// <summary>
        /// FileName crosses as a BSTR and the native result is converted to bool. The integer codes
        /// accepted by FileFormat are not defined in this file.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001a)]
        public virtual extern bool SavePicture([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] int FileFormat);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001b)]
        public virtual extern void SendToBack();
        /// <summary>
        /// pX and pY are passed by reference, so C# requires both to be assigned before the call,
        /// and the native side can write values back into them.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001c), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
    }

    /// <summary>
    /// Collection wrapper whose Add, Duplicate, Item and NamedItem hand back Arc interface wrappers
    /// rather than ArcClass instances.
    /// </summary>
    [Guid("59B51052-1265-4AE4-AF07-583F1BB08059"), ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ArcsClass : IArcs, Arcs
    {
        /// <summary>
        /// The four ints give position and size. The returned interface pointer is wrapped as a
        /// typed Arc, so callers need no late binding to use it.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10013)]
        public virtual extern Arc Add([In] int Left, [In] int Top, [In] int Width, [In] int Height);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10014)]
        public virtual extern void BringToFront();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10015)]
        public virtual extern void Cut();
        [DispId(0x10016), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Delete();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10017), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern Arc Duplicate();
        /// <summary>
        /// Returns a GroupObject rather than an Arc, so the result must be handled through a
        /// different interface than the other getters here.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10018), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern GroupObject Group();
        /// <summary>
        /// Lookup by position. The valid range, and whether counting starts at zero or one, are
        /// decided by the native collection, not by this wrapper.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10019)]
        public virtual extern Arc Item([In] int Index);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Select();
        [DispId(0x1001b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SendToBack();
        [DispId(0x1001c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CopyPicture([In, MarshalAs(UnmanagedType.Struct), Optional] object Appearance, [In, MarshalAs(UnmanagedType.Struct), Optional] object Format);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Copy();
        /// <summary>
        /// The name is passed as a BSTR, and the match rules belong to the native side.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001e)]
        public virtual extern Arc NamedItem([MarshalAs(UnmanagedType.BStr), In] string ItemName);
    }

    /// <summary>
    /// Only two codes are declared, 1 and 0x15 (21). Any other integer cast to this type still
    /// compiles but matches no named member.
    /// </summary>
    public enum ArrowType
    {
        atFirst = 1,
        atLast = 0x15
    }

    /// <summary>
    /// Declaration order differs from numeric order: afstGeometric is 1, and afstDateWeek (4) comes
    /// before afstDateMonth (5). Code that depends on ordering must compare values, not source
    /// position.
    /// </summary>
    public enum AutoFillSerieType
    {
        afstArithmetic = 0,
        afstAutomatic = 2,
        afstDateDay = 3,
        afstDateMonth = 5,
        afstDateWeek = 4,
        afstDateYear = 6,
        afstGeometric = 1
    }

    /// <summary>
    /// The twelve codes cover every integer from 0 to 11 with no gaps and are single choices, not
    /// bit flags. For example, btAll is 9, not a combination of other members.
    /// </summary>
    public enum BorderTempType
    {
        bt2Bottom = 4,
        btAll = 9,
        btAllRound = 10,
        btDAllRound = 11,
        btDBottom = 5,
        btNone = 0,
        btSBottom = 1,
        btSLeft = 2,
        btSRight = 3,
        btTop2Bottom = 7,
        btTopBottom = 6,
        btTopDBottom = 8
    }

    /// <summary>
    /// Apart from brNone, each value is a distinct power of two, so parts combine with bitwise OR.
    /// brAll is 0x3f, which is 1|2|4|8|0x10|0x20 = 63, all six named parts together. Without a
    /// [Flags] attribute, ToString on a combination such as brLeft|brTop (3) prints "3" rather than
    /// the names.
    /// </summary>
    public enum BorderType
    {
        brAll = 0x3f,
        brBottom = 8,
        brHorizCenter = 0x20,
        brLeft = 1,
        brNone = 0,
        brRight = 4,
        brTop = 2,
        brVertCenter = 0x10
    }

    /// <summary>
    /// Same member names and order as ArcClass, but its DispIds start at 0x20016 instead of
    /// 0x10016, so dispatch identifiers cannot be copied between these classes.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("532D2836-F6D7-4003-8D3D-12CB3CFA2725")]
    public class ButtonObjectClass : IButtonObject, ButtonObject
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20016)]
        public virtual extern void BringToFront();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20017)]
        public virtual extern void Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20018)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct), In] object Appearance, [MarshalAs(UnmanagedType.Struct), Optional, In] object Format);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20019)]
        public virtual extern void Select();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2001a)]
        public virtual extern bool SavePicture([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] int FileFormat);
        [DispId(0x2001b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SendToBack();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2001c), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
        /// <summary>
        /// Hidden from type-library browsers. The BSTR result is returned to managed code as a
        /// string.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GetPickListDefinition();
    }

    /// <summary>
    /// bmJump and bmIndJump both equal 2, so once stored they cannot be told apart. ToString on 2
    /// yields only one of the two names, and a switch cannot list both as separate cases because
    /// the compiler rejects duplicate case values.
    /// </summary>
    public enum ButtonAction
    {
        bmNone = 0,
        bmRecalc = 1,
        bmJump = 2,
        bmIndJump = 2,
        bmPickMan = 3
    }

    /// <summary>
    /// Same shape as ArcsClass, typed for ButtonObject, with one extra member, AddControl.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None), Guid("C9016974-2B5C-47F8-90E2-5E5476CB86F8")]
    public class ButtonObjectsClass : IButtonObjects, ButtonObjects
    {
        /// <summary>
        /// Add is hidden from browsers here, while AddControl below is visible.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10013)]
        public virtual extern ButtonObject Add([In] int Left, [In] int Top, [In] int Width, [In] int Height);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10014)]
        public virtual extern void BringToFront();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10015), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Cut();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10016)]
        public virtual extern void Delete();
        [return: MarshalAs(UnmanagedType.Interface)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10017)]
        public virtual extern ButtonObject Duplicate();
        [return: MarshalAs(UnmanagedType.Interface)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10018), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern GroupObject Group();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x10019)]
        public virtual extern ButtonObject Item([In] int Index);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001a), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001b)]
        public virtual extern void SendToBack();
        [DispId(0x1001c), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void CopyPicture([In, Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001d), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Copy();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x1001e)]
        public virtual extern ButtonObject NamedItem([In, MarshalAs(UnmanagedType.BStr)] string ItemName);
        /// <summary>
        /// Unlike Add, which returns a typed ButtonObject, this returns a bare IDispatch object.
        /// Callers must cast it to a known interface or use late binding such as dynamic.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object AddControl([In] int Left, [In] int Top, [In] int Width, [In] int Height);
    }

    /// <summary>
    /// The eight codes fill 0 to 7 without gaps. Declaration order is alphabetical, not numeric, so
    /// cbNone (0) sits in the middle of the list.
    /// </summary>
    public enum CellBorderType
    {
        cbCloseDashed = 3,
        cbDashed = 2,
        cbDotted = 1,
        cbDoubleLine = 7,
        cbNone = 0,
        cbSolid1 = 4,
        cbSolid2 = 5,
        cbSolid3 = 6
    }

    /// <summary>
    /// Exposes only two calls, Insert (DispId 8) and Delete (DispId 9). The text passed to Insert
    /// is marshaled as a BSTR.
    /// </summary>
    [ComImport, Guid("BC0A314D-AA5F-4F15-9FD0-A58FCC1B2D92"), TypeLibType(TypeLibTypeFlags.FCanCreate), ClassInterface(ClassInterfaceType.None)]
    public class CharactersClass : ICharacters, Characters
    {
        [DispId(8), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Insert([In, MarshalAs(UnmanagedType.BStr)] string Text);
        [DispId(9), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Delete();
    }

    /// <summary>
    /// Carries the same seven shape members and DispIds (0x20016 to 0x2001c) as ButtonObjectClass,
    /// plus chart-specific calls numbered from 1 to 5.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("8CC8EE6D-4076-40FC-ACEB-5B8CAE541008")]
    public class ChartObjectClass : IChartObject, ChartObject
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x20016)]
        public virtual extern void BringToFront();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20017)]
        public virtual extern void Copy();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20018)]
        public virtual extern void CopyPicture([MarshalAs(UnmanagedType.Struct), Optional, In] object Appearance, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Format);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x20019)]
        public virtual extern void Select();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2001a)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr), In] string FileName, [In] int FileFormat);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0x2001b)]
        public virtual extern void SendToBack();
        [DispId(0x2001c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
        /// <summary>
        /// Returned as a plain IDispatch object, so the chart is reached only through late binding
        /// or a cast.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IDispatch)]
        [DispId(1), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern object Chart();
        /// <summary>
        /// Activation is a separate call from DeactivateChart. Nothing on the managed side records
        /// whether the chart is active, so pairing the two calls is left to callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        public virtual extern void ActivateChart();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        public virtual extern void DeactivateChart();
        [DispId(4), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Update();
        /// <summary>
        /// Name goes in and the result comes back as BSTRs, converted to and from managed strings
        /// by the marshaler.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(5), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern string GenerateHTMLClickMap([MarshalAs(UnmanagedType.BStr), In] string Name);
    }
}
