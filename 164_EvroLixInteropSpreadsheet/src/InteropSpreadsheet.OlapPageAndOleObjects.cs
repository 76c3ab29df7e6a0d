/*
 * Declares COM interop wrappers for a spreadsheet page, its outline, oval shapes and
 * embedded-object collections, plus two enums of integer codes. Each class is a ComImport coclass
 * whose extern methods have no managed body, and the runtime forwards each call to the COM member
 * named by its DispId. ClassInterfaceType.None means no class interface is generated, so COM
 * clients see only the interfaces each class lists. Navigation runs from the page class, whose
 * accessors return collection interfaces such as Ovals, to single items such as Oval obtained
 * through Item, NamedItem or Add.
 */
namespace EvroLix.InteropSpreadsheet
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Collection of embedded objects. Add, Duplicate and Item return the general DrawObject
    /// interface rather than a specific shape type, so any type-specific member needs a cast.
    /// FHidden keeps the class out of type-library browsers, and FCanCreate marks it as creatable.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), Guid("022024A4-CD10-422F-B693-C68BFB9971C4"), ClassInterface(ClassInterfaceType.None), ComImport]
    public class OLEObjectsClass : IOLEObjects, OLEObjects
    {
        /// <summary>
        /// The four ints go to COM as-is, with no range or sign check on the managed side; the
        /// created object comes back as a wrapped interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10013)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DrawObject Add(int Left, int Top, int Width, int Height);
        [DispId(0x10014), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void BringToFront();
        [DispId(0x1001d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Copy();
        /// <summary>
        /// Both arguments marshal as VARIANTs and may be omitted, leaving the defaults to the COM
        /// implementation.
        /// </summary>
        [DispId(0x1001c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CopyPicture([MarshalAs(UnmanagedType.Struct), Optional] object Appearance, [MarshalAs(UnmanagedType.Struct), Optional] object Format);
        [DispId(0x10015), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Cut();
        [DispId(0x10016), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10017)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DrawObject Duplicate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10018)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Group();
        /// <summary>
        /// Looks up one member by integer position. Whether indexing starts at 0 or 1 and what
        /// happens out of range are decided by the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10019)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DrawObject Item(int Index);
        [DispId(0x1001a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Select();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001b)]
        public virtual extern void SendToBack();
    }

    /// <summary>
    /// Members are declared out of numeric order and none is zero, so default(ObjectPosition) is 0,
    /// which matches no named value. Set a member explicitly before passing the value on.
    /// </summary>
    public enum ObjectPosition
    {
        opFree = 3,
        opMoveSize = 1,
        opSize = 2
    }

    /// <summary>
    /// Values run from 0 through 10 and each is used once, so default(ObjectType) equals otUnknown.
    /// Members marked TypeLibVarFlags.FHidden still work from code but are hidden from type-library
    /// browsers.
    /// </summary>
    public enum ObjectType
    {
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        otCatalogReport = 5,
        otGlobalList = 4,
        otGlobalVariable = 3,
        otHyperblock = 10,
        otListView = 9,
        otPOV = 6,
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        otProjectDatabaseAlias = 1,
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        otProjectString = 2,
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        otReportList = 8,
        [TypeLibVar(TypeLibVarFlags.FHidden)]
        otUnknown = 0,
        /// <summary>
        /// Has value 7. Its name is spelled with the or prefix, so a name lookup such as Enum.Parse
        /// must use that exact spelling.
        /// </summary>
        orReportVariable = 7
    }

    /// <summary>
    /// Entry point to a page's shapes, panes and cell ranges. Most shape accessors take one
    /// optional Item VARIANT and return a typed collection interface. OLEObjects and
    /// ActiveXControls instead return a plain object marshaled through IDispatch, so callers either
    /// late-bind or cast it.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), Guid("04A45F9B-6AA7-47C2-ABC9-F3DF03798F9B"), ClassInterface(ClassInterfaceType.None)]
    public class OlapPageClass : IOlapPage, OlapPage
    {
        /// <summary>
        /// Without a MarshalAs, bool returns and parameters on these COM calls marshal as
        /// VARIANT_BOOL.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30019)]
        public virtual extern bool Activate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001a)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Arcs Arcs([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        /// <summary>
        /// Returns an untyped IDispatch object rather than the OLEObjects interface, so a cast is
        /// needed before typed members can be used.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30020)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object OLEObjects([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30021)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Ovals Ovals([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30022)]
        public virtual extern bool Copy([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001b)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3002f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DialogDrawingObjects DialogDrawingObjects();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001c)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern DrawingObjects DrawingObjects([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObjects GroupObjects([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001f)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Lines Lines([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30029)]
        public virtual extern bool Move([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10016)]
        public virtual extern bool NeedsRecalc();
        /// <summary>
        /// fJustActiveSheet is passed straight through as a VARIANT_BOOL; what it limits is decided
        /// by the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10017)]
        public virtual extern bool Recalc(bool fJustActiveSheet);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30028)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Panes Panes([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30023)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern EditorPictures Pictures([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3001d)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Polygons IPolygons([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30024)]
        public virtual extern void PrintPreview();
        /// <summary>
        /// Both bounds are untyped VARIANTs and either may be omitted; the COM implementation
        /// validates what it receives.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20006)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Range Range([MarshalAs(UnmanagedType.Struct), Optional] object Param1, [MarshalAs(UnmanagedType.Struct), Optional] object Param2);
        /// <summary>
        /// An omitted Index is sent as a missing VARIANT, and Columns below follows the same
        /// pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20007)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Range Rows([MarshalAs(UnmanagedType.Struct), Optional] object Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x20008)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Range Columns([MarshalAs(UnmanagedType.Struct), Optional] object Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30025)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Rectangles Rectangles([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30026)]
        public virtual extern bool Select([MarshalAs(UnmanagedType.Struct), Optional] object Replace);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30027)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextBoxes TextBoxes([MarshalAs(UnmanagedType.Struct), Optional] object Item);
        /// <summary>
        /// Takes two plain ints instead of an optional VARIANT, so both coordinates must always be
        /// supplied.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3002e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Pane Pane(int Horizontal, int Vertical);
        /// <summary>
        /// The four Split methods share one signature: a required int Position and an optional Fix
        /// VARIANT. Only the DispId tells them apart, so swapping those attributes would invoke a
        /// different split.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3002a)]
        public virtual extern void SplitRow(int Position, [MarshalAs(UnmanagedType.Struct), Optional] object Fix);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3002b)]
        public virtual extern void SplitVertical(int Position, [MarshalAs(UnmanagedType.Struct), Optional] object Fix);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3002c)]
        public virtual extern void SplitHorizontal(int Position, [MarshalAs(UnmanagedType.Struct), Optional] object Fix);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x3002d)]
        public virtual extern void SplitColumn(int Position, [MarshalAs(UnmanagedType.Struct), Optional] object Fix);
        /// <summary>
        /// Like OLEObjects, this returns a late-bound IDispatch object rather than a typed
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x30030)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object ActiveXControls([MarshalAs(UnmanagedType.Struct), Optional] object Item);
    }

    /// <summary>
    /// Exposes a single member. Because the level is a 16-bit short, a caller holding an int must
    /// narrow it before the call.
    /// </summary>
    [ComImport, Guid("1F1AFDFB-8D36-45A5-AF2D-077991D6D1A7"), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden), ClassInterface(ClassInterfaceType.None)]
    public class OutlineClass : IOutline, Outline
    {
        [DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void ShowLevels(short Level);
    }


    /// <summary>
    /// Single oval shape. DispIds are scoped to each type, so 0x10016 names BringToFront here but
    /// Delete in OvalsClass. Unlike the collections, this class is not hidden, while Copy,
    /// GetObjectOffset and Select are hidden at the function level.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("64FFB672-CF49-40E6-96A7-4FF9C3793969"), ClassInterface(ClassInterfaceType.None)]
    public class OvalClass : IOval, Oval
    {
        [DispId(0x10016), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void BringToFront();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10017)]
        public virtual extern void Copy();
        [DispId(0x10018), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CopyPicture([MarshalAs(UnmanagedType.Struct), Optional] object Appearance, [MarshalAs(UnmanagedType.Struct), Optional] object Format);
        /// <summary>
        /// Both arguments are passed by reference, so the COM side can read and overwrite them. C#
        /// requires ref arguments to be definitely assigned, so initialize them before the call.
        /// </summary>
        [DispId(0x1001c), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10019), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Select();
        /// <summary>
        /// FileName marshals as a BSTR and FileFormat as a plain int. The bool result carries
        /// whatever outcome the COM side reports.
        /// </summary>
        [DispId(0x1001a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
        [DispId(0x1001b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SendToBack();
    }

    /// <summary>
    /// Oval collection. Add, Duplicate, Item and NamedItem return the typed Oval interface, while
    /// Group returns GroupObject. Several editing members carry TypeLibFuncFlags.FHidden but remain
    /// callable from code.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("EF56FFFC-D5B3-473C-93AB-178D9516C4BD"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class OvalsClass : IOvals, Ovals
    {
        /// <summary>
        /// Same position-and-size parameters as OLEObjectsClass.Add, but the result is already
        /// typed as Oval.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10013)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Oval Add(int Left, int Top, int Width, int Height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10014)]
        public virtual extern void BringToFront();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10015), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Cut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10016)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10017), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Oval Duplicate();
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10018), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Group();
        /// <summary>
        /// Integer lookup; NamedItem below provides the string-keyed lookup.
        /// </summary>
        [DispId(0x10019), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Oval Item(int Index);
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Select();
        [DispId(0x1001b), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SendToBack();
        [DispId(0x1001c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void CopyPicture([MarshalAs(UnmanagedType.Struct), Optional] object Appearance, [MarshalAs(UnmanagedType.Struct), Optional] object Format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001d), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();
        /// <summary>
        /// Looks up an oval by name. The name marshals as a BSTR, and a null string is sent as a
        /// null BSTR, whose handling is left to the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Oval NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
    }
}
