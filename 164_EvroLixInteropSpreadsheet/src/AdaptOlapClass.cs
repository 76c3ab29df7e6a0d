/*
 * Declares a managed wrapper for a COM class, so that creating an AdaptOlapClass makes the runtime
 * create the registered COM object and each member call goes to that object. No member has a
 * managed body: every method and both properties are extern and are reached through the dispatch
 * IDs they carry. Strings cross as BSTRs, object-typed results arrive as VARIANTs turned into
 * managed objects, and ref parameters carry values the COM side writes back. The managed code
 * keeps no state and enforces no call order, so any ordering rules belong to the COM
 * implementation.
 */
namespace EvroLix.InteropSpreadsheet
{
	using System;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// ComImport with this Guid makes the Guid the CLSID the runtime activates on construction.
	/// FCanCreate marks the class as creatable and FHidden only hides it from type-library
	/// browsers. ClassInterfaceType.None means no class interface is generated, so COM clients
	/// reach these members through the interfaces listed on the class declaration.
	/// </summary>
	[ComImport()]
	[Guid("8FFD4359-62D7-4476-B180-2EF880A3DAAD")]
	[TypeLibType(((short)(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FCanCreate)))]
	[ClassInterface(ClassInterfaceType.None)]
	public class AdaptOlapClass : IAdaptOlap, AdaptOlap
	{
		/// <summary>
		/// Each extern virtual member below works the same way: the runtime forwards the call to
		/// the COM object and converts the arguments and the result. The int result is passed back
		/// unchanged, so its meaning comes entirely from the COM side.
		/// </summary>
		[DispId(2)]
		public extern virtual int OnStringHierarchyDeleting([MarshalAs(UnmanagedType.BStr)] string sHierarchy);
		
