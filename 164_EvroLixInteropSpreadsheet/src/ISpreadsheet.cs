/*
 * Declares managed wrappers for a spreadsheet component's COM objects (styles, style collections,
 * text boxes and text-box collections), together with plain enums for text rotation, alignment and
 * worksheet actions. Each wrapper class is marked ComImport with a CLSID Guid, so constructing it
 * with new asks COM to create that object. Its extern methods have no managed body; each call is
 * routed to the COM object and matched by the DispId on the method. Callers normally work through
 * the paired interfaces, because no class interface is generated.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    #region StyleClass

    /// <summary>
    /// FCanCreate marks the coclass as creatable, so new StyleClass() succeeds only if the CLSID is
    /// registered on the machine.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("E901C215-15C7-41A2-8EA1-09B8EE55E729")]
    public class StyleClass : IStyle, Style
    { 
        #region IStyle Members

        /// <summary>
        /// Index is marshalled as a VARIANT, so the caller can pass either an integer or a string
        /// and the COM side decides how to read it.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(19)]
        public virtual extern Border Borders([MarshalAs(UnmanagedType.Struct)] object Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern void Delete();
        
        #endregion
    }
    #endregion
    #region StylesClass

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E47C69DE-94D5-48C3-8160-D408CC60F3A1")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class StylesClass : IStyles, Styles
    {
        #region IStyles Members

        /// <summary>
        /// The Optional attribute lets C# callers leave IndexOrName out. The argument then travels
        /// as a missing-value VARIANT rather than a null.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Style Item([MarshalAs(UnmanagedType.Struct), Optional]object IndexOrName);
        /// <summary>
        /// Name goes across as a BSTR. BasedOn, like IndexOrName, is a VARIANT that may be left
        /// out.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Style Add([MarshalAs(UnmanagedType.BStr)] string Name, [MarshalAs(UnmanagedType.Struct), Optional]object BasedOn);
        
        #endregion
    }
    #endregion    

    #region TextBoxClass

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [Guid("15A52832-F440-4A2B-BD1F-24297CB4BFF8")]
    public class TextBoxClass : ITextBox, TextBox
    {
        #region IShape Members

        /// <summary>
        /// DispIds belong to one dispatch interface, so TextBoxesClass can reuse 65558 for Delete
        /// without clashing with BringToFront here.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        public virtual extern void BringToFront();
        /// <summary>
        /// FHidden only hides the member from type-library browsers; it can still be called.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        public virtual extern void Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        public virtual extern void CopyPicture([MarshalAs(UnmanagedType.Struct), Optional]object Appearance, [MarshalAs(UnmanagedType.Struct), Optional]object Format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65561)]
        public virtual extern void Select();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65562)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, [MarshalAs(UnmanagedType.I4)] int FileFormat);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        public virtual extern void SendToBack();
        /// <summary>
        /// Both arguments are passed by reference, so the caller must supply initialised variables.
        /// The COM object may overwrite them.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65564)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
        /// <summary>
        /// start and Length are both optional VARIANTs. Leaving them out passes missing values and
        /// does not pass zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Characters Characters([MarshalAs(UnmanagedType.Struct), Optional]object start, [MarshalAs(UnmanagedType.Struct), Optional]object Length);
        #endregion
    }
    #endregion

    #region TextBoxesClass

    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("BB64243B-5A06-4161-A104-BC9DC881AE7A")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class TextBoxesClass : ITextBoxes, TextBoxes
    {
        #region IDrawObjects Members

        /// <summary>
        /// The four positions are marshalled as 32-bit integers and passed to the COM object
        /// exactly as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(65555)]
        public virtual extern TextBox Add([MarshalAs(UnmanagedType.I4)] int Left, [MarshalAs(UnmanagedType.I4)] int Top, [MarshalAs(UnmanagedType.I4)] int Width, [MarshalAs(UnmanagedType.I4)] int Height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65556)]
        public virtual extern void BringToFront();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65557)]
        public virtual extern void Cut();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        public virtual extern void Delete();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextBox Duplicate();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65560)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Group();
        /// <summary>
        /// Index is a plain I4 here, unlike the VARIANT index in StylesClass. A name lookup has to
        /// go through NamedItem instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextBox Item([MarshalAs(UnmanagedType.I4)] int Index);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65562)]
        public virtual extern void Select();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65563)]
        public virtual extern void SendToBack();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        public virtual extern void CopyPicture([MarshalAs(UnmanagedType.Struct), Optional]object Appearance, [MarshalAs(UnmanagedType.Struct), Optional]object Format);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFuncAttribute(TypeLibFuncFlags.FHidden)]
        [DispId(65565)]
        public virtual extern void Copy();
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern TextBox NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Characters Characters([MarshalAs(UnmanagedType.Struct), Optional]object start, [MarshalAs(UnmanagedType.Struct), Optional]object Length);
        #endregion
    }
    #endregion

    #region SpreadsheetEnum

    /// <summary>
    /// The non-zero members use bits 8–9 (mask 0x300). TextVAlign uses bits 4–5 and TextHAlign
    /// stays below 8. As a result, one value from each enum can be OR'ed without overlap, for
    /// example haCenter | vaBottom | taClockwise90 = 2 | 0x20 | 0x300 = 0x322.
    /// </summary>
    public enum TextRotation
    {
        taNoRotate = 0,
        taTopBottom = 0x100,
        taCounterClockwise90 = 0x200,
        taClockwise90 = 0x300,
    }

    /// <summary>
    /// These are compact indices 0–3, but the order differs from TextRotation. Shifting taTopBottom
    /// (0x100) right by 8 gives 1, yet taTopBottomEx is 3, so converting between the two enums
    /// needs an explicit mapping.
    /// </summary>
    public enum TextRotationDlg
    {
        taNoRotateEx = 0,
        taCounterClockwise90Ex = 1,
        taClockwise90Ex = 2,
        taTopBottomEx = 3,
    }

    /// <summary>
    /// The values step by 0x10, so shifting right by 4 gives 0–3. Here that order does match
    /// TextVAlignDlg: vaCenter 0x10 &gt;&gt; 4 = 1 = vaCenterEx.
    /// </summary>
    public enum TextVAlign
    {
        vaTop = 0,
        vaCenter = 0x10,
        vaBottom = 0x20,
        vaJustify = 0x30,
    }

    public enum TextVAlignDlg
    {
        vaTopEx = 0,
        vaCenterEx = 1,
        vaBottomEx = 2,
        vaJustifyEx = 3,
    }

    /// <summary>
    /// The largest value is 5, so the field fits in the low three bits and cannot collide with the
    /// TextVAlign or TextRotation bits.
    /// </summary>
    public enum TextHAlign
    {
        haGeneral = 0,
        haLeft = 1,
        haCenter = 2,
        haRight = 3,
        haFill = 4,
        haJustify = 5,
    }

    /// <summary>
    /// Numbering starts at 1, so default(WorkSheetActionType), which is 0, matches no named member.
    /// </summary>
    public enum WorkSheetActionType
    {
        wsaJump = 1,
        wsaDrill = 2,
    }
    #endregion
}
