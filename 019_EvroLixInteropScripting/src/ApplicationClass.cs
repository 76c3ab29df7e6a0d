/*
 * Declares the managed proxy for a creatable COM class; none of its members has a C# body, so
 * every call is carried out by the runtime's COM interop. A call marshals the .NET arguments
 * across to the COM object (strings as BSTR, objects as IDispatch pointers or VARIANTs) and
 * converts the result back. Any state, such as global, shared, report and list values or stored
 * objects, lives in the COM object and not in this class. Events from the IApplicationEvents
 * source interface appear as four .NET events. A separate enum gives power-of-two file dialog
 * option values.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropScripting
{
    /// <summary>
    /// The Guid identifies the COM class that the runtime creates when this type is constructed.
    /// ClassInterface None means no class interface is generated, so callers reach the members
    /// through the implemented interfaces. FCanCreate marks the class as creatable from its type
    /// library.
    /// </summary>
    [Guid("4C2B630D-BE55-4317-99AC-7C8C7829EAEB")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComSourceInterfaces(typeof(IApplicationEvents))]
    [ComImport]
    public class ApplicationClass : IApplication, Application, IApplicationEvents_Event
    {
        /// <summary>
        /// Adding or removing a handler on these extern events is done by the runtime through the
        /// COM connection point for IApplicationEvents, which ComSourceInterfaces names. Each
        /// handler then runs when the COM object fires the matching source method.
        /// </summary>
        public virtual extern event IApplicationEvents_OnScriptStartEventHandler OnScriptStart;
        public virtual extern event IApplicationEvents_OnScriptStopEventHandler OnScriptStop;
        public virtual extern event IApplicationEvents_OnTimerEventHandler OnTimer;
        public virtual extern event IApplicationEvents_OnReportLoadedEventHandler OnReportLoaded;
        /// <summary>
        /// DispIds run from 4 to 42 here, one per method. Late-bound callers invoke members by
        /// these numbers, so changing one breaks existing callers. FHidden hides this method from
        /// type library browsers but still leaves it callable. Five other methods below carry the
        /// same flag.
        /// </summary>
        [DispId(4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte ConnectEvents([In][MarshalAs(UnmanagedType.BStr)] string SymbolicName, [In][MarshalAs(UnmanagedType.IDispatch)] object AXObject);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern void ShowError([In][MarshalAs(UnmanagedType.BStr)] string ErrorText);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern void ShowInfo([In][MarshalAs(UnmanagedType.BStr)] string InfoText);
        /// <summary>
        /// vaButtons is marshaled as a VARIANT and marked Optional, so callers may leave it out.
        /// The sbyte result is passed back exactly as the COM method returns it.
        /// </summary>
        [DispId(7)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte ShowQuestion([In][MarshalAs(UnmanagedType.BStr)] string QuestionText, [Optional][MarshalAs(UnmanagedType.Struct)] object vaButtons);
        [DispId(8)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern void ShowErrorExt([In][MarshalAs(UnmanagedType.BStr)] string ErrorText);
        [DispId(9)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern void ShowInfoExt([In][MarshalAs(UnmanagedType.BStr)] string InfoText);
        [DispId(10)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte ShowQuestionExt([In][MarshalAs(UnmanagedType.BStr)] string QuestionText, [Optional][MarshalAs(UnmanagedType.Struct)] object vaButtons);
        /// <summary>
        /// The return is marshaled as a plain interface pointer typed as InputDialog.
        /// CreateFileDialog, by contrast, returns a late-bound IDispatch object.
        /// </summary>
        [DispId(11)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern InputDialog CreateInputDialog();
        [DispId(12)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object CreateFileDialog();
        /// <summary>
        /// The setter takes the value as a BSTR, but GetGlobalVariable returns a VARIANT. A value
        /// that was set as a string may therefore come back as any boxed type the COM side chooses.
        /// </summary>
        [DispId(13)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetGlobalVariable([In][MarshalAs(UnmanagedType.BStr)] string VariableName, [In][MarshalAs(UnmanagedType.BStr)] string NewValue);
        [DispId(14)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetGlobalVariable([In][MarshalAs(UnmanagedType.BStr)] string VariableName);
        [DispId(15)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetGlobalListSelection([In][MarshalAs(UnmanagedType.BStr)] string ListName, [In][MarshalAs(UnmanagedType.BStr)] string NewSelection);
        /// <summary>
        /// These four methods all take the variable name as a BSTR. GetSharedVar and FreeSharedVar
        /// return BSTRs, while SetSharedVar and IsShared return an sbyte.
        /// </summary>
        [DispId(16)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSharedVar([In][MarshalAs(UnmanagedType.BStr)] string VarName);
        [DispId(17)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetSharedVar([In][MarshalAs(UnmanagedType.BStr)] string VarName, [In][MarshalAs(UnmanagedType.BStr)] string Value);
        [DispId(18)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte IsShared([In][MarshalAs(UnmanagedType.BStr)] string VarName);
        [DispId(19)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string FreeSharedVar([In][MarshalAs(UnmanagedType.BStr)] string VarName);
        [DispId(20)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetAleaAPI();
        /// <summary>
        /// ObjectType is passed as the underlying integer value of the enum. The result is a
        /// late-bound IDispatch object.
        /// </summary>
        [DispId(21)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetAleaObject([In] EvroLix.InteropScripting.AleaObjectType ObjectType);
        /// <summary>
        /// TimerID is a 16-bit short, while Interval and RepCount are 32-bit ints. A caller passing
        /// a larger ID must narrow it to short first.
        /// </summary>
        [DispId(22)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetTimer([In] short TimerID, [In] int Interval, [In] int RepCount);
        [DispId(23)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetListDefinition([In][MarshalAs(UnmanagedType.BStr)] string ListName);
        /// <summary>
        /// Unlike GetListDefinition, this method also takes the Save flag and returns a BSTR rather
        /// than an sbyte.
        /// </summary>
        [DispId(24)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string SetListDefinition([In][MarshalAs(UnmanagedType.BStr)] string ListName, [In][MarshalAs(UnmanagedType.BStr)] string Definition, [In] bool Save);
        [DispId(25)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte ExecuteMDXStatement([In][MarshalAs(UnmanagedType.BStr)] string DBName, [In][MarshalAs(UnmanagedType.BStr)] string MDX);
        [DispId(26)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetStoredObject([In][MarshalAs(UnmanagedType.BStr)] string ObjectName);
        /// <summary>
        /// ObjectRef must be a COM-visible object, because it is marshaled as an IDispatch pointer.
        /// GetStoredObject and FreeStoredObject use the same ObjectName string.
        /// </summary>
        [DispId(27)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte StoreObject([In][MarshalAs(UnmanagedType.BStr)] string ObjectName, [In][MarshalAs(UnmanagedType.IDispatch)] object ObjectRef);
        [DispId(28)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern void FreeStoredObject([In][MarshalAs(UnmanagedType.BStr)] string ObjectName);
        [DispId(29)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ExecuteXMLStatement([In][MarshalAs(UnmanagedType.BStr)] string xmlIn);
        /// <summary>
        /// ExportList takes the list name and file name as BSTRs. ImportList below takes the file
        /// name first, then the list name.
        /// </summary>
        [DispId(30)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte ExportList([In][MarshalAs(UnmanagedType.BStr)] string ListName, [In][MarshalAs(UnmanagedType.BStr)] string FileName);
        /// <summary>
        /// ListName is a VARIANT here, not a BSTR, so any boxed value is accepted. It is not marked
        /// Optional, so callers must pass a value.
        /// </summary>
        [DispId(31)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string ImportList([In][MarshalAs(UnmanagedType.BStr)] string FileName, [In][MarshalAs(UnmanagedType.Struct)] object ListName);
        /// <summary>
        /// This method takes eight arguments in this order: text, font name, short font size, int
        /// color, X, Y, PrintOnly and EveryPage. Its RGBColor parameter is an int, the same type
        /// the RGBColor method returns.
        /// </summary>
        [DispId(32)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetReportWatermark([In][MarshalAs(UnmanagedType.BStr)] string Text, [In][MarshalAs(UnmanagedType.BStr)] string FontName, [In] short FontSize, [In] int RGBColor, [In] int X, [In] int Y, [In] bool PrintOnly, [In] bool EveryPage);
        /// <summary>
        /// Each channel is limited to 0–255 by the byte type, so out-of-range values must be
        /// clamped or cast before the call. The int result is whatever the COM side computes from
        /// the three channels.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern int RGBColor([In] byte RedChannel, [In] byte GreenChannel, [In] byte BlueChannel);
        /// <summary>
        /// The connection is returned as a late-bound IDispatch object. Only the database name is
        /// passed in.
        /// </summary>
        [DispId(34)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        public virtual extern object GetADOConnection([In][MarshalAs(UnmanagedType.BStr)] string DBName);
        /// <summary>
        /// Type is passed as the underlying integer value of the MDXType enum. The result is a
        /// BSTR.
        /// </summary>
        [DispId(35)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetListMDX([In][MarshalAs(UnmanagedType.BStr)] string ListName, [In] EvroLix.InteropScripting.MDXType Type);
        /// <summary>
        /// Takes no arguments and returns nothing, so the call itself gives no sign of success or
        /// failure.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern void ReleaseAleaAPI();
        /// <summary>
        /// Members come back as a VARIANT. SetPickListMembers accepts a VARIANT too, so a result
        /// can be passed straight back into it.
        /// </summary>
        [DispId(37)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetPickListMembers([In][MarshalAs(UnmanagedType.BStr)] string ListName);
        [DispId(38)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetPickListMembers([In][MarshalAs(UnmanagedType.BStr)] string ListName, [In][MarshalAs(UnmanagedType.Struct)] object Members);
        [DispId(39)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetGlobalListSelection([In][MarshalAs(UnmanagedType.BStr)] string ListName);
        /// <summary>
        /// This report-level setter and getter use the same marshaling as SetGlobalVariable and
        /// GetGlobalVariable: a BSTR in and a VARIANT out.
        /// </summary>
        [DispId(40)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        public virtual extern sbyte SetReportVariable([In][MarshalAs(UnmanagedType.BStr)] string VariableName, [In][MarshalAs(UnmanagedType.BStr)] string NewValue);
        [DispId(41)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object GetReportVariable([In][MarshalAs(UnmanagedType.BStr)] string VariableName);
        /// <summary>
        /// The datasource name goes in and a BSTR comes back. Like every member here, the result
        /// depends entirely on the COM implementation.
        /// </summary>
        [DispId(42)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Native)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetDatasourceInfo([In][MarshalAs(UnmanagedType.BStr)] string DatasourceName);
    }

    /// <summary>
    /// Each member is a distinct power of two, so options can be combined with bitwise OR and
    /// tested with AND. The enum has no Flags attribute, so ToString on a combined value prints a
    /// number rather than member names.
    /// </summary>
    public enum FileDialogFlag
    {
        /// <summary>
        /// Values rise as 2 to the power of n, from 1 for n = 0 up to 512 for n = 9. Combining
        /// ofPathMustExist (16) and ofFileMustExist (32) gives 48, and 48 &amp; 32 is non-zero, so
        /// ofFileMustExist is set.
        /// </summary>
        ofOverwritePrompt = 1,
        ofHideReadonly = 2,
        ofNoChangeDir = 4,
        ofAllowMultiselect = 8,
        ofPathMustExist = 16,
        ofFileMustExist = 32,
        ofCreatePrompt = 64,
        ofNoNetwork = 128,
        ofExplorerLook = 256,
        /// <summary>
        /// ofEnableSizing is the highest bit, so all ten options together give 1023, which fits
        /// easily in an int.
        /// </summary>
        ofEnableSizing = 512
    }
}