		/// <summary>
		/// The Range argument crosses as an interface pointer rather than a copy. FHidden changes
		/// only how the method is listed in the type library, not whether it can be called.
		/// </summary>
		[DispId(3)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool IsFormulaWithDBWriteback([MarshalAs(UnmanagedType.Interface)] Range Range);
		
		[DispId(4)]
		public extern virtual bool IsInViewMode();
		
		[DispId(5)]
		public extern virtual int ChangeMode();

		[DispId(7)]
		public extern virtual bool GetIsInTestMode();

		[DispId(8)]
		public extern virtual bool SetIsInTestMode(bool bNewValue);

		/// <summary>
		/// All five settings travel in a single call by value, and no managed code checks whether
		/// the combination is consistent.
		/// </summary>
		[DispId(9)]
		public extern virtual bool SetOlapParams(bool bCalcActions,
		                                         bool bCalcManually,
		                                         bool bCalcVisibleArea,
		                                         bool bImmediateWriteback,
		                                         int WritebackBehavior);

		[DispId(10)]
		public extern virtual bool SetZ1S1ReferenceMode(bool fOn);

		[DispId(11)]
		public extern virtual void SetCalcManually(bool fManually);

		/// <summary>
		/// Each plain int is a 32-bit value passed as-is. The two ref ints are in/out, so the COM
		/// side can read the current values and overwrite them, and any new values are visible to
		/// the caller after the call returns.
		/// </summary>
		[DispId(12)]
		public extern virtual bool PaintViewPreview(int hDC,
		                                            int lNumExpandedElems,
		                                            int lSizeX,
		                                            int lSizeY,
		                                            ref int plZoomNumerator,
		                                            ref int plZoomDenumerator);

		[DispId(13)]
		public extern virtual bool UpdateUI(int pCmdUI);

		[DispId(14)]
		public extern virtual bool IsModified();

		[DispId(15)]
		public extern virtual void SetEditRect();

		[DispId(16)]
		public extern virtual void RemoveEditRect();

		[DispId(17)]
		public extern virtual bool HasEditRect();

		/// <summary>
		/// The int arguments are passed as raw 32-bit values with no conversion or range check on
		/// the managed side.
		/// </summary>
		[DispId(18)]
		public extern virtual void FillROCAssistent(int pROCAssistentInfo,
		                                            int xCoorFormulaCell,
		                                            int yCoorFormulaCell);

		[DispId(19)]
		public extern virtual void InsertHyperBlock([MarshalAs(UnmanagedType.BStr)] string pList,
		                                            bool bNewValue);

		/// <summary>
		/// UniqueIndex is the only argument UnregisterObject takes, so it is the key the two calls
		/// share. The same holds for the current-page pair at DispIds 24 and 25.
		/// </summary>
		[DispId(21)]
		public extern virtual void RegisterObject([MarshalAs(UnmanagedType.BStr)] string UniqueIndex,
		                                          int pObject,
		                                          [MarshalAs(UnmanagedType.BStr)] string pNameOfNameProp,
		                                          int ptrRecalcObj);

		[DispId(22)]
		public extern virtual void UnregisterObject([MarshalAs(UnmanagedType.BStr)] string UniqueIndex);

		/// <summary>
		/// The BSTR the COM side returns is copied into a managed string, and the interop layer
		/// releases the native string.
		/// </summary>
		[DispId(23)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string NewObjectIDOnCurrentPage();

		[DispId(24)]
		public extern virtual void RegisterObjectOnCurrentPage([MarshalAs(UnmanagedType.BStr)] string UniqueIndex,
		                                                       int pObject,
		                                                       [MarshalAs(UnmanagedType.BStr)] string pNameOfNameProp,
		                                                       int ptrRecalcObj);

		[DispId(25)]
		public extern virtual void UnregisterObjectOnCurrentPage([MarshalAs(UnmanagedType.BStr)] string UniqueIndex);

		[DispId(26)]
		public extern virtual void AddExtensionRect();

		[DispId(27)]
		public extern virtual void RemoveExtensionRect();

		[DispId(28)]
		public extern virtual bool ExtensionRectSelected();

		[DispId(29)]
		public extern virtual bool HasExtensionRects();

		[DispId(30)]
		public extern virtual void RemoveAllExtensionRects();

		[DispId(31)]
		public extern virtual void AddVerticalNonExtensionRect();

		[DispId(32)]
		public extern virtual void RemoveVerticalNonExtensionRect();

		[DispId(33)]
		public extern virtual bool VerticalNonExtensionRectSelected();

		[DispId(34)]
		public extern virtual bool HasVerticalNonExtensionRects();

		[DispId(35)]
		public extern virtual void RemoveAllVerticalNonExtensionRects();

		[DispId(36)]
		public extern virtual void AddHorizontalNonExtensionRect();

		[DispId(37)]
		public extern virtual void RemoveHorizontalNonExtensionRect();

		[DispId(38)]
		public extern virtual bool HorizontalNonExtensionRectSelected();

		[DispId(39)]
		public extern virtual bool HasHorizontalNonExtensionRects();

		[DispId(40)]
		public extern virtual void RemoveAllHorizontalNonExtensionRects();

		[DispId(41)]
		public extern virtual bool UpdateIDs(int pObjectContextIDUpdater);

		[DispId(42)]
		public extern virtual void SetModified(bool bNewValue);

		/// <summary>
		/// UnmanagedType.Struct means the result comes back as a VARIANT and is converted to
		/// whatever managed type it holds, so callers must check the runtime type before casting.
		/// </summary>
		[DispId(43)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual System.Object GetActiveCellsFormulaParams([MarshalAs(UnmanagedType.Interface)] Range Range);

		[DispId(44)]
		public extern virtual void SearchPreferedCube(int pSearchPreferedCubeObject,
		                                              int xCoorFormulaCell,
		                                              int yCoorFormulaCell);

		[DispId(45)]
		public extern virtual bool SetAutoExecuteReport(bool fNewValue);

		[DispId(46)]
		public extern virtual void SetHyperblockElements(bool fViewPage);

		/// <summary>
		/// The four ref ints act as output slots for the rectangle edges, and the bool result is
		/// returned separately from them.
		/// </summary>
		[DispId(47)]
		public extern virtual bool GetSelectionRect(ref int Top,
		                                            ref int Left,
		                                            ref int Bottom,
		                                            ref int Right);

		[DispId(48)]
		public extern virtual void SetJumpMarkMode(int NewMode);

		[DispId(49)]
		public extern virtual int GetJumpMarkMode();

		[DispId(50)]
		public extern virtual void SetDrillDownLevel(int NewMode);

		/// <summary>
		/// Because the string is passed by ref as a BSTR, the COM side may replace it, and the
		/// caller then sees a new managed string in Formula.
		/// </summary>
		[DispId(51)]
		public extern virtual bool GetActiveCellsFormula([MarshalAs(UnmanagedType.BStr)] ref string Formula);

		[DispId(52)]
		public extern virtual void ReuseCurrentDrillDownStates();

		[DispId(53)]
		public extern virtual int ShowFontNotAvailableBox(int fNewValue);

		[DispId(54)]
		public extern virtual int AnyFontNotAvailable();

		/// <summary>
		/// The VARIANT result is unpacked into an object. If it holds a SAFEARRAY, it arrives as a
		/// System.Array.
		/// </summary>
		[DispId(55)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual System.Object GetRelationalHyperblocks();

		[DispId(56)]
		public extern virtual void PrepareReportDestruction();

		[DispId(57)]
		public extern virtual void SetRecalcAllCells(int fNewValue);

		[DispId(58)]
		public extern virtual void SetRecalcReportAfterWriteback(int fNewValue);

		[DispId(59)]
		public extern virtual int SaveActiveEdit();

		[DispId(60)]
		public extern virtual int CreateListFromPlainFormula(int X,
		                                                     int Y,
		                                                     int expandAll);

		/// <summary>
		/// As with the other Struct returns, a SAFEARRAY inside the VARIANT surfaces as a managed
		/// array whose element type depends on what the COM side stored.
		/// </summary>
		[DispId(61)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual System.Object GetElementsOfPlainFormulaAsSaveArry(int X,
		                                                                         int Y);

		[DispId(62)]
		public extern virtual int ExpandElementOfPlainFormula(int X,
		                                                      int Y,
		                                                      int Id);

		[DispId(63)]
		public extern virtual int CollapseElementOfPlainFormula(int X,
		                                                        int Y,
		                                                        int Id);

		[DispId(64)]
		public extern virtual void SetNewPlainFormula(int X,
		                                              int Y,
		                                              int Id);

		[DispId(65)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual System.Object GetOnlyExpandedElementsOfPlainFormulaAsSaveArry(int X,
		                                                                                    int Y);

		[DispId(66)]
		public extern virtual bool UnSelectObjects();

		[DispId(67)]
		public extern virtual int GetFixedSplitterHorizontal(ref int lTop,
		                                                     ref int lBottom);

		[DispId(68)]
		public extern virtual int GetFixedSplitterVertical(ref int lLeft,
		                                                   ref int lRight);

		[DispId(70)]
		public extern virtual void SetViewParams();

		/// <summary>
		/// Every OvPickList member from DispId 71 through 85 except ClearAllDocuments takes bsName
		/// as its first argument, so each call names the pick list it acts on.
		/// </summary>
		[DispId(71)]
		public extern virtual int OvPickListCreateDocument([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                   [MarshalAs(UnmanagedType.BStr)] string bsListDefinition);

		[DispId(72)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual System.Object OvPickListGetAllElements([MarshalAs(UnmanagedType.BStr)] string bsName);

		/// <summary>
		/// The attribute order differs from the neighbouring members, but attribute order has no
		/// effect on the marshalling.
		/// </summary>
		[return: MarshalAs(UnmanagedType.Struct)]
		[DispId(73)]
		public extern virtual System.Object OvPickListExpandElementByName([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                                  [MarshalAs(UnmanagedType.BStr)] string sUniqeName);

		[DispId(74)]
		public extern virtual void OvPickListCollapseElementByName([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                           [MarshalAs(UnmanagedType.BStr)] string sUniqeName);

		[DispId(75)]
		public extern virtual void OvPickListSelectElementByName([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                         [MarshalAs(UnmanagedType.BStr)] string sUniqeName);

		[DispId(76)]
		public extern virtual void OvPickListDeSelectElementByName([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                           [MarshalAs(UnmanagedType.BStr)] string sUniqeName);
    	
		[DispId(77)]
		public extern virtual void OvPickListSelectAll([MarshalAs(UnmanagedType.BStr)] string bsName);

		[DispId(78)]
		public extern virtual void OvPickListDeSelectAll([MarshalAs(UnmanagedType.BStr)] string bsName);

		[DispId(79)]
		public extern virtual int OvPickListIsHierarchyInverted([MarshalAs(UnmanagedType.BStr)] string bsName);

		[DispId(80)]
		public extern virtual void OvPickListSort([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                          int ascending,
		                                          int sortBy);

		/// <summary>
		/// Pattern and searchBy are passed as given, and the matches come back as a
		/// VARIANT-converted object.
		/// </summary>
		[DispId(81)]
		[return: MarshalAs(UnmanagedType.Struct)]
		public extern virtual System.Object OvPickListSearch([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                     [MarshalAs(UnmanagedType.BStr)] string Pattern,
		                                                     int searchBy);

		[DispId(82)]
		public extern virtual void OvPickListSetPickedElementsInToList([MarshalAs(UnmanagedType.BStr)] string bsName);

		[DispId(83)]
		public extern virtual void OvPickListClearAllDocuments();

		[DispId(84)]
		public extern virtual void OvPickListCaseSensitive([MarshalAs(UnmanagedType.BStr)] string bsName,
		                                                   int bCaseSensitive);

		[DispId(85)]
		public extern virtual void OvPickListCancel([MarshalAs(UnmanagedType.BStr)] string bsName);

		[DispId(86)]
		public extern virtual bool GetAutoExecuteReport();

		[DispId(87)]
		public extern virtual void OnListUpdated([MarshalAs(UnmanagedType.BStr)] string sObjectId);

		/// <summary>
		/// The list identifier crosses as a BSTR, and the int result is passed back without
		/// interpretation.
		/// </summary>
		[DispId(88)]
		public extern virtual int OnGlobalListDeleting([MarshalAs(UnmanagedType.BStr)] string sListGuid);

		[DispId(89)]
		public extern virtual int OnGlobalListDeleted([MarshalAs(UnmanagedType.BStr)] string sListGuid,
		                                              [MarshalAs(UnmanagedType.BStr)] string sXmlList,
		                                              int listType);

		[DispId(90)]
		public extern virtual int OnStringHierarchyDeleted([MarshalAs(UnmanagedType.BStr)] string sHierarchyGuid);

		[DispId(91)]
		[return: MarshalAs(UnmanagedType.BStr)]
		public extern virtual string OvPickListCaption([MarshalAs(UnmanagedType.BStr)] string bsListDefinition);

		/// <summary>
		/// Two results come back from this call: the bool return value and pbInHyperBlock, which
		/// the COM side can overwrite through the ref parameter.
		/// </summary>
		[DispId(92)]
		public extern virtual bool RefersToGlobalList([MarshalAs(UnmanagedType.BStr)] string sListGuid,
		                                              ref bool pbInHyperBlock);

		/// <summary>
		/// The storage object is passed as its IUnknown pointer, so the COM side works on the
		/// caller's live object rather than a copy.
		/// </summary>
		[DispId(93)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool SaveReportToStream([MarshalAs(UnmanagedType.IUnknown)] object pStorage);

		/// <summary>
		/// Both strings cross as BSTRs, while pListManager is a raw 32-bit int.
		/// </summary>
		[DispId(94)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool LoadReportFromStream([MarshalAs(UnmanagedType.IUnknown)] object pStorage,
		                                                int pListManager,
		                                                [MarshalAs(UnmanagedType.BStr)] string sGuid,
		                                                [MarshalAs(UnmanagedType.BStr)] string sTechName);

		[DispId(95)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual void SetCalcJumps(int fNewValue);

		[DispId(96)]
		public extern virtual bool ConvertLocalLists();

		[DispId(97)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool LoadReportFromRepository(int pListManager,
		                                                    [MarshalAs(UnmanagedType.BStr)] string sGuid,
		                                                    [MarshalAs(UnmanagedType.BStr)] string sTechName);

		[DispId(98)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool ClearCurrentReport();

		[DispId(100)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool GenerateNewObjectIDs();


		/// <summary>
		/// The argument is marshalled into a VARIANT on the way in, so its managed type decides
		/// which VARIANT type the COM side receives.
		/// </summary>
		[DispId(101)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual void SetReportParameters([MarshalAs(UnmanagedType.Struct)] object sarReportParameters);


		/// <summary>
		/// bCanceled is passed by ref, so after the call it can hold a value the COM side set,
		/// separate from the bool result.
		/// </summary>
		[DispId(102)]
		[TypeLibFunc(TypeLibFuncFlags.FHidden)]
		public extern virtual bool SaveReport(int bSaveStyleDefinition, ref bool bCanceled);
		// The members the report editor (169) calls.
		[global::System.Runtime.InteropServices.DispIdAttribute(103)]
		public virtual extern int LDBViewMode { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
		/// <summary>
		/// Both accessors are InternalCall, so the runtime supplies them and routes the get and the
		/// set through DispId 104 on the COM object.
		/// </summary>
		[global::System.Runtime.InteropServices.DispIdAttribute(104)]
		public virtual extern bool CalcManually { [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] get; [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)] set; }
	}
}
