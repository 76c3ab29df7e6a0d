/*
 * Wraps a creatable COM collection of polygons. Add creates a polygon from a bounding box, Item
 * and NamedItem fetch one by number or by name, and the other members act on the collection:
 * stacking, cutting, deleting, copying, grouping and selection. Every method is extern and is run
 * by the COM object through its DispId, and results come back as interface pointers such as
 * Polygon or GroupObject.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("33674528-F04D-47D1-9FC0-AF55E503EFE7")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class PolygonsClass : IPolygons, Polygons
    {
        /// <summary>
        /// Left, Top, Width and Height go through as 32-bit integers; the new polygon comes back as
        /// a Polygon interface, not as a PolygonClass.
        /// </summary>
        [DispId(65555)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Polygon Add(int Left, int Top, int Width, int Height);

        [DispId(65556)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void BringToFront();

        /// <summary>
        /// Cut, Duplicate, Group, Select and Copy carry FHidden, which hides them from type-library
        /// browsers without blocking calls.
        /// </summary>
        [DispId(65557)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Cut();

        [DispId(65558)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Delete();

        [DispId(65559)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Polygon Duplicate();

        /// <summary>
        /// Group returns a GroupObject interface rather than a Polygon.
        /// </summary>
        [DispId(65560)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Group();

        /// <summary>
        /// Index is a plain int, unlike the VARIANT selector of PanesClass.Item.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65561)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Polygon Item(int Index);

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65562)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Select();

        [DispId(65563)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SendToBack();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65564)]
        public virtual extern void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65565)]
        public virtual extern void Copy();

        /// <summary>
        /// ItemName is marshaled as a BSTR.
        /// </summary>
        [DispId(65566)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern Polygon NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);

        /// <summary>
        /// AddVertex and Reshape use DispIds 2 and 3 here as they do in PolygonClass, so the same
        /// numbers reach the server on either object.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddVertex(int Left, int Top);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Reshape(int Vertex, bool Insert, [Optional][MarshalAs(UnmanagedType.Struct)] object Left, [Optional][MarshalAs(UnmanagedType.Struct)] object Top);
    }
}
