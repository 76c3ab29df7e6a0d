/*
 * Declares managed wrappers for a spreadsheet component's COM drawing objects, editor pictures and
 * groups, plus enums whose values are passed to or from that component. Each class is marked
 * ComImport with a CLSID in its Guid, so `new` asks COM to create the object, and the runtime
 * supplies every extern member by forwarding the call to the COM member with the matching DispId.
 * The three collection classes return element wrappers from Add, Item, NamedItem and Duplicate,
 * and a GroupObject from Group. No managed state is held; all state lives in the COM object behind
 * each wrapper.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// FCanCreate lets the class be instantiated through COM, and FHidden only hides it from type
	/// browsers. ClassInterfaceType.None means no class interface is generated, so members are
	/// reached through the implemented interfaces. The Guid is the CLSID used at creation; changing
	/// it makes `new` target a different COM class, or fail if none is registered.
	/// </summary>
	[ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("1AD59775-9F25-405A-BB0A-8AF6A1ACB8C0")]
	public class DrawingObjectsClass : IDrawingObjects, DrawingObjects
	{
		/// <summary>
		/// InternalCall with MethodCodeType.Runtime means there is no managed body and the runtime
		/// provides the call, so removing these attributes leaves an extern method with nothing to
		/// bind to. Left, Top, Width and Height are passed as plain ints. The returned interface
		/// pointer is wrapped as a DrawObject. DispIds 65555 to 65566 are used for the same-named
		/// members in all three collection classes here.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65555)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject Add(int Left, int Top, int Width, int Height);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65556)]
		public virtual extern void BringToFront();
		
		/// <summary>
		/// TypeLibFunc FHidden hides Cut from browsers only; managed callers can still invoke it.
		/// </summary>
		[TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65557)]
		public virtual extern void Cut();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65558)]
        public virtual extern void Delete();

        /// <summary>
        /// Returns the copy as a new DrawObject wrapper, separate from the wrapper it was called
        /// on.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65559)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject Duplicate();
		
        /// <summary>
        /// The result is typed as GroupObject, not DrawObject, so callers switch to the GroupObject
        /// members once objects are grouped.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65560), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Group();

        /// <summary>
        /// Index is passed straight through to COM. Its starting value and what happens when it is
        /// out of range are decided by the COM object, not by this wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65561)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject Item(int Index);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65562), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65563)]
        public virtual extern void SendToBack();
		
        /// <summary>
        /// Both arguments are marshalled as VARIANTs (UnmanagedType.Struct on object) and are
        /// Optional, so C# callers may leave either one out and a missing value is sent in its
        /// place.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65564)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(65565)]
        public virtual extern void Copy();

        /// <summary>
        /// The name is marshalled as a BSTR. The lookup and its result when no item matches are
        /// handled entirely by the COM object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern DrawObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
		
        /// <summary>
        /// AddVertex, Reshape and Characters use DispIds 5, 6 and 7, which are outside the shared
        /// 65555 block. They have no counterpart in the picture or group collection classes.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
        public virtual extern void AddVertex(int Left, int Top);
		
        /// <summary>
        /// Vertex and Insert are always sent. Left and Top are optional VARIANTs, so either can be
        /// left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(6)]
        public virtual extern void Reshape(int Vertex, bool Insert, [Optional, MarshalAs(UnmanagedType.Struct)] object Left, [Optional, MarshalAs(UnmanagedType.Struct)] object Top);
        
        /// <summary>
        /// Both start and Length are optional VARIANTs, so calling with no arguments is allowed.
        /// The result comes back as a Characters wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern Characters Characters([Optional, MarshalAs(UnmanagedType.Struct)] object start, [Optional, MarshalAs(UnmanagedType.Struct)] object Length);
	}
    
}
namespace EvroLix.InteropSpreadsheet
{

	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
    /// <summary>
    /// Wraps one picture. Its DispIds reuse numbers that mean other members on the collections:
    /// 65558 is Delete on a collection but BringToFront here. DispIds must therefore be copied from
    /// this class's own interface, never from the collection classes.
    /// </summary>
    [ComImport, Guid("A796230E-E5FF-450D-998B-1D4832385436"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class EditorPictureClass : IEditorPicture, EditorPicture
	{
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65558)]
        public virtual extern void BringToFront();
		
        /// <summary>
        /// Copy (65559) and Select (65561) are hidden from browsers but can still be called.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65560)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65561), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65563)]
        public virtual extern void SendToBack();
		
        /// <summary>
        /// Both coordinates are passed by reference, so the COM object can write the offset into
        /// the caller's variables. Callers must supply assignable ints, which also go in with their
        /// current values.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65564), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
        
        /// <summary>
        /// The file name is sent as a BSTR. Opening and decoding the file are done by the COM
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
        public virtual extern void Insert([MarshalAs(UnmanagedType.BStr)] string FileName);
        
        /// <summary>
        /// FileFormat is a plain int with no enum in this file. The bool result comes from COM. On
        /// this class SavePicture has DispId 2, while on GroupObjectClass it has 65562.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
		public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		
        /// <summary>
        /// Takes no arguments and returns nothing, so any effect shows only in the COM object's
        /// later behaviour.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
        public virtual extern void SetKeepOriginalSize();
	}

    /// <summary>
    /// A collection of editor pictures. It implements IPictures and EditorPictures and uses the
    /// same DispId block as the other collection classes, but its element-returning members give
    /// back EditorPicture wrappers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("D82CD065-FF15-40F1-AAE9-D98DE745D94F"), ClassInterface(ClassInterfaceType.None)]
	public class EditorPicturesClass : IPictures, EditorPictures
	{
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65555)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern EditorPicture Add(int Left, int Top, int Width, int Height);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65556)]
        public virtual extern void BringToFront();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65557), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Cut();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65558)]
        public virtual extern void Delete();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern EditorPicture Duplicate();
		
        /// <summary>
        /// As in the other collections, grouping returns a GroupObject rather than an
        /// EditorPicture.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65560), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Group();
		
        /// <summary>
        /// Same DispId (65561) as Item on the drawing and group collections, but typed to return an
        /// EditorPicture.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65561)]
		[return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern EditorPicture Item(int Index);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65562), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65563)]
        public virtual extern void SendToBack();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65564)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65565), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern EditorPicture NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
	}
    /// <summary>
    /// The members have implicit values 0 to 9, from fgAll = 0 to fgOlap = 9. These numbers cross
    /// the COM boundary as ints, so inserting or reordering members changes what the component
    /// receives.
    /// </summary>
    public enum FunctionGroup
    {
        fgAll,
        fgFinancial,
        fgDateTime,
        fgMathematical,
        fgStatistical,
        fgMatrix,
        fgText,
        fgLogical,
        fgInformation,
        fgOlap
    }

    /// <summary>
    /// Values run from 1 to 16 with no zero member, so default(GradientType), which is 0, names no
    /// gradient. Values cross the COM boundary as ints, so they must stay fixed.
    /// </summary>
    public enum GradientType
    {
        gtLeftToRight = 1,
        gtLeftToMiddle = 2,
        gtTopToBottom = 3,
        gtTopToMiddle = 4,
        gtTopLeftToBottomRight = 5,
        gtTopLeftToMiddle = 6,
        gtBottomLeftToTopRight = 7,
        gtBottomLeftToMiddle = 8,
        gtToBottomLeftDiagonal = 9,
        gtToBottomRightDiagonal = 10,
        gtToTopLeftDiagonal = 11,
        gtToTopRightDiagonal = 12,
        gtEdgeToMiddleDiagonal = 13,
        gtEdgeToMiddleSphere = 14,
        gtBottomRightToTopLeftEx = 15,
        gtBottomLeftToTopRightEx = 16
    }

	
	/// <summary>
	/// Wraps one group of objects. Its DispIds 65558 to 65564 match EditorPictureClass except that
	/// 65562 is SavePicture here.
	/// </summary>
	[ComImport, Guid("CF275B8C-8E70-49E9-9595-E3C6F36AA7FC"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
	public class GroupObjectClass : IGroupObject, GroupObject
	{
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65558)]
        public virtual extern void BringToFront();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65560)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65561), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();
		
        /// <summary>
        /// Uses 65562, a number EditorPictureClass leaves unused. FileFormat is passed as a raw
        /// int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65562)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65563)]
        public virtual extern void SendToBack();
		
        /// <summary>
        /// Writes the offset back through the two ref parameters, just as EditorPictureClass does.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65564), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
	}

    /// <summary>
    /// The collection of groups. Add, Duplicate, Item, NamedItem and Group all return GroupObject
    /// wrappers, so every element-returning member here produces the same type.
    /// </summary>
    [ComImport, Guid("4B4DB39F-CD11-49E2-8C85-FB9D6EB9F3FF"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FHidden)]
    public class GroupObjectsClass : IGroupObjects, GroupObjects
    {
        /// <summary>
        /// Position and size are passed as plain ints, and the new group comes back as a
        /// GroupObject.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65555)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Add(int Left, int Top, int Width, int Height);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65556)]
        public virtual extern void BringToFront();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65557), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Cut();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65558)]
        public virtual extern void Delete();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Duplicate();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65560), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Group();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject Item(int Index);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65562), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Select();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65563)]
        public virtual extern void SendToBack();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65564)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65565), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void Copy();
		
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(65566)]
        [return: MarshalAs(UnmanagedType.Interface)]
		public virtual extern GroupObject NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
    }
    /// <summary>
    /// Implicit values 0 to 4. hblfCaption is 0, so a zero-initialised field of this type selects
    /// it.
    /// </summary>
    public enum HBListFormat
    {
        hblfCaption,
        hblfUniqueName,
        hblfAttribute1,
        hblfAttribute2,
        hblfAttribute3
    }

    /// <summary>
    /// Only the values 1 and 30 are named. Any value in between has to be produced by casting an
    /// int, and nothing in this enum checks that range.
    /// </summary>
    public enum HatchType
    {
        htFirst = 1,
        htLast = 30
    }

    /// <summary>
    /// Implicit values 0 to 4 with hwUser = 0, so default(HeightWidthType) is hwUser. The member
    /// order fixes the number each name sends.
    /// </summary>
    public enum HeightWidthType
    {
        hwUser,
        hwDefault,
        hwAuto,
        hwUnhide,
        hwHide
    }
}
