/*
 * Declares a COM dispatch interface that managed code uses to call a spreadsheet report object for
 * mode switches, edit and extension rectangles, object registration, pick-list documents,
 * plain-formula expansion, and report load and save. The interface keeps no state: whatever the
 * calls share lives in the COM object, and any required order between them is enforced there. Each
 * call is routed through IDispatch.Invoke by its DispId. Only the numbers, not the method names or
 * their order, have to agree with the object. Arguments are converted to VARIANTs on the way in
 * and converted back on the way out.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace EvroLix.InteropSpreadsheet
{
	/// <summary>
	/// Casting a runtime-callable wrapper to this interface queries the object for the GUID below
	/// and throws InvalidCastException if the object does not support it. InterfaceIsIDispatch
	/// sends every member through IDispatch.Invoke. The TypeLibType flags only mark the interface
	/// as hidden and dispatchable in type information and do not change how calls are made.
	/// </summary>
	[ComImport]
	[TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
	[Guid("DC481C0C-AD3F-4bda-83A4-0938F682681C")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IAdaptOlap
	{
		/// <summary>
		/// InternalCall means the runtime supplies the body, so each call is forwarded to the COM
		/// object. The string is marshaled as a BSTR. The int that comes back is the object's
		/// result value, and its meaning is defined by the object.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(2)]
		int OnStringHierarchyDeleting([MarshalAs(UnmanagedType.BStr)] [In] string sHierarchy);
		/// <summary>
		/// The Range argument crosses as an interface pointer. TypeLibFunc FHidden only hides the
		/// method from type-library browsers, and it stays callable by its DispId.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(3)]
		bool IsFormulaWithDBWriteback([MarshalAs(UnmanagedType.Interface)] [In] Range Range);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(4)]
		bool IsInViewMode();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(5)]
		int ChangeMode();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(7)]
		bool GetIsInTestMode();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(8)]
		bool SetIsInTestMode([In] bool bNewValue);
		/// <summary>
		/// Arguments are sent by position in declaration order. Reordering the four bool parameters
		/// here would silently change which setting each value reaches, and call sites that pass
		/// literals would still compile.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(9)]
		bool SetOlapParams([In] bool bCalcActions, [In] bool bCalcManually, [In] bool bCalcVisibleArea, [In] bool bImmediateWriteback, [In] int WritebackBehavior);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(10)]
		bool SetZ1S1ReferenceMode([In] bool fOn);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(11)]
		void SetCalcManually([In] bool fManually);
		/// <summary>
		/// The last two arguments go by reference in both directions: the caller's current zoom
		/// values go in, and whatever the object writes replaces them on return. hDC and the other
		/// handle-like values are plain 32-bit ints and are passed unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(12)]
		bool PaintViewPreview([In] int hDC, [In] int lNumExpandedElems, [In] int lSizeX, [In] int lSizeY, [In, Out] ref int plZoomNumerator, [In, Out] ref int plZoomDenumerator);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(13)]
		bool UpdateUI([In] int pCmdUI);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(14)]
		bool IsModified();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(15)]
		void SetEditRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(16)]
		void RemoveEditRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(17)]
		bool HasEditRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(18)]
		void FillROCAssistent([In] int pROCAssistentInfo, [In] int xCoorFormulaCell, [In] int yCoorFormulaCell);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(19)]
		void InsertHyperBlock([MarshalAs(UnmanagedType.BStr)] [In] string pList, [In] bool bNewValue);
		/// <summary>
		/// pObject and ptrRecalcObj are declared as int, so they cross as 32-bit integers with no
		/// conversion. RegisterObjectOnCurrentPage at DispId 24 has the same parameter shape.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(21)]
		void RegisterObject([MarshalAs(UnmanagedType.BStr)] [In] string UniqueIndex, [In] int pObject, [MarshalAs(UnmanagedType.BStr)] [In] string pNameOfNameProp, [In] int ptrRecalcObj);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(22)]
		void UnregisterObject([MarshalAs(UnmanagedType.BStr)] [In] string UniqueIndex);
		/// <summary>
		/// The object returns a BSTR inside the result variant, and the marshaler turns it into a
		/// managed string.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(23)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string NewObjectIDOnCurrentPage();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(24)]
		void RegisterObjectOnCurrentPage([MarshalAs(UnmanagedType.BStr)] [In] string UniqueIndex, [In] int pObject, [MarshalAs(UnmanagedType.BStr)] [In] string pNameOfNameProp, [In] int ptrRecalcObj);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(25)]
		void UnregisterObjectOnCurrentPage([MarshalAs(UnmanagedType.BStr)] [In] string UniqueIndex);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(26)]
		void AddExtensionRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(27)]
		void RemoveExtensionRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(28)]
		bool ExtensionRectSelected();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(29)]
		bool HasExtensionRects();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(30)]
		void RemoveAllExtensionRects();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(31)]
		void AddVerticalNonExtensionRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(32)]
		void RemoveVerticalNonExtensionRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(33)]
		bool VerticalNonExtensionRectSelected();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(34)]
		bool HasVerticalNonExtensionRects();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(35)]
		void RemoveAllVerticalNonExtensionRects();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(36)]
		void AddHorizontalNonExtensionRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(37)]
		void RemoveHorizontalNonExtensionRect();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(38)]
		bool HorizontalNonExtensionRectSelected();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(39)]
		bool HasHorizontalNonExtensionRects();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(40)]
		void RemoveAllHorizontalNonExtensionRects();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(41)]
		bool UpdateIDs([In] int pObjectContextIDUpdater);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(42)]
		void SetModified([In] bool bNewValue);
		/// <summary>
		/// MarshalAs Struct on an object return means a VARIANT. The marshaler converts whatever
		/// variant type the object returns, such as a number, string, array or COM object, into the
		/// matching managed value, so callers have to check the runtime type before casting.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(43)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetActiveCellsFormulaParams([MarshalAs(UnmanagedType.Interface)] [In] Range Range);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(44)]
		void SearchPreferedCube([In] int pSearchPreferedCubeObject, [In] int xCoorFormulaCell, [In] int yCoorFormulaCell);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(45)]
		bool SetAutoExecuteReport([In] bool fNewValue);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(46)]
		void SetHyperblockElements([In] bool fViewPage);
		/// <summary>
		/// All four coordinates go by reference, so each argument must be a variable. After the
		/// call, each holds whatever the object left there.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(47)]
		bool GetSelectionRect(ref int Top, ref int Left, ref int Bottom, ref int Right);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(48)]
		void SetJumpMarkMode([In] int NewMode);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(49)]
		int GetJumpMarkMode();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(50)]
		void SetDrillDownLevel([In] int NewMode);
		/// <summary>
		/// Formula is an in and out BSTR: the caller's string goes in and is replaced by the one
		/// the object writes back. A null string crosses as a null BSTR.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(51)]
		bool GetActiveCellsFormula([MarshalAs(UnmanagedType.BStr)] ref string Formula);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(52)]
		void ReuseCurrentDrillDownStates();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(53)]
		int ShowFontNotAvailableBox([In] int fNewValue);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(54)]
		int AnyFontNotAvailable();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(55)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetRelationalHyperblocks();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(56)]
		void PrepareReportDestruction();
		/// <summary>
		/// fNewValue is an int rather than a bool, so callers pass an int and it reaches the object
		/// unchanged. SetRecalcReportAfterWriteback and SetCalcJumps take their value the same way.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(57)]
		void SetRecalcAllCells([In] int fNewValue);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(58)]
		void SetRecalcReportAfterWriteback([In] int fNewValue);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(59)]
		int SaveActiveEdit();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(60)]
		int CreateListFromPlainFormula([In] int X, [In] int Y, [In] int expandAll);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(61)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetElementsOfPlainFormulaAsSaveArry([In] int X, [In] int Y);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(62)]
		int ExpandElementOfPlainFormula([In] int X, [In] int Y, [In] int Id);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(63)]
		int CollapseElementOfPlainFormula([In] int X, [In] int Y, [In] int Id);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(64)]
		void SetNewPlainFormula([In] int X, [In] int Y, [In] int Id);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(65)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetOnlyExpandedElementsOfPlainFormulaAsSaveArry([In] int X, [In] int Y);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(66)]
		bool UnSelectObjects();
		/// <summary>
		/// The two ints are by-reference arguments that the object can overwrite, and the int
		/// result is returned separately from them. GetFixedSplitterVertical follows the same
		/// pattern.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(67)]
		int GetFixedSplitterHorizontal(ref int lTop, ref int lBottom);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(68)]
		int GetFixedSplitterVertical(ref int lLeft, ref int lRight);
		/// <summary>
		/// This interface declares no member for DispIds 1, 6, 20, 69 or 99, so those numbers
		/// cannot be reached through it. Giving one of them to a new member only works if the
		/// object implements that number.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(70)]
		void SetViewParams();
		/// <summary>
		/// The pick-list members from here through DispId 85 each take bsName as their first
		/// argument. The one exception is OvPickListClearAllDocuments, which takes no arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(71)]
		int OvPickListCreateDocument([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [MarshalAs(UnmanagedType.BStr)] [In] string bsListDefinition);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(72)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object OvPickListGetAllElements([MarshalAs(UnmanagedType.BStr)] [In] string bsName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(73)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object OvPickListExpandElementByName([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [MarshalAs(UnmanagedType.BStr)] [In] string sUniqeName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(74)]
		void OvPickListCollapseElementByName([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [MarshalAs(UnmanagedType.BStr)] [In] string sUniqeName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(75)]
		void OvPickListSelectElementByName([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [MarshalAs(UnmanagedType.BStr)] [In] string sUniqeName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(76)]
		void OvPickListDeSelectElementByName([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [MarshalAs(UnmanagedType.BStr)] [In] string sUniqeName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(77)]
		void OvPickListSelectAll([MarshalAs(UnmanagedType.BStr)] [In] string bsName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(78)]
		void OvPickListDeSelectAll([MarshalAs(UnmanagedType.BStr)] [In] string bsName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(79)]
		int OvPickListIsHierarchyInverted([MarshalAs(UnmanagedType.BStr)] [In] string bsName);
		/// <summary>
		/// ascending and sortBy are plain ints whose accepted values are defined by the object. The
		/// interface adds no enum or range check, so any int reaches it, and the same is true of
		/// searchBy in OvPickListSearch.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(80)]
		void OvPickListSort([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [In] int ascending, [In] int sortBy);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(81)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object OvPickListSearch([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [MarshalAs(UnmanagedType.BStr)] [In] string Pattern, [In] int searchBy);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(82)]
		void OvPickListSetPickedElementsInToList([MarshalAs(UnmanagedType.BStr)] [In] string bsName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(83)]
		void OvPickListClearAllDocuments();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(84)]
		void OvPickListCaseSensitive([MarshalAs(UnmanagedType.BStr)] [In] string bsName, [In] int bCaseSensitive);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(85)]
		void OvPickListCancel([MarshalAs(UnmanagedType.BStr)] [In] string bsName);
		/// <summary>
		/// This getter pairs by name with SetAutoExecuteReport at DispId 45, but it is a separate
		/// method with its own DispId rather than a property. Reading and writing are therefore two
		/// distinct Invoke calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(86)]
		bool GetAutoExecuteReport();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(87)]
		void OnListUpdated([MarshalAs(UnmanagedType.BStr)] [In] string sObjectId);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(88)]
		int OnGlobalListDeleting([MarshalAs(UnmanagedType.BStr)] [In] string sListGuid);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(89)]
		int OnGlobalListDeleted([MarshalAs(UnmanagedType.BStr)] [In] string sListGuid, [MarshalAs(UnmanagedType.BStr)] [In] string sXmlList, [In] int listType);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(90)]
		int OnStringHierarchyDeleted([MarshalAs(UnmanagedType.BStr)] [In] string sHierarchyGuid);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(91)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string OvPickListCaption([MarshalAs(UnmanagedType.BStr)] [In] string bsListDefinition);
		/// <summary>
		/// pbInHyperBlock goes by reference, so the object can set the caller's variable in
		/// addition to returning the bool result.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(92)]
		bool RefersToGlobalList([MarshalAs(UnmanagedType.BStr)] [In] string sListGuid, ref bool pbInHyperBlock);
		/// <summary>
		/// pStorage is passed as IUnknown, so any COM object can be given and the receiver must
		/// query it for the interface it needs. A managed object is first wrapped in a COM-callable
		/// wrapper.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(93)]
		bool SaveReportToStream([MarshalAs(UnmanagedType.IUnknown)] [In] object pStorage);
		/// <summary>
		/// pListManager is passed as a raw int, the storage as IUnknown and the two strings as
		/// BSTRs. Like SaveReportToStream, this method is hidden from type-library browsers but
		/// remains callable.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(94)]
		bool LoadReportFromStream([MarshalAs(UnmanagedType.IUnknown)] [In] object pStorage, [In] int pListManager, [MarshalAs(UnmanagedType.BStr)] [In] string sGuid, [MarshalAs(UnmanagedType.BStr)] [In] string sTechName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(95)]
		void SetCalcJumps([In] int fNewValue);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(96)]
		bool ConvertLocalLists();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(97)]
		bool LoadReportFromRepository([In] int pListManager, [MarshalAs(UnmanagedType.BStr)] [In] string sGuid, [MarshalAs(UnmanagedType.BStr)] [In] string sTechName);
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(98)]
		bool ClearCurrentReport();
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(100)]
		bool GenerateNewObjectIDs();
		/// <summary>
		/// The parameter is marshaled as a VARIANT, so a managed array becomes a SAFEARRAY inside
		/// it and a null reference becomes an empty variant.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(101)]
		void SetReportParameters([MarshalAs(UnmanagedType.Struct)] [In] object sarReportParameters);
		/// <summary>
		/// bCanceled goes by reference, so the object can change the caller's bool during the call.
		/// bSaveStyleDefinition is an int rather than a bool and crosses unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[DispId(102)]
		bool SaveReport([In] int bSaveStyleDefinition, ref bool bCanceled);
		// The members the report editor (169) calls; the control is not here, so their DispIds only have to stay clear of the others.
		[DispId(103)]
		int LDBViewMode { get; set; }
		/// <summary>
		/// Both accessors of a property share one DispId: the getter is invoked as a property get
		/// and the setter as a property put, so each property needs only a single number.
		/// CalcManually is a separate member from SetCalcManually at DispId 11 and is reached
		/// through its own DispId.
		/// </summary>
		[DispId(104)]
		bool CalcManually { get; set; }
	}
}
