/*
 * Declares managed views of COM types from a reporting server so .NET code can call them: one dual
 * interface carrying DispIds, and four creatable ComImport classes whose extern methods have no
 * managed body. The runtime forwards each such call to the COM object, marshaling strings as BSTRs
 * and object values as VARIANTs. Creating a class with new asks COM for an instance by that
 * class's Guid. RepositoryClass repeats every IRepository member with the same DispId, and the two
 * enumerable classes expose DISPID_NEWENUM through a custom marshaler so foreach works over the
 * COM collection.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropComApi
{
    /// <summary>
    /// With no InterfaceType attribute, a ComImport interface is treated as dual, and FDual with
    /// FDispatchable record that in the type library. Callers may therefore bind either through the
    /// vtable or through IDispatch by DispId. Vtable slots follow the order of declaration here, so
    /// members must not be reordered, inserted or removed unless the COM side changes the same way,
    /// and each DispId must stay equal to the server's.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    [Guid("C7E9CEA4-CD86-48BE-93E2-815CE4DF73F1")]
    public interface IRepository
    {
        /// <summary>
        /// InternalCall with the Runtime code type tells the CLR there is no IL to run and the call
        /// goes through COM interop. Signatures keep the default rewriting: the COM method returns
        /// an HRESULT, the declared return value is its retval out parameter, and a failing HRESULT
        /// is thrown as an exception instead of being returned. The In attribute sends each BSTR
        /// only toward the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        APILoginResult Login([In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string authProviderId, [In, MarshalAs(UnmanagedType.BStr)] string ProjectID, [In, MarshalAs(UnmanagedType.BStr)] string CatalogID);

        /// <summary>
        /// Takes one ticket string where Login takes UserName, Password and authProviderId, and
        /// shares ProjectID and CatalogID with it; both give back an APILoginResult.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        APILoginResult LoginTicket([In, MarshalAs(UnmanagedType.BStr)] string Ticket, [In, MarshalAs(UnmanagedType.BStr)] string ProjectID, [In, MarshalAs(UnmanagedType.BStr)] string CatalogID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        void Logout();

        /// <summary>
        /// For a BStr return the server allocates the string, and the marshaler copies it into a
        /// managed string and frees the BSTR; a null BSTR arrives as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        string GetCompleteReportTree();

        /// <summary>
        /// UnmanagedType.Struct on an object return means the server hands back a VARIANT, which
        /// the marshaler turns into the matching managed value, so the caller must cast it to the
        /// type it really holds; a VARIANT holding a SAFEARRAY, for instance, arrives as a managed
        /// array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        object GetErrorMsgs();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        string RetrieveSettings();

        /// <summary>
        /// The IDispatch parameter is passed by ref, so it travels both ways: the caller's value
        /// goes in as an IDispatch pointer, and whatever the server stores there replaces the
        /// caller's reference when the call returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        void GetScriptingEngine([MarshalAs(UnmanagedType.IDispatch)] ref object pDisp);

        /// <summary>
        /// Nothing on the managed side parses or checks either string; the XML goes out as one BSTR
        /// and the reply comes back as another.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        string ProcessXMLCommand([In, MarshalAs(UnmanagedType.BStr)] string XMLIn);

        /// <summary>
        /// pAdapt is marshaled as a raw IUnknown pointer, so any COM-visible object can be passed;
        /// ID has the same uint type that FindEngine in ReportEnginesClass takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        void CreateReportEngine([In] uint ID, [In, MarshalAs(UnmanagedType.IUnknown)] object pAdapt);

        /// <summary>
        /// The value comes first and the name second; since both are strings, swapping them still
        /// compiles, so call sites must keep this order themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        void SetGlobalVariable([MarshalAs(UnmanagedType.BStr)] string pVal, [MarshalAs(UnmanagedType.BStr)] string pVariableName);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        int GetReportLanguageLCID();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(18)]
        string SerializeReportTree([MarshalAs(UnmanagedType.BStr)] string pObjGUID, int nDirectionUpOrDown, int nLevels);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(19)]
        string SerializeBookTree([MarshalAs(UnmanagedType.BStr)] string sFolderID, int iMode);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(20)]
        string SerializeBookDefinition([MarshalAs(UnmanagedType.BStr)] string sBookID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(21)]
        string GetBookDefinitionForReport([MarshalAs(UnmanagedType.BStr)] string sReportID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(22)]
        string SerializeScheduledTasks();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(23)]
        string SerializeScheduledTaskDefinition([MarshalAs(UnmanagedType.BStr)] string sTaskID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(24)]
        string AddScheduledTaskForBook([MarshalAs(UnmanagedType.BStr)] string sBookID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(25)]
        string AddScheduledTaskForReport([MarshalAs(UnmanagedType.BStr)] string sReportID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(26)]
        string SaveScheduledTask([MarshalAs(UnmanagedType.BStr)] string sDefinition);

        /// <summary>
        /// DeleteScheduledTask is the one scheduled-task member returning int rather than a BSTR;
        /// because the marshaler consumes the HRESULT, this int is the server's own retval, and
        /// failure surfaces as an exception instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(27)]
        int DeleteScheduledTask([MarshalAs(UnmanagedType.BStr)] string sTaskID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(28)]
        string GetAvailableTimeZones();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(29)]
        string GetAvailableSsoProviders();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(30)]
        string FilterReports([In, MarshalAs(UnmanagedType.BStr)] string sFilter);
    }

    /// <summary>
    /// Instantiating this class with new makes the runtime call CoCreateInstance with the Guid
    /// above, and if that class is not registered the constructor throws a COMException.
    /// ClassInterfaceType.None means no extra class interface is generated, so calls go through the
    /// implemented interfaces, and FCanCreate marks the class as creatable in the type library.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), Guid("F2AA96FA-6547-45BF-94CD-9C0FB72EB34B"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ReportEngineClass : IReportEngine, ReportEngine
    {
        /// <summary>
        /// Each extern virtual member has no body; it implements the same-named member of an
        /// implemented interface, so its signature must match that member exactly or the class no
        /// longer compiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(3)]
        public virtual extern int ExecuteReportByID([MarshalAs(UnmanagedType.BStr)] string ReportID, [MarshalAs(UnmanagedType.Struct)] object sarParams);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public virtual extern int ExecuteReportByUniqueName([MarshalAs(UnmanagedType.BStr)] string ReportUName, [MarshalAs(UnmanagedType.Struct)] object sarParams);

        /// <summary>
        /// Identifies its target by the pair POVID and POVName, the same pair taken by
        /// ExpandCollapsePOV, SetPOVSelectionIndex, SetPOVSelectionName and GetPOVIndex.
        /// </summary>
        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public virtual extern string GetPOVData([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, int IncludeLevels, int ExpandAll);

        /// <summary>
        /// Unlike GetPOVData, which returns a BSTR, this returns a VARIANT, so the caller casts the
        /// result to its real type.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public virtual extern object GetPOVsData(int IncludeLevels, int ExpandAll);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern int ExpandCollapsePOV([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, int ElementIndex, int Expand);

        /// <summary>
        /// SelectionName is Out only: nothing is sent in, and the BSTR the server writes becomes a
        /// managed string while the marshaler frees the native copy. The int return is the retval,
        /// since the HRESULT is turned into an exception on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern int SetPOVSelectionIndex([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, int ElementIndex, [Out, MarshalAs(UnmanagedType.BStr)] out string SelectionName);

        /// <summary>
        /// Mirrors SetPOVSelectionIndex: this one takes an element name and hands back the index
        /// through out int, while the other takes an index and hands back the name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        public virtual extern int SetPOVSelectionName([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName, [MarshalAs(UnmanagedType.BStr)] string ElementName, out int SelectionIndex);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        public virtual extern void Destroy();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        public virtual extern int GetPOVIndex([MarshalAs(UnmanagedType.BStr)] string POVID, [MarshalAs(UnmanagedType.BStr)] string POVName);
    }

    /// <summary>
    /// Also implements IEnumerable, so foreach walks the engines through the COM enumerator
    /// returned by GetEnumerator below; the class is created by its Guid just as ReportEngineClass
    /// is.
    /// </summary>
    [ComImport, Guid("6B4D7422-1CC9-4431-B3CE-3F805F06C3BD"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ReportEnginesClass : IReportEngines, ReportEngines, IEnumerable
    {
        /// <summary>
        /// The engine comes back as a COM interface pointer, which the runtime wraps in a runtime
        /// callable wrapper typed as ReportEngine.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        public virtual extern ReportEngine FindEngine([In] uint ID);

        /// <summary>
        /// DispId -4 is DISPID_NEWENUM, the standard member COM collections use for enumeration,
        /// and FHidden hides it from type-library browsers. The custom marshaler named here turns
        /// the server's IEnumVARIANT into a managed IEnumerator, with each VARIANT becoming an
        /// object to cast. The marshaler's assembly must load at run time, or the call fails.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern IEnumerator GetEnumerator();
    }

    /// <summary>
    /// The creatable class behind IRepository: its members copy the interface's, DispId for DispId
    /// from 7 through 30, so a change to one list has to be made in the other.
    /// </summary>
    [ComImport, Guid("655315E5-D868-44CB-ACC8-5D016D8523F3"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class RepositoryClass : IRepository, Repository
    {
        /// <summary>
        /// Calls on this class are carried to the COM object through the interface it implements,
        /// so they behave the same as calling through an IRepository reference taken from this
        /// object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public virtual extern APILoginResult Login([In, MarshalAs(UnmanagedType.BStr)] string UserName, [In, MarshalAs(UnmanagedType.BStr)] string Password, [In, MarshalAs(UnmanagedType.BStr)] string authProviderId, [In, MarshalAs(UnmanagedType.BStr)] string ProjectID, [In, MarshalAs(UnmanagedType.BStr)] string CatalogID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(8)]
        public virtual extern APILoginResult LoginTicket([In, MarshalAs(UnmanagedType.BStr)] string Ticket, [In, MarshalAs(UnmanagedType.BStr)] string ProjectID, [In, MarshalAs(UnmanagedType.BStr)] string CatalogID);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(9)]
        public virtual extern void Logout();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(10)]
        public virtual extern string GetCompleteReportTree();

        [return: MarshalAs(UnmanagedType.Struct)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(11)]
        public virtual extern object GetErrorMsgs();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(12)]
        public virtual extern string RetrieveSettings();

        /// <summary>
        /// The ref IDispatch parameter is repeated exactly as in IRepository; without ref this
        /// member would no longer implement the interface member, and the compiler would reject the
        /// class.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(13)]
        public virtual extern void GetScriptingEngine([MarshalAs(UnmanagedType.IDispatch)] ref object pDisp);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(14)]
        public virtual extern string ProcessXMLCommand([In, MarshalAs(UnmanagedType.BStr)] string XMLIn);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(15)]
        public virtual extern void CreateReportEngine([In] uint ID, [In, MarshalAs(UnmanagedType.IUnknown)] object pAdapt);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        public virtual extern void SetGlobalVariable([MarshalAs(UnmanagedType.BStr)] string pVal, [MarshalAs(UnmanagedType.BStr)] string pVariableName);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        public virtual extern int GetReportLanguageLCID();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(18)]
        public virtual extern string SerializeReportTree([MarshalAs(UnmanagedType.BStr)] string pObjGUID, int nDirectionUpOrDown, int nLevels);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(19)]
        public virtual extern string SerializeBookTree([MarshalAs(UnmanagedType.BStr)] string sFolderID, int iMode);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(20)]
        public virtual extern string SerializeBookDefinition([MarshalAs(UnmanagedType.BStr)] string sBookID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(21)]
        public virtual extern string GetBookDefinitionForReport([MarshalAs(UnmanagedType.BStr)] string sReportID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(22)]
        public virtual extern string SerializeScheduledTasks();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(23)]
        public virtual extern string SerializeScheduledTaskDefinition([MarshalAs(UnmanagedType.BStr)] string sTaskID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(24)]
        public virtual extern string AddScheduledTaskForBook([MarshalAs(UnmanagedType.BStr)] string sBookID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(25)]
        public virtual extern string AddScheduledTaskForReport([MarshalAs(UnmanagedType.BStr)] string sReportID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(26)]
        public virtual extern string SaveScheduledTask([MarshalAs(UnmanagedType.BStr)] string sDefinition);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(27)]
        public virtual extern int DeleteScheduledTask([MarshalAs(UnmanagedType.BStr)] string sTaskID);

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(28)]
        public virtual extern string GetAvailableTimeZones();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(29)]
        public virtual extern string GetAvailableSsoProviders();

        [return: MarshalAs(UnmanagedType.BStr)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(30)]
        public virtual extern string FilterReports([In, MarshalAs(UnmanagedType.BStr)] string sFilter);
    }

    /// <summary>
    /// The class body declares only the enumeration member, and items reached through it come back
    /// as objects for the caller to cast.
    /// </summary>
    [ComImport, Guid("25E03FA5-D4DF-46D9-9B52-D1997B6667EA"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class RepositoriesClass : IRepositories, Repositories, IEnumerable
    {
        /// <summary>
        /// Follows the same DISPID_NEWENUM pattern as ReportEnginesClass.GetEnumerator, so foreach
        /// over a RepositoriesClass instance steps through COM's IEnumVARIANT.
        /// </summary>
        [TypeLibFunc(TypeLibFuncFlags.FHidden), DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern IEnumerator GetEnumerator();
    }
}
