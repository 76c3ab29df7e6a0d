/*
 * Declares COM-imported wrapper classes for a single ActiveX control and for a collection of such
 * controls. Neither class has managed method bodies: each member is an extern InternalCall that
 * the runtime forwards to the COM object behind the wrapper. The collection's Add, Duplicate, Item
 * and NamedItem return single-control wrappers, and Group returns a GroupObject. The DispId on
 * each member is the dispatch identifier used when that member is reached by name through
 * IDispatch.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
    /// <summary>
    /// Calling new on a ComImport class creates the COM object registered under this GUID.
    /// ClassInterfaceType.None means no class interface is generated, so the members are reached
    /// through the two implemented interfaces.
    /// </summary>
    [ComImport]
    [Guid("F44104B3-646B-463D-98C9-9C32C6BB2C65")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActiveXControlClass : IActiveXControl, ActiveXControl
    {
        /// <summary>
        /// PreserveSig keeps the managed signature as the native one instead of turning a failing
        /// HRESULT into an exception. FHidden only hides the member from type-library browsers.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(0x10016)]
        public virtual extern void BringToFront();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10017)]
        public virtual extern void Copy();
        
        /// <summary>
        /// Both arguments are marshaled as VARIANTs and marked Optional, so either can be omitted,
        /// in which case Type.Missing is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10018)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [MarshalAs(UnmanagedType.Struct), Optional] object Format);
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10019)]
        public virtual extern void Select();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001b)]
        public virtual extern void SendToBack();
        
        /// <summary>
        /// Both coordinates are passed by reference, so the values the COM method writes come back
        /// in the caller's variables.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001c), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void GetObjectOffset(ref int pX, ref int pY);
        
        /// <summary>
        /// FileName is marshaled as a BSTR, FileFormat goes through as a plain int, and the result
        /// comes back as a bool.
        /// </summary>
        [DispId(0x1001a), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern bool SavePicture([MarshalAs(UnmanagedType.BStr)] string FileName, int FileFormat);
    }
    /// <summary>
    /// The collection follows the same creation and dispatch rules as the single-control class. Its
    /// DispId values belong to a separate interface, so a number shared with the single control
    /// names a different member.
    /// </summary>
    [ComImport]
    [Guid("F4A5A911-6FB3-4ACF-B2FB-47FB0AC3B7A1")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ClassInterface(ClassInterfaceType.None)]
    public class ActiveXControlsClass : IActiveXControls, ActiveXControls
    {
        /// <summary>
        /// Position and size go to the COM object as plain ints, and the returned interface pointer
        /// is wrapped as an ActiveXControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10013)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ActiveXControl Add(int Left, int Top, int Width, int Height);
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10014)]
        public virtual extern void BringToFront();
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10015)]
        public virtual extern void Cut();
        
        [DispId(0x10016), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Delete();
        
        [return: MarshalAs(UnmanagedType.Interface)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10017)]
        public virtual extern ActiveXControl Duplicate();
        
        /// <summary>
        /// Unlike the other collection methods that return controls, Group returns a GroupObject
        /// wrapper rather than a single control.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x10018)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern GroupObject Group();
        
        /// <summary>
        /// The int Index is passed through unchanged. NamedItem below is the lookup that takes a
        /// BSTR name instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x10019)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ActiveXControl Item(int Index);
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001a)]
        public virtual extern void Select();
        
        [DispId(0x1001b), TypeLibFunc(TypeLibFuncFlags.FHidden), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SendToBack();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001c)]
        public virtual extern void CopyPicture([Optional, MarshalAs(UnmanagedType.Struct)] object Appearance, [Optional, MarshalAs(UnmanagedType.Struct)] object Format);
        
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(0x1001d), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Copy();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x1001e)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern ActiveXControl NamedItem([MarshalAs(UnmanagedType.BStr)] string ItemName);
        
        /// <summary>
        /// Unlike Add, AddControl takes the control type as a VARIANT and returns a raw IDispatch
        /// object, so the caller must cast it or use late binding to reach its members.
        /// </summary>
        [DispId(1), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object AddControl(int Left, int Top, int Width, int Height, [MarshalAs(UnmanagedType.Struct)] object ObjectType);
    }
}
