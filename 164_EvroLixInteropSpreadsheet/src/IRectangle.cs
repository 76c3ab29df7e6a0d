/*
 * Declares the dispatch contract for a single drawn rectangle object in the COM server: placing it
 * in front of or behind other objects, copying or selecting it, saving it as a picture and reading
 * its offset. Calls are routed by the DispIds in this block, which only need to be unique within
 * this interface.
 */
#region Using Directives

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#endregion

namespace EvroLix.InteropSpreadsheet
{
  [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("50592210-46D5-4DED-9CD8-A68F1AA627D3")]
  public interface IRectangle
  {

    [DispId(65558), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void BringToFront();

    [DispId(65559), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Copy();

    [DispId(65560), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void CopyPicture([Optional][MarshalAs(UnmanagedType.Struct)] [In] object Appearance, [Optional][MarshalAs(UnmanagedType.Struct)][In] object Format);

    [DispId(65561), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void Select();

    /// <summary>
    /// FileName travels as a BSTR and FileFormat as a required int. Success comes back as the
    /// returned bool, not as an exception.
    /// </summary>
    [DispId(65562), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    bool SavePicture([MarshalAs(UnmanagedType.BStr)] [In] string FileName, [In] int FileFormat);

    [DispId(65563), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SendToBack();

    /// <summary>
    /// pX and pY are passed by reference, so the server writes the offset into the caller's
    /// variables. They must be assigned before the call, because C# requires ref arguments to be
    /// definitely assigned.
    /// </summary>
    [DispId(65564), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
    void GetObjectOffset(ref int pX, ref int pY);
  }

}
