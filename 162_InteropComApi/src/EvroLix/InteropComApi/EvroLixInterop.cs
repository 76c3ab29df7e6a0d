/*
 * Declares the managed side of a set of COM components so .NET code can create them and call into
 * them. It covers dual interfaces for an application object, a studio object, a convertor and
 * report engines, plus classes that bind those interfaces to COM class IDs. An event sink hands
 * the convertor's UpdateListXML callback to a delegate. Calls on the classes carry no managed
 * body: the runtime routes them to the COM object and converts arguments as the MarshalAs
 * attributes say. DispIds and declaration order must match the COM type, because dispatch clients
 * find members by ID and dual clients by vtable slot.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections;

namespace EvroLix.InteropComApi
{
    /// <summary>
    /// For a ComImport dual interface, declaration order sets the vtable slots, so members must not
    /// be reordered, inserted or removed; the Guid is the interface ID the runtime queries the COM
    /// object for.
    /// </summary>
    [ComImport]
    [Guid("AFEE0574-F7ED-480E-99EA-96AB83EFEDF2")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IApplication
    {
        /// <summary>
        /// Numbering starts at 3 because these IDs are the ones the COM object publishes;
        /// renumbering them would make late-bound calls reach the wrong member.
        /// </summary>
        [DispId(3)]
        void AddErrorMessage([In, MarshalAs(UnmanagedType.BStr)] string errorMessage, [In] int shutdownInstance);

        [DispId(4)]
        void AddAdvancedErrorMessage([In, MarshalAs(UnmanagedType.BStr)] string errorMessage, [In] int shutdownInstance, [In] int showDBConnectionManager);

        [DispId(5)]
        void AddInfoMessage([MarshalAs(UnmanagedType.BStr)] string infoMessage);

        /// <summary>
        /// Without PreserveSig, a failing HRESULT is thrown as an exception, so a false result here
        /// is a value from the COM object, not a call failure.
        /// </summary>
        [DispId(6)]
        bool SetResourceLanguage([In] int LCID);

        [DispId(7)]
        bool Initialize([In] int lpApplication);
    }

    /// <summary>
    /// DispId 2 is absent here; IDs follow the COM type rather than a running sequence.
    /// </summary>
    [ComImport]
    [Guid("E8DB3345-E561-4E33-98E7-889955B6AD0F")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IApplicationStudio
    {
        [DispId(1)]
        bool Initialize([In] int lpManagedApplication);

        /// <summary>
        /// The integer the COM object returns is read as APILoginResult by value, so 0 arrives as
        /// ovResultSuccess and 2 as ovResultNoLicense.
        /// </summary>
        [DispId(3)]
        APILoginResult AttachSession([In] int lpManagedSession);

        /// <summary>
        /// The engine is passed as a bare IUnknown pointer; the uint returned is the same type of
        /// ID that RemoveReportEngine, both load methods and IReportEngines.FindEngine take.
        /// </summary>
        [DispId(4)]
        uint AddReportEngine([In, MarshalAs(UnmanagedType.IUnknown)] object pEngine);

        [DispId(5)]
        bool RemoveReportEngine([In] uint EngineID);

        [DispId(6)]
        bool LoadReportByID([In] uint EngineID, [In, MarshalAs(UnmanagedType.BStr)] string sReportID);

        [DispId(7)]
        bool LoadReportByUniqueName([In] uint EngineID, [In, MarshalAs(UnmanagedType.BStr)] string sReportID);

        [DispId(8)]
        bool SetResourceLanguage([In] int LCID);
    }

    /// <summary>
    /// Read-only properties take vtable slots in declared position like methods, so EngineID and
    /// PageID sit ahead of Initialize.
    /// </summary>
    [ComImport]
    [Guid("D7CB3345-E561-4E33-98E7-889955B6AD0F")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IConvertor
    {
        // The engine and page of the report context the convertor works in (036's 5.2 convertor).
        [DispId(1)]
        int EngineID { get; }

        [DispId(2)]
        int PageID { get; }

        [DispId(3)]
        bool Initialize([In] int lpManagedApplication);

        [DispId(4)]
        bool SetSession([In] int lpManagedSession);

        /// <summary>
        /// The stream goes in as IUnknown; the three strings and the bool come back as out values,
        /// and the marshaler copies each returned BSTR into a managed string.
        /// </summary>
        [DispId(5)]
        bool ConvertClientList([In, MarshalAs(UnmanagedType.IUnknown)] object pStream, [MarshalAs(UnmanagedType.BStr)] out string psXml, [MarshalAs(UnmanagedType.BStr)] out string psRelationalAlias, [MarshalAs(UnmanagedType.BStr)] out string psRelationalQuery, out bool pbRelationalIndex);

        [DispId(6)]
        bool ConvertReport([In, MarshalAs(UnmanagedType.BStr)] string sGuid, [In, MarshalAs(UnmanagedType.BStr)] string sUniqueName, [In] bool bSaveStyleDefinition, [In] bool bConvertLists);

        /// <summary>
        /// The output stream comes back as an IUnknown wrapped in a runtime callable wrapper, typed
        /// only as object.
        /// </summary>
        [DispId(7)]
        bool ConvertReportStreamForJava([In, MarshalAs(UnmanagedType.IUnknown)] object pStreamIn, [MarshalAs(UnmanagedType.IUnknown)] out object ppStreamOut);

        /// <summary>
        /// Marshaled both ways: the caller's string goes in as a BSTR and whatever the COM object
        /// leaves in that BSTR replaces the variable's value on return.
        /// </summary>
        [DispId(8)]
        bool ConvertDimensionAttribute([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sValue);
    }

    /// <summary>
    /// A source interface: the COM convertor calls it, so managed code implements it, as
    /// IConvertorEvents_SinkHelper does below, rather than calling it.
    /// </summary>
    [ComImport]
    [Guid("EC51B34D-2DB5-4596-AF94-81AB2351E688")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IConvertorEvents
    {
        [DispId(1)]
        bool UpdateListXML([In, MarshalAs(UnmanagedType.BStr)] string sOriginalXml, [In, MarshalAs(UnmanagedType.BStr)] string sRelationalAlias, [In, MarshalAs(UnmanagedType.BStr)] string sRelationalQuery, [In] bool bRelationalIndex, [In] int listType, [MarshalAs(UnmanagedType.BStr)] out string psXml);
    }

    /// <summary>
    /// The signature mirrors IConvertorEvents.UpdateListXML exactly, so the sink can forward every
    /// argument unchanged; ComVisible(false) keeps the delegate out of exported type information.
    /// </summary>
    [ComVisible(false)]
    public delegate bool IConvertorEvents_UpdateListXMLEventHandler([In, MarshalAs(UnmanagedType.BStr)] string sOriginalXml, [In, MarshalAs(UnmanagedType.BStr)] string sRelationalAlias, [In, MarshalAs(UnmanagedType.BStr)] string sRelationalQuery, [In] bool bRelationalIndex, [In] int listType, [MarshalAs(UnmanagedType.BStr)] out string psXml);

    /// <summary>
    /// With ComImport and FCanCreate, new ApplicationClass() asks COM to create the object
    /// registered under this class Guid and wraps it; ClassInterfaceType.None means callers reach
    /// members only through the implemented interfaces.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("82CEA5A9-9D14-4259-AA6B-2C402BC286A4")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class ApplicationClass : IApplication, Application
    {
        /// <summary>
        /// InternalCall with runtime code type means there is no managed body; the runtime
        /// dispatches the call to the COM object through the matching interface member, and the
        /// DispId repeats that member's.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern void AddErrorMessage([In, MarshalAs(UnmanagedType.BStr)] string errorMessage, [In] int shutdownInstance);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern void AddAdvancedErrorMessage([In, MarshalAs(UnmanagedType.BStr)] string errorMessage, [In] int shutdownInstance, [In] int showDBConnectionManager);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern void AddInfoMessage([MarshalAs(UnmanagedType.BStr)] string infoMessage);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool SetResourceLanguage([In] int LCID);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Initialize([In] int lpApplication);
    }

    /// <summary>
    /// Same creation pattern as ApplicationClass, bound to its own class Guid and to the
    /// IApplicationStudio members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F35A8F74-86E9-4322-8E39-EE2C3B6E1C94")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class ApplicationStudioClass : IApplicationStudio, ApplicationStudio
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool Initialize([In] int lpManagedApplication);

        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern APILoginResult AttachSession([In] int lpManagedSession);

        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern uint AddReportEngine([In, MarshalAs(UnmanagedType.IUnknown)] object pEngine);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool RemoveReportEngine([In] uint EngineID);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool LoadReportByID([In] uint EngineID, [In, MarshalAs(UnmanagedType.BStr)] string sReportID);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool LoadReportByUniqueName([In] uint EngineID, [In, MarshalAs(UnmanagedType.BStr)] string sReportID);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool SetResourceLanguage([In] int LCID);
    }

    /// <summary>
    /// ComSourceInterfaces names IConvertorEvents as the outgoing interface; the string is a list
    /// of type names in which each ends with a null and a second null ends the list.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E23A8F74-86E9-4322-8E39-EE2C3B6E1C94")]
    [ComSourceInterfaces("EvroLix.InteropComApi.IConvertorEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class ConvertorClass : IConvertor, Convertor, IConvertorEvents_Event
    {
        /// <summary>
        /// The event's add and remove have no managed body either; subscribing handlers is left to
        /// the runtime and the COM connection mechanism.
        /// </summary>
        public virtual extern event IConvertorEvents_UpdateListXMLEventHandler UpdateListXML;

        /// <summary>
        /// Here InternalCall sits on the get accessor, since the accessor, not the property, is the
        /// member that gets called.
        /// </summary>
        [DispId(1)]
        public virtual extern int EngineID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [DispId(2)]
        public virtual extern int PageID { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] get; }

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern bool Initialize([In] int lpManagedApplication);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern bool SetSession([In] int lpManagedSession);

        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool ConvertClientList([In, MarshalAs(UnmanagedType.IUnknown)] object pStream, [MarshalAs(UnmanagedType.BStr)] out string psXml, [MarshalAs(UnmanagedType.BStr)] out string psRelationalAlias, [MarshalAs(UnmanagedType.BStr)] out string psRelationalQuery, out bool pbRelationalIndex);

        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool ConvertReport([In, MarshalAs(UnmanagedType.BStr)] string sGuid, [In, MarshalAs(UnmanagedType.BStr)] string sUniqueName, [In] bool bSaveStyleDefinition, [In] bool bConvertLists);

        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool ConvertReportStreamForJava([In, MarshalAs(UnmanagedType.IUnknown)] object pStreamIn, [MarshalAs(UnmanagedType.IUnknown)] out object ppStreamOut);

        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool ConvertDimensionAttribute([In, Out, MarshalAs(UnmanagedType.BStr)] ref string sValue);
    }

    /// <summary>
    /// Hidden from type browsers; it implements IConvertorEvents so an instance can be handed to
    /// the COM convertor as the receiver of its calls.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IConvertorEvents_SinkHelper : IConvertorEvents
    {
        /// <summary>
        /// Public and null after construction; whatever delegate is stored here receives each
        /// UpdateListXML callback.
        /// </summary>
        public IConvertorEvents_UpdateListXMLEventHandler m_UpdateListXMLDelegate;
        /// <summary>
        /// Public slot for a connection cookie; the constructor sets it to 0 and no method in this
        /// class reads it.
        /// </summary>
        public int m_dwCookie;

        public bool UpdateListXML(string sOriginalXml, string sRelationalAlias, string sRelationalQuery, bool bRelationalIndex, int listType, out string psXml)
        {
            // Checked on each call, so a sink with no delegate still answers the COM caller
            // instead of throwing.
            if (m_UpdateListXMLDelegate != null)
            {
                return m_UpdateListXMLDelegate(sOriginalXml, sRelationalAlias, sRelationalQuery, bRelationalIndex, listType, out psXml);
            }
            // The out parameter must be set on every path, so with no delegate the COM side gets a
            // null string and false.
            psXml = null;
            return false;
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink.
        /// </summary>
        internal IConvertorEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_UpdateListXMLDelegate = null;
        }
    }

    /// <summary>
    /// Members take 0 to 7 in declared order and COM results map by that value, so inserting or
    /// reordering members changes meaning; for example, 6 reads as ovResultDatabaseLoginFailed.
    /// </summary>
    public enum APILoginResult
    {
        ovResultSuccess,
        ovResultAuthenticationFailed,
        ovResultNoLicense,
        ovResultNoLanguage,
        ovResultCoreError,
        ovResultScriptingError,
        ovResultDatabaseLoginFailed,
        ovResultGeneralError
    }

    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    [Guid("F45682A6-B4DE-4C64-AE53-57F946D116DD")]
    public interface IReportEngine
    {
        /// <summary>
        /// sarParams goes as a VARIANT, so a managed object[] arrives as a VARIANT holding a
        /// SAFEARRAY of VARIANTs.
        /// </summary>
        [DispId(3)]
        int ExecuteReportByID([MarshalAs(UnmanagedType.BStr)] string ReportID, [MarshalAs(UnmanagedType.Struct)] object sarParams);

        [DispId(4)]
        int ExecuteReportByUniqueName([MarshalAs(UnmanagedType.BStr)] string ReportUName, [MarshalAs(UnmanagedType.Struct)] object sarParams);

        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetPOVData([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, int IncludeLevels, int ExpandAll);

        /// <summary>
        /// The result is a VARIANT converted back to a managed object, so callers must cast it to
        /// the type they expect.
        /// </summary>
        [DispId(6)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetPOVsData(int IncludeLevels, int ExpandAll);

        [DispId(7)]
        int ExpandCollapsePOV([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, int ElementIndex, int Expand);

        /// <summary>
        /// This call and SetPOVSelectionName are shaped as a pair: this one takes an element index
        /// and returns a name, the other takes a name and returns an index.
        /// </summary>
        [DispId(8)]
        int SetPOVSelectionIndex([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, int ElementIndex, [MarshalAs(UnmanagedType.BStr)] out string SelectionName);

        [DispId(9)]
        int SetPOVSelectionName([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, [MarshalAs(UnmanagedType.BStr)] string ElementName, out int SelectionIndex);

        [DispId(10)]
        void Destroy();

        [DispId(11)]
        int GetPOVIndex([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName);
    }

    /// <summary>
    /// Inheriting IEnumerable lets callers use foreach over the collection; FindEngine gives direct
    /// lookup by engine ID.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("A018C5DE-291D-4960-BE5A-01A9DE878BCB")]
    public interface IReportEngines : IEnumerable
    {
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ReportEngine FindEngine([In] uint ID);

        /// <summary>
        /// DispId -4 is the standard ID for a COM enumerator; the custom marshaler wraps the
        /// returned IEnumVARIANT as an IEnumerator, and new hides IEnumerable.GetEnumerator so this
        /// attributed declaration is the one that binds.
        /// </summary>
        [DispId(-4)]
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }

    /// <summary>
    /// Exposes only enumeration, so items come out of foreach typed as object.
    /// </summary>
    [ComImport]
    [Guid("360E3A05-764F-4046-B3DB-C2E48506456B")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IRepositories : IEnumerable
    {
        [TypeLibFunc(TypeLibFuncFlags.FHidden)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
