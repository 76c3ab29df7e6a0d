internal partial class Module1 {
	/// <summary>
	/// Maps each listed OutputCellValue member to the object-model member of the same name; nine
	/// members are listed. Any other value trips Debug.Assert. Debug.Assert is compiled out when
	/// DEBUG is not defined, so in such builds an unlisted value, including one added to the enum
	/// later, quietly becomes cPh_NY.
	/// </summary>
	internal static EvroLix.ObjectModel.EOutputCellValue ToObjectModelCellValue(OutputCellValue.EOutputCellValue  value) {
			switch(value)
		{
		case(OutputCellValue.EOutputCellValue.cPh):
			return(EvroLix.ObjectModel.EOutputCellValue.cPh);
		case(OutputCellValue.EOutputCellValue.cPl):
			return(EvroLix.ObjectModel.EOutputCellValue.cPl);
		case(OutputCellValue.EOutputCellValue.cPhc):
			return(EvroLix.ObjectModel.EOutputCellValue.cPhc);
		case(OutputCellValue.EOutputCellValue.cPlc):
			return(EvroLix.ObjectModel.EOutputCellValue.cPlc);
		case(OutputCellValue.EOutputCellValue.cO):
			return(EvroLix.ObjectModel.EOutputCellValue.cO);
		case(OutputCellValue.EOutputCellValue.cOc):
			return(EvroLix.ObjectModel.EOutputCellValue.cOc);
		case(OutputCellValue.EOutputCellValue.cOders):
			return(EvroLix.ObjectModel.EOutputCellValue.cOders);
		case(OutputCellValue.EOutputCellValue.cPh_NY):
			return(EvroLix.ObjectModel.EOutputCellValue.cPh_NY);
		case (OutputCellValue.EOutputCellValue.cPhc_NY):
			return (EvroLix.ObjectModel.EOutputCellValue.cPhc_NY);
		default:
			System.Diagnostics.Debug.Assert(false);
			return(EvroLix.ObjectModel.EOutputCellValue.cPh_NY);
		
		}
	}

	/// <summary>
	/// Does the reverse of ToObjectModelCellValue, using the same nine name-for-name pairs and the
	/// same assert-then-cPh_NY fallback. A listed value survives a round trip unchanged, for
	/// example cOc maps to cOc and back to cOc.
	/// </summary>
	internal static OutputCellValue.EOutputCellValue FromObjectModelCellValue(EvroLix.ObjectModel.EOutputCellValue  value) {
		
		switch(value)
		{
		case(EvroLix.ObjectModel.EOutputCellValue.cPh):
			return(OutputCellValue.EOutputCellValue.cPh);
		case(EvroLix.ObjectModel.EOutputCellValue.cPl):
			return(OutputCellValue.EOutputCellValue.cPl);
		case(EvroLix.ObjectModel.EOutputCellValue.cPhc):
			return(OutputCellValue.EOutputCellValue.cPhc);
		case(EvroLix.ObjectModel.EOutputCellValue.cPlc):
			return(OutputCellValue.EOutputCellValue.cPlc);
		case(EvroLix.ObjectModel.EOutputCellValue.cO):
			return(OutputCellValue.EOutputCellValue.cO);
		case(EvroLix.ObjectModel.EOutputCellValue.cOc):
			return(OutputCellValue.EOutputCellValue.cOc);
		case(EvroLix.ObjectModel.EOutputCellValue.cOders):
			return(OutputCellValue.EOutputCellValue.cOders);
		case (EvroLix.ObjectModel.EOutputCellValue.cPh_NY):
			return (OutputCellValue.EOutputCellValue.cPh_NY);
		case (EvroLix.ObjectModel.EOutputCellValue.cPhc_NY):
			return (OutputCellValue.EOutputCellValue.cPhc_NY);
		default:
			System.Diagnostics.Debug.Assert(false);
			return(OutputCellValue.EOutputCellValue.cPh_NY);
		}
	}

	// Translation between CDecisionViewImport::Container pointer and DecisionViewImport class

	internal static unsafe EvroLix.DecisionView.DecisionViewImport GetDecisionViewImport (CDecisionViewImportContainer * self)  {
			// The container pointer is passed on as the handle slot itself, so its first word is
			// read as the GCHandle value.
			return DecisionViewImportRootGet((od*)(self));
	}

	/// <summary>
	/// The first word of self holds a pointer to the handle slot, and that slot resolves to the
	/// managed DecisionViewImport.
	/// </summary>
	internal static unsafe bool ImportViewDefinition(CDecisionViewImport*  self, ATL.cu* sViewDefinition) {

		// new string copies the null-terminated characters that fcw returns, so the managed XML
		// text does not depend on the native buffer after this call. The method returns
		// ImportXML's result.
		return DecisionViewImportRootGet((od*)(*((int*)(self)))).ImportXML(new string(fcw((ATL.iy*)(sViewDefinition))));
	}

	/// <summary>
	/// Uses the same two-step indirection as ImportViewDefinition and then reads the
	/// NeededOlapBlocksCount property of the resolved object.
	/// </summary>
	internal static unsafe int GetNeededOlapBlocksCount(CDecisionViewImport*  self) {

		return DecisionViewImportRootGet((od*)(*((int*)(self)))).NeededOlapBlocksCount;

	}

	/// <summary>
	/// Uses the same indirection and reads NeededDrawListViewsCount. It throws
	/// NullReferenceException if no import object has been assigned to the slot.
	/// </summary>
	internal static unsafe int GetNeededDrawListViewsCount(CDecisionViewImport*  self) {

		return DecisionViewImportRootGet((od*)(*((int*)(self)))).NeededDrawListViewsCount;

	}
	
	/// <summary>
	/// Prepares a slot by allocating a GCHandle with a null target and writing its value into the
	/// first 32-bit word of self. Assign can then set the object and Get can read it without a new
	/// allocation. Each Create needs a matching DecisionViewImportRootFree, because the
	/// handle-table entry stays in use until it is freed.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe od * DecisionViewImportRootCreate(od * self) {
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}
	/// <summary>
	/// Reads the stored handle value back and frees it. If the word is zero, for example after an
	/// earlier Free, the cast to GCHandle throws InvalidOperationException.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical()]
	internal static unsafe void DecisionViewImportRootFree(od * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		// The word is zeroed after Free so the slot reads as empty instead of holding a released
		// handle value.
		gch.Free();
		*((int*)(self)) = 0;
	}
	/// <summary>
	/// Changes the target of the existing handle in place and leaves the stored handle value as it
	/// is. While the handle holds t, the garbage collector will not collect it. Passing null
	/// releases that reference.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical()]
	internal static unsafe od * DecisionViewImportRootAssign(od* self, EvroLix.DecisionView.DecisionViewImport t) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = t;
		return self;
	}

	/// <summary>
	/// Casts the handle's target to DecisionViewImport. It returns null when nothing has been
	/// assigned, because Create allocated the handle with a null target.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe EvroLix.DecisionView.DecisionViewImport DecisionViewImportRootGet(od* self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (EvroLix.DecisionView.DecisionViewImport)(gch.Target);
	}

	/// <summary>
	/// The word at offset 4 of the tree is its head node pointer, and the end iterator is bound to
	/// that head node. fbk then receives the iterator and the tree.
	/// </summary>
	internal static unsafe std.og * TreeEnd(std.of * self, std.og * result) {
		*((int*) (result)) = *((int*)((int)(self)+4));
		fbk((std._Iterator_base0*) (result), (void*) (self));
		return(result);
	}
	/// <summary>
	/// Sets the node word to zero, which binds the iterator to no node. ConstIteratorEquals reports
	/// two such words as equal.
	/// </summary>
	internal static unsafe std.og * IteratorInit(std.og * self) {
		*((int*) (self)) = 0;
		return(self);
	}
	/// <summary>
	/// The stored value begins 12 bytes into a node, after the three pointer words at offsets 0, 4
	/// and 8 that NodeLeft, NodeParent and NodeRight return.
	/// </summary>
	internal static unsafe std.oi* IteratorValue(std.og * self) {
		return (std.oi*)(*((int*) (self))+12);
	}
	/// <summary>
	/// Compares only the first word of each iterator, which is the node pointer. Nothing else in
	/// the iterator is examined.
	/// </summary>
	internal static unsafe bool ConstIteratorNotEquals(std.oj * self, std.oj * _Right) {			
		return(!(*((int*) (self))==*((int*) (_Right))));
	}
	/// <summary>
	/// Frees the subtree under _Rootnode. Each pass recursively erases the right subtree at offset
	/// 8, remembers the left child at offset 0, and releases the current node. The value at offset
	/// 12 goes through fie and fif, and the node itself goes back through fid. So the recursion
	/// follows right links while left links are walked in the loop.
	/// </summary>
	internal static unsafe void TreeErase(std.of  * self, std.pe.  _Node * _Rootnode) {
		std.pe._Node  * next = _Rootnode;
		std.of *nodeAllocator;
		std.of *sizeField;
		// A nonzero byte at offset 85 is the flag NodeIsNil points at. When that flag is set on
		// _Rootnode, nothing is freed. The same test on next ends the loop.
		if(*((sbyte*)((int)(_Rootnode)+85))==0)  {
			sizeField=(std.of *)((int)(self)+13);
			nodeAllocator=(std.of *)((int)(self)+12);
			do {
			
				TreeErase((std.of  *) (self), ((std.pe._Node *) (*((int*)((int)(next)+8)))));
				
				// The left link is read into next before fid releases the node below, so the walk
				// never reads a freed node.
				next=(std.pe._Node *) (*((int*) (next)));
				fif((std.pl*) (sizeField), fie((std.oi *) (((int)(_Rootnode)+12))));
				
				fid((std.ph *) (nodeAllocator), (std.pe._Node * ) (_Rootnode), 1u);
			
				_Rootnode=next;
			} while(*((sbyte*)((int)(next)+85))==0);
		}
	}
	/// <summary>
	/// The head node pointer at offset 4 is dereferenced at offset 0, the head's left field.
	/// TreeRoot and TreeRightmost use the head's offsets 4 and 8 instead.
	/// </summary>
	internal static unsafe std.pe._Node** TreeLeftmost(std.of * self) {
		return *((std.pe._Node ***) ((int)(self)+4));
	}
	/// <summary>
	/// Returns the address of the head node's field at offset 8, which is the field NodeRight reads
	/// on any node.
	/// </summary>
	internal static unsafe std.pe._Node** TreeRightmost(std.of * self) {
		return (std.pe._Node**)(*((int*) ((int)(self)+4))+8);
	}
	/// <summary>
	/// Returns the address of the head node's field at offset 4, which is the field NodeParent
	/// reads.
	/// </summary>
	internal static unsafe std.pe._Node** TreeRoot(std.of * self) {
		return (std.pe._Node**)(*((int*) ((int)(self)+4))+4);
	}
	/// <summary>
	/// Stores _Pnode in the iterator's first word, the word IteratorValue, IteratorDereference and
	/// the comparisons read, and then registers the iterator with _Plist through fbk.
	/// </summary>
	internal static unsafe std.og * IteratorInit(std.og * self, std.pe._Node* _Pnode, std.pg * _Plist) {
		*((std.pe._Node **) (self))=_Pnode;

	
		fbk((std._Iterator_base0 *) (self), (void*) (_Plist));
		return(self);
	}
	
	
	/// <summary>
	/// Returns the same address as IteratorValue, the node pointer plus 12.
	/// </summary>
	internal static unsafe std.oi* IteratorDereference(std.og * self) {
		return (std.oi*)(*((int*) (self))+12);
	}
	/// <summary>
	/// Moves the node word in place through czm and returns self, so calls can be chained.
	/// </summary>
	internal static unsafe std.og * IteratorAdvance(std.og * self) {
		czm((std.pi*) (self));
		return(self);
	}
	internal static unsafe std.oj * ConstIteratorInit(std.oj * self) {
		*((std.pe._Node **) (self))=null;
		return(self);
	}
	internal static unsafe bool ConstIteratorEquals(std.oj * self, std.oj * _Right) {
		return(*((int*) (self))==*((int*) (_Right)));
	}
		
	/// <summary>
	/// Returns the address of the byte rather than its value, so callers can both test and set it.
	/// NodeColor does the same for the byte at offset 84, just before this one.
	/// </summary>
	internal static unsafe sbyte* NodeIsNil(std.pe._Node* _Pnode) {
		return ((sbyte *) (_Pnode))+85;
	}
	internal static unsafe std.pe._Node** NodeLeft(std.pe._Node * _Pnode) {
		return ((std.pe._Node** ) (_Pnode));
	}

	internal static unsafe std.pe._Node** NodeParent(std.pe._Node*  _Pnode) {
		return ((std.pe._Node**) ((int)(_Pnode)+4));
	}
	internal static unsafe std.pe._Node** NodeRight(std.pe._Node * _Pnode) {
		return ((std.pe._Node** ) ((int)(_Pnode)+8));
	}
	internal static unsafe std.oi* NodeValue(std.pe._Node * _Pnode) {
		return ((std.oi*) ((int)(_Pnode)+12));
	}
	/// <summary>
	/// Has the same layout and steps as the mutable IteratorInit, so either iterator form can be
	/// compared through its first word.
	/// </summary>
	internal static unsafe std.oj * ConstIteratorInit(std.oj * self, std.pe._Node* _Pnode, std.pg * _Plist) {
		*((std.pe._Node **) (self))=_Pnode;
	
		fbk((std._Iterator_base0*) (self), (void*) (_Plist));
		return(self);
	}
	
	

	/// <summary>
	/// Computes node plus 12, the offset NodeValue uses.
	/// </summary>
	internal static unsafe std.oi* ConstIteratorValue(std.oj * self) {
		return (std.oi*)(*((int*) (self))+12);
	}

	internal static unsafe std.oj * ConstIteratorAdvance(std.oj * self) {
		czm((std.pi *) (self));
		return(self);
	}
	/// <summary>
	/// Clears the node word only. No list registration takes place, unlike the three-argument
	/// overload.
	/// </summary>
	internal static unsafe std.pi * UncheckedIteratorInit(std.pi * self) {
		*((int*) (self))=0;
		return(self);
	}
	internal static unsafe std.pi * UncheckedIteratorInit(std.pi * self, std.pe._Node* _Pnode, std.pg * _Plist) {
		*((std.pe._Node **) (self))=_Pnode;
		fbk((std._Iterator_base0*) (self), (void*) (_Plist));
		return(self);
	}

	/// <summary>
	/// Builds the node first, passing the result of fii on _Val to dab with the tree as owner. czp
	/// then places it with a false flag and fills result, which is returned to the caller.
	/// </summary>
	internal static unsafe std.oh * TreeInsert(std.of * self, std.oh * result, std.nr * _Val) {
		
		czp(self, result, dab((std.pg*) (self), fii(_Val)), false);
		return result;

	}
	
	/// <summary>
	/// The key sits at the start of the stored value, so its address is the node plus 12, the same
	/// address NodeValue returns.
	/// </summary>
	internal static unsafe Dorveren.ct *   NodeKey(std.pe._Node * _Pnode) {
		return (Dorveren.ct *) (((int)_Pnode)+12);
	}
		
	/// <summary>
	/// Steps the node word backward in place through czz, mirroring IteratorAdvance.
	/// </summary>
	internal static unsafe std.og * IteratorRetreat(std.og * self) {
		czz((std.pi*) (self));
		return(self);
	}
	
	
	internal static unsafe std.pe._Node* UncheckedIteratorNode(std.pi* self) {
		return (*((std.pe._Node **) (self)));
	}
	/// <summary>
	/// The count is read through fih at offset 13, the same address TreeErase passes to fif
	/// whenever it releases a node.
	/// </summary>
	internal static unsafe  uint TreeSize(std.of * self) {

		return (fih((((std.pl *) ((int)(self)+13)))));

	}
	
	internal static unsafe sbyte* NodeColor(std.pe._Node* _Pnode) {
		return ((sbyte *) (_Pnode))+84;
	}
	
	internal static unsafe std.oj * ConstIteratorRetreat(std.oj * self) {
		czz((std.pi*) (self));
		return(self);
	}
	
	/// <summary>
	/// The key is the value's first member, so the method returns the same address retyped.
	/// </summary>
	internal static unsafe Dorveren.ct* ValueToKey(std.oi * _Val) {

		return ((Dorveren.ct *) (_Val));
	}
	

	/// <summary>
	/// Takes one node from fik at offset 12, the same address TreeErase hands to fid when it frees
	/// nodes. The new node's left, parent and right words are all set to the word at offset 4 of
	/// self, and the flag bytes at 84 and 85 are both cleared.
	/// </summary>
	internal static unsafe std.pe._Node* TreeBuyHeadNode(std.pg * self) {
		std.pe._Node* ret = fik((std.ph*)(((int)self)+12), 1u);
		*((int*) (ret)) = *((int*) (((int)self) + 4));
		*((int*) (((int)ret)+4)) = *((int*) (((int)self) + 4));
		*((int*) (((int)ret) + 8)) = *((int*) (((int)self) + 4));
		*((sbyte*) (((int)ret) + 84)) = 0;
		*((sbyte*) (((int)ret) + 85)) = 0;
		return((std.pe._Node*) (ret));
	}
		

	
	/// <summary>
	/// Only the member at offset 4 is copied, through fip. Self's first word is left unchanged.
	/// </summary>
	internal static unsafe CDrawManagedControlWrapper* DrawManagedControlWrapperCopy(CDrawManagedControlWrapper * self, CDrawManagedControlWrapper* other) {
		fip(((std.tr1.py *) (((int)self)+4)), ((std.tr1.py *) (((int)other)+4)));
		return(self);
	}
		
			
	/// <summary>
	/// Returns self without reading other.
	/// </summary>
	internal static unsafe IManagedControl* ManagedControlCopy(IManagedControl * self, IManagedControl* other) {
		return(self);
	}
		
	// CEventArgs::CEventArgs
		
	internal static unsafe CEventArgs* EventArgsInit(CEventArgs *self) {
		// Leaves every field unwritten, so the control type is unset until EventArgsSetControlType
		// is called.
		return(self);
	}
	
	/// <summary>
	/// Writes the control type as an int into the first word. The mouse-click and key argument
	/// types keep their own fields at offset 4, after this word.
	/// </summary>
	internal static unsafe void EventArgsSetControlType(CEventArgs * self, TypeOfControl tControl) {
		*((int*)(self)) = (int)tControl;
	}

	// CEventArgsMouseClick::CEventArgsMouseClick
	internal static unsafe CEventArgsMouseClick* MouseClickEventArgsInit(CEventArgsMouseClick* self) {
		return(self);
	}
	
	
	/// <summary>
	/// Writes the flag into the byte at offset 4, after the control-type word.
	/// </summary>
	internal static unsafe void MouseClickEventArgsSetRightClick(CEventArgsMouseClick * self, bool isRightClick) {
		*((bool*)((int)(self)+4)) = isRightClick;
	}

	// CEventArgsKey::CEventArgsKey
	internal static unsafe CEventArgsKey* KeyEventArgsInit(CEventArgsKey *self) {
		return(self);
	}
	
	
	/// <summary>
	/// Writes the key code as an int at offset 4, after the control-type word.
	/// </summary>
	internal static unsafe void KeyEventArgsSetKeyCode(CEventArgsKey * self, int keyCode) {
		*((int*)((int)(self)+4)) = keyCode;
	}

	// CWinFormsControlSite::OnResetSendingEvents
	internal static unsafe void ControlSiteResetSendingEvents(Microsoft.VisualC.MFC.CWinFormsControlSite * self, object sender, System.EventArgs e) {
		// sender and e are not used. Self is moved back 236 bytes before fjf is called, so self
		// must point 236 bytes into the object fjf expects.
		fjf((Microsoft.VisualC.MFC.CWinFormsControlSite*)((int)self-236));
	}

	// CWinFormsControlSite::OnSetSendingEvents
	internal static unsafe void ControlSiteSetSendingEvents(Microsoft.VisualC.MFC.CWinFormsControlSite * self, object sender, System.EventArgs e) {
		// Makes the same 236-byte adjustment as ControlSiteResetSendingEvents, but retypes the
		// result as COleControlSite and calls fje.
		fje((COleControlSite*)((int)self-236));
	}

	// CControlCreationInfoEx::Set(Object^, HandleKind)
	internal static unsafe void ControlCreationInfoSet(Microsoft.VisualC.MFC.CControlCreationInfoEx * self, object p, CControlCreationInfo.HandleKind hk) {
		// Retargets the handle that ControlCreationInfoInit allocated at offset 4 and stores the
		// handle kind as an int in the first word. The call needs Init to have run: after Free the
		// word is zero and the cast throws.
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)((System.IntPtr)(*((int*)((int)self+4))));
		gch.Target = p;
		*((int*)(self)) = (int)hk;
	}
	internal static unsafe void ControlWrapperDestroy(Microsoft.VisualC.MFC.pt* self) {
		// Passes self to fjd as a CWnd.
		fjd((CWnd*)self);
	}
	// CControlCreationInfoEx::CControlCreationInfoEx
	internal static unsafe Microsoft.VisualC.MFC.CControlCreationInfoEx* ControlCreationInfoInit(Microsoft.VisualC.MFC.CControlCreationInfoEx * self) {
		// Runs fjc on the base part first and then allocates a null-target handle into offset 4.
		// Set fills that slot and ControlCreationInfoFree releases it.
		fjc((CControlCreationInfo*)self);
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)((int)self+4)) = (int)gchn;
		return self;
	}
	// CControlCreationInfoEx::~CControlCreationInfoEx
	internal static unsafe void ControlCreationInfoFree(Microsoft.VisualC.MFC.CControlCreationInfoEx* self) {
		// Frees the handle at offset 4 and zeroes the word. A second call then fails on the zero
		// instead of freeing the handle twice.
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)((System.IntPtr)(*((int*)((int)self+4))));
		gch.Free();
		*((int*)((int)self+4)) = 0;
	}
		
	// CNetControlWrapper::GetMessageMap
	internal static unsafe AFX_MSGMAP* NetControlWrapperGetMessageMap(CNetControlWrapper* self) {
		// self is ignored, and the result is whatever dbd returns, retyped.
		return ((AFX_MSGMAP*)dbd());
	}
	
	// CNetControlWrapper::OnSize
	internal static unsafe void NetControlWrapperOnSize(CNetControlWrapper* self, uint nType, int cx, int cy) {
		// Calls fiz on the window first. It then sizes the window found 116 bytes into self to
		// cover 0,0 to cx,cy, passing 1 as the last argument to ddj. The resize is skipped while
		// that window's word at offset 32, the word WndGetSafeHwnd returns, is zero.
		fiz((CWnd*)self);
		CNetControlWrapper* inner = (CNetControlWrapper*)((int)self+116);
		if(inner != null && *((int*)((int)inner+32)) != 0) {
			ddj((CWnd*)inner, 0, 0, cx, cy, 1);
		}
	}
		
	// CManagedControlHolder::SetEventReceiver
	internal static unsafe void ControlHolderSetEventReceiver(CManagedControlHolder * self, IEventReceiver* eventReceiver) {
		// Resolves the DrawableControl held in the handle slot at offset 8 and forwards the
		// receiver. It throws NullReferenceException when no control has been assigned.
		DrawableControlRootArrow((qb*)((int)self+8)).SetEventReceiver(eventReceiver);
	}
		
	// CManagedButtonHolder::OnPaint
	internal static unsafe void ButtonHolderOnPaint(CManagedButtonHolder* self, System.Drawing.Graphics graphics, System.Drawing.Rectangle rectangle) {

		CManagedButtonHolder* buttonHolder = (CManagedButtonHolder*)((int)self+8);
		// Skips all work when the slot at offset 8 holds no control.
		if(null != DrawableControlRootGet((qb*)buttonHolder))
		{
			System.Windows.Forms.PaintEventArgs pe = new System.Windows.Forms.PaintEventArgs(graphics, rectangle);
			DrawableControlRootArrow((qb*)buttonHolder);
			((System.IDisposable)pe).Dispose();
		}
		
	}
		
	internal static unsafe void ButtonHolderSetBounds(CManagedButtonHolder* self, System.Drawing.Point bPoint, System.Drawing.Size bSize) {

			
		// update size / location only if we are initilized
		CManagedButtonHolder* buttonHolder = (CManagedButtonHolder*)((int)self+8);
		// This guard checks the control slot at offset 8, but the window that ddj moves is the one
		// whose pointer is stored at offset 4.
		if(null != DrawableControlRootGet((qb*)buttonHolder))
		{			
			// Passes the point and size as x, y, width and height, with 1 as the last argument.
			ddj((CWnd*)(*((int*)((int)self+4))), bPoint.X, bPoint.Y, bSize.Width, bSize.Height, 1);
			
		}		
	}
	
	
	
		
	// CManagedButtonHolder::ShowButton
	internal static unsafe void ButtonHolderShowButton(CManagedButtonHolder* self, int bShowStatus) {
		
		// Any nonzero bShowStatus counts as true. fiy receives 5 in that case and 0 otherwise,
		// always on the window pointer at offset 4.
		if (bShowStatus != 0)
		{
			fiy((CWnd*)(*((int*)((int)self+4))), 5);
		}
		else	
		{
			fiy((CWnd*)(*((int*)((int)self+4))), 0);
		}
		
		
	}
	

	// CDrawManagedControlWrapper::~CDrawManagedControlWrapper
	internal static unsafe void DrawManagedControlWrapperDestroy(CDrawManagedControlWrapper * self) {
		// Runs fiq on the member at offset 4, the same member DrawManagedControlWrapperCopy fills
		// through fip.
		fiq(((std.tr1.py *) (((int)self)+4)));
	}
		
	internal static unsafe void DrawManagedControlWrapperReadXml(CDrawManagedControlWrapper * self, Dorveren.ct* xmlStream) {
		
	}

	/// <summary>
	/// Allocates a handle with no target, which Assign fills later. The overload that takes t sets
	/// the target during allocation, so no separate Assign is needed.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe qb * DrawableControlRootCreate(qb * self) {
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}

	internal static unsafe qb * DrawableControlRootCreate(qb * self, DrawableControl t) {
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}

	/// <summary>
	/// Frees the handle and zeroes the word. Get or Arrow on the slot afterwards throws on the zero
	/// handle.
	/// </summary>
	[System.Security.SecurityCritical()]
	[System.Diagnostics.DebuggerStepThrough()]
	internal static unsafe void DrawableControlRootFree(qb * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Free();
		*((int*)(self)) = 0;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe qb * DrawableControlRootAssign(qb * self, DrawableControl t) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = t;
		return self;
	}

	/// <summary>
	/// Copies the target, not the handle. Self keeps its own handle, and both slots refer to the
	/// same DrawableControl, so freeing one slot leaves the other usable.
	/// </summary>
	internal static unsafe qb * DrawableControlRootAssign(qb * self, qb * source) {
		DrawableControl control = DrawableControlRootGet(source);
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = control;
		return self;
	}

	/// <summary>
	/// Returns null when nothing has been assigned. Several callers depend on this value as their
	/// "initialized" test.
	/// </summary>
	[System.Security.SecuritySafeCritical()]
	internal static unsafe DrawableControl DrawableControlRootGet(qb * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (DrawableControl)(gch.Target);
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe DrawableControl DrawableControlRootArrow(qb * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (DrawableControl)(gch.Target);
	}

	/// <summary>
	/// Binds the Graphics object when the handle is allocated. GraphicsRootFree releases the handle
	/// and zeroes the word.
	/// </summary>
	internal static unsafe qc * GraphicsRootCreate(qc * self, System.Drawing.Graphics t) {
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(t);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe void GraphicsRootFree(qc * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Free();
		*((int*)(self)) = 0;
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe System.Drawing.Graphics GraphicsRootGet(qc * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (System.Drawing.Graphics)(gch.Target);
	}

	internal static unsafe void RefCountDestroy(std.tr1.qf * self)
	{
		// Passes self to fcv, retyped as the shared ref-count base. The qg overload below does the
		// same.
		fcv((std.tr1._Ref_count_base*)(self));
	}

	internal static unsafe void RefCountDestroy(std.tr1.qg * self) { fcv((std.tr1._Ref_count_base*)(self)); }

	internal static unsafe void WndEnable(CWnd * self) {
		// The word at offset 32 is the window handle, the word WndGetSafeHwnd returns. The Win32
		// EnableWindow call gets 1 to enable, and WndDisable passes 0.
		EnableWindow(*((int*)((int)(self)+32)), 1);
	}

	internal static unsafe void WndDisable(CWnd * self) {
		EnableWindow(*((int*)((int)(self)+32)), 0);
	}

	internal static unsafe void WndDoDataExchange(CWnd * self, CDataExchange * pDX) {
	}

	// CSize::CSize
		
	internal static unsafe CSize * SizeInit(CSize * self, int initCX, int initCY) {
		*((int *) (self)) = initCX;
		*((int *) ((int)(self)+4)) = initCY;
		// Stores cx in the first word and cy in the second, the layout RectSize writes.
		return(self);
	}
		

	// CRect::Size
		
	internal static unsafe CSize * RectSize(CRect * self, CSize * result) {
		*((int *) (result)) = *((int *) ((int)(self)+8))-*((int *) (self));
		*((int *) ((int)(result)+4)) = *((int *) ((int)(self)+12))-*((int *) ((int)(self)+4));
		// Width is right minus left (offsets 8 and 0), and height is bottom minus top (offsets 12
		// and 4). For example, a rectangle of 10,20,110,70 gives 100 by 50. No normalization is
		// done, so an inverted rectangle gives negative sizes.
		return(result);
	}
	

	// CRect::TopLeft
		
	internal static unsafe CPoint * RectTopLeft(CRect * self) {
		// Returns an alias of the first two words, left and top, not a copy, so writes through the
		// result change the rectangle.
		return((CPoint *) (self));
	}

	// CSize::CSize
	internal static unsafe CSize * SizeInit(CSize * self) {
		*((int *) (self)) = 0;
		*((int *) ((int)(self)+4)) = 0;
		// Zeroes both words of the size.
		return(self);
	}
	// CPoint::CPoint
	internal static unsafe CPoint * PointInit(CPoint * self) {
		*((int *) (self)) = 0;
		*((int *) ((int)(self)+4)) = 0;
		// Zeroes both coordinates of the point.
		return(self);
	}
	// CRect::CRect
		
	internal static unsafe CRect * RectInit(CRect * self, tagRECT * srcRect) {
		// Uses the Win32 CopyRect to copy all four edges from srcRect into self.
		CopyRect((tagRECT *) (self), srcRect);
		return(self);
	}

	// CDC::GetSafeHdc
	internal static unsafe HDC__* DcGetSafeHdc(CDC* self)
	{
		// A null self yields a null handle. Otherwise the handle is the word at offset 4.
		int w;
		if(self == null) {
			w = 0;
		}
		else
		{
			w = *(int*)((int)self+4);
		}
		return((HDC__*)w);
	}
		

	// operator new - just reconnect to the crt-heap operator new
	internal static unsafe void* OperatorNew(uint nSize) {
		return(@new(nSize));
	}
		

	// CRect::CRect
	internal static unsafe CRect * RectInit(CRect * self, int l, int t, int r, int b) {
		
		*((int *) (self))=l;
		*((int *) ((int)(self)+4))=t;
		*((int *) ((int)(self)+8))=r;
		*((int *) ((int)(self)+12))=b;
		// Stores left, top, right and bottom at offsets 0, 4, 8 and 12, the layout RectSize,
		// WndMoveWindow and RectToTagRect rely on.
		return(self);
	}
		

	// CRect::operator tagRECT *
		
	internal static unsafe tagRECT * RectToTagRect(CRect * self) {
		// Reinterprets the rectangle in place, which works because its four words are laid out in
		// tagRECT order.
		return((tagRECT *) (self));
	}
	

		
		
	// CWnd::MoveWindow
	internal static unsafe void WndMoveWindow(CWnd * self, tagRECT * lpRect, int bRepaint) {
		// Converts edges to position and size. x is left, y is top, width is right minus left, and
		// height is bottom minus top. For example, 10,20,110,70 becomes 10,20,100,50, which is
		// passed to ddj along with bRepaint.
		int i2=*((int *) ((int)(lpRect)+4));
		int i1=*((int *)(lpRect));
		ddj((CWnd*) (self), i1, i2, *((int *) ((int)(lpRect)+8))-i1, *((int *) ((int)(lpRect)+12))-i2, bRepaint);
	}

	// CWnd::GetSafeHwnd
	internal static unsafe HWND__* WndGetSafeHwnd(CWnd * self) {
		int w;
		if(self == null) {
			w = 0;
		}
		else
		{
			// The window handle is the word at offset 32, the same word WndEnable, WndDisable and
			// WndGetClientRect use.
			w = *((int *) ((int)(self)+32));
		}
		return((HWND__*)w);
	}

	// CWnd::OnSize
	
	internal static unsafe void WndOnSize(CWnd * self, uint nType, int cx, int cy)
	{	
		// nType, cx and cy are ignored, and only fiz is called.
		fiz((CWnd*) (self));
	}
		

	// CWnd::GetClientRect
	internal static unsafe void WndGetClientRect(CWnd * self, tagRECT * lpRect) {
		// Calls the Win32 GetClientRect with the handle at offset 32 and fills lpRect.
		GetClientRect(*((int *) ((int)(self)+32)), lpRect);

	}
		

	// CRect::CRect
	internal static unsafe CRect * RectInit(CRect * self) {
		*((int *) (self))=0;
		*((int *) ((int)(self)+4))=0;
		*((int *) ((int)(self)+8))=0;
		*((int *) ((int)(self)+12))=0;
		// Zeroes all four edges.
		return(self);
	}


	// operator delete - just reconnect to the crt-heap operator delete
	internal static unsafe void OperatorDelete(void* p) {
		delete(p);
	}
		
		
	// CHyperBlockWizardWrapper::~CHyperBlockWizardWrapper
	internal static unsafe void HyperBlockWizardWrapperDestroy(CHyperBlockWizardWrapper * self) {
		// The wrapper's first word holds the container. When it is set, the container's handle is
		// freed before the memory is deleted, and the word is then nulled, so a second call finds
		// null and does nothing.
		HyperBlockWizardContainer * wizard;
		if((wizard = *((HyperBlockWizardContainer * *) (self)))!=null) {
			HyperBlockWizardRootFree((qu *) (wizard));
			delete((void*) (wizard));
		}	
		*((HyperBlockWizardContainer * *) (self)) = null;
	}

	// HyperBlockWizardContainer::`scalar deleting destructor'
	internal static unsafe void * HyperBlockWizardContainerDelete(HyperBlockWizardContainer * self, uint flags) {
		// Frees the handle and then, only when bit 0 of flags is set, deletes the memory. Self is
		// returned in both cases.
		HyperBlockWizardRootFree((qu *) (self));
		if((flags&1) != 0) {
			delete((void*) ( self));
		}
		return((void*) (self));
	}
		
	// HyperBlockWizardContainer::~HyperBlockWizardContainer
	internal static unsafe void HyperBlockWizardContainerDestroy(HyperBlockWizardContainer * self) {
		// Frees only the handle slot. The memory is left to the caller.
		HyperBlockWizardRootFree((qu *) (self));
	}
	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecuritySafeCritical()]
	internal static unsafe qu * HyperBlockWizardRootCreate(qu * self) {
		// Allocates a handle with a null target, which HyperBlockWizardRootAssign fills later.
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe void HyperBlockWizardRootFree(qu * self) {
		// Frees the handle and zeroes the word, following the same pairing rule as the other
		// slots.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Free();
		*((int*)(self)) = 0;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe qu * HyperBlockWizardRootAssign(qu * self, EvroLix.SpreadsheetDialogs.HyperBlockWizard.HyperBlockWizard t) {
		// Retargets the existing handle without reallocating it.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = t;
		return self;
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe EvroLix.SpreadsheetDialogs.HyperBlockWizard.HyperBlockWizard HyperBlockWizardRootGet(qu * self) {
		// Returns null until a wizard has been assigned.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (EvroLix.SpreadsheetDialogs.HyperBlockWizard.HyperBlockWizard)(gch.Target);
	}

	// GetApplicationContext
	internal static unsafe EltaNor.Common.IApplicationContext GetApplicationContext(COVApplicationContainer * self) {
		// Resolves the OVApplicationContainer through its handle and then reads the Context of its
		// Application.
		return(DecodeHandleToContainer((dk *) (self)).Application().Context  );
	}
		
		
	// CInsertElements::CInsertElements
		
	internal static unsafe InsertElements.CInsertElements* InsertElementsInit(InsertElements.CInsertElements * self, COVSession* pSession)
	{
		*((COVSession **)(self)) = pSession;
		// Stores the session pointer in the first word. The destructor below is empty, so this
		// object never releases the session.
		return(self);
	}
		
	// CInsertElements::~CInsertElements
		
	internal static unsafe void InsertElementsDestroy(InsertElements.CInsertElements* self)
	{
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe OVApplicationContainer DecodeHandleToContainer(dk * self) {
		// Reads the first word as a GCHandle. A zero or freed handle throws during the cast.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (OVApplicationContainer)(gch.Target);
	}
		
	internal static unsafe qv* DataObjectPtrInit(qv * self) {
		*((IDataObject **)(self)) = null;
		return(self);
	}

	internal static unsafe qw* UnknownPtrInit(qw* self) {
		(*((IUnknown**)(self))) = null;
		// Clears the stored interface pointer. UnknownPtrGet returns it unchanged, including null.
		return self;
	}

	internal static unsafe IUnknown* UnknownPtrGet(qw* self) {
		return (*((IUnknown**)(self)));
	}
		
	internal static unsafe IDataObject* DataObjectPtrArrow(qv * self) {
		IDataObject * p;
		// When the stored pointer is null, _com_issue_error is called with a fixed code before the
		// value is returned.
		if((p = *((IDataObject **)(self)))==null) {
			_com_issue_error(-2147467261);
		}
		return(p);
	}

	// _com_smart_pointer<IDataObject>::operator!=
		
	internal static unsafe bool DataObjectPtrNotNull(qv *self, int @null)
	{
		// The second argument is the literal being compared against, and only zero is accepted.
		// Any other value goes to _com_issue_error before the pointer is tested.
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return(*((IDataObject **) ((int)self))!=null);
	}

	// _com_smart_pointer<IDataObject>::operator==
	internal static unsafe bool DataObjectPtrIsNull(qv * self, int @null) {
		// Applies the same check to the second argument, then reports whether the stored pointer
		// is null.
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return(*((IDataObject **) ((int)self))==null);
	}

	internal static unsafe IKpiDialogCallback * KpiDialogCallbackCopy(IKpiDialogCallback * self, IKpiDialogCallback* other) {
		// Returns self without reading other.
		return(self);
	}

	internal static unsafe void* KpiFormulaDataTabControlWrapperDelete(CKPIFormulaDataTabControlWrapper * self, uint flags) {
		// dfy runs on the object first. Then bit 0 of flags decides whether its memory is deleted.
		dfy(self);
		if((flags&1) != 0) {
			delete((void*)( self));
		}
		return((void*) (self));
	}
		
	// CKPIFormulaPresentationTabControlHelper::`scalar deleting destructor'
	internal static unsafe void* KpiFormulaPresentationTabControlHelperDelete(CKPIFormulaPresentationTabControlHelper * self, uint flags) {
		// The helper is treated as a handle slot that is freed first. Bit 0 of flags then decides
		// deletion, and self is returned either way.
		KpiPresentationTabRootFree((qy *) (self));
		if((flags&1) != 0) {
			delete((void*) ( self));
		}
		return((void*) (self));
	}
		
	// CKPIFormulaPresentationTabControlHelper::~CKPIFormulaPresentationTabControlHelper
	internal static unsafe void KpiFormulaPresentationTabControlHelperDestroy(CKPIFormulaPresentationTabControlHelper * self) {
		// Frees only the handle slot, without deleting memory.
		KpiPresentationTabRootFree((qy *) (self));
	}
	
	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecuritySafeCritical()]
	internal static unsafe qy * KpiPresentationTabRootCreate(qy * self) {
		// Allocates a handle with a null target, which KpiPresentationTabRootAssign fills later.
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe void KpiPresentationTabRootFree(qy * self) {
		// Frees the handle and zeroes the word. Get or Arrow afterwards throw on the zero.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Free();
		*((int*)(self)) = 0;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe qy * KpiPresentationTabRootAssign(qy* self, EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaPresentationTabControl t) {
		// Retargets the existing handle. Passing null releases the tab control for collection.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = t;
		return self;
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaPresentationTabControl KpiPresentationTabRootGet(qy * self) {
		// Returns null until a tab control has been assigned. Arrow below has the same body.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaPresentationTabControl)(gch.Target);
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaPresentationTabControl KpiPresentationTabRootArrow(qy * self) {
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaPresentationTabControl)(gch.Target);
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecuritySafeCritical()]
	internal static unsafe qz * KpiDataTabRootCreate(qz * self) {
		// Allocates a handle with a null target for the data tab control.
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}	

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe void KpiDataTabRootFree(qz* self)
	{
		// Frees the handle and zeroes the word, so each Create must be matched by exactly one
		// Free.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Free();
		*((int*)(self)) = 0;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe qz * KpiDataTabRootAssign(qz* self, EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaDataTabControl t) {
		// Retargets the existing data-tab handle without reallocating it.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = t;
		return self;
	}

	[System.Security.SecuritySafeCritical()]
	internal static unsafe EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaDataTabControl KpiDataTabRootGet(qz * self) {
		// Returns null until a data tab control has been assigned.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		return (EvroLix.SpreadsheetDialogs.KPIDialog.KPIFormulaDataTabControl)(gch.Target);
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecuritySafeCritical()]
	internal static unsafe ra * KpiDataTabEventHandlerRootCreate(ra * self) {
		// Allocates a handle with a null target for the event handler object, which
		// KpiDataTabEventHandlerRootAssign fills later.
		System.IntPtr gchn = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
		*((int*)(self)) = (int)gchn.ToPointer();
		return self;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe void KpiDataTabEventHandlerRootFree(ra * self) {
		// Frees the event-handler handle and zeroes the word.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Free();
		*((int*)(self)) = 0;
	}

	[System.Diagnostics.DebuggerStepThrough()]
	[System.Security.SecurityCritical()]
	internal static unsafe ra * KpiDataTabEventHandlerRootAssign(ra * self, CKPIFormulaDataTabControlEventHandler t) {
		// Retargets the existing handle. While it is set, the handle keeps the event handler from
		// being collected.
		System.IntPtr gchn = (System.IntPtr)(*((int*)(self)));
		System.Runtime.InteropServices.GCHandle gch = (System.Runtime.InteropServices.GCHandle)(gchn);
		gch.Target = t;
		return self;
	}
}
