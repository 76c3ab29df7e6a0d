/*
 * Wraps a creatable COM polygon drawing object. None of its extern methods has a managed body; the
 * runtime forwards each call to the COM object, matched by its DispId. AddVertex and Reshape build
 * and edit the outline, while the other members handle stacking, copying, selection, saving and
 * offset queries.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    [Guid("50C865C4-6387-48F1-8B47-99E4976577D6")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class PolygonClass : IPolygon, Polygon
    {
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65558)]
        public virtual extern void BringToFront();

        /// <summary>
        /// FHidden only hides Copy from type-library browsers; it stays callable.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(65559)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Copy();

        /// <summary>
        /// Both arguments cross as VARIANTs, and either may be left out.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65560)]
        public virtual extern void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)] object Format);

        [DispId(65561)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Select();

        /// <summary>
        /// FileName is marshaled as a BSTR; the bool result comes from the COM object.
        /// </summary>
        [DispId(65562)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);

        [DispId(65563)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SendToBack();

        /// <summary>
        /// Both coordinates are passed by reference, so the values the server writes come back in
        /// pX and pY.
        /// </summary>
        [DispId(65564)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);

        [DispId(2)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddVertex(int Left, int Top);

        /// <summary>
        /// Left and Top are optional VARIANTs, so Vertex and Insert can be passed alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Reshape(int Vertex, bool Insert, [Optional][MarshalAs(UnmanagedType.Struct)] object Left, [Optional][MarshalAs(UnmanagedType.Struct)] object Top);
    }
}
