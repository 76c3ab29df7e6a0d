/*
 * Gives native reporting structures (list nodes, reporting POVs, scripts, reports and objects)
 * typed access by reading and writing fixed byte offsets. It also wraps managed list-model objects
 * behind 32-bit slots that hold GCHandle values. Pointer-range helpers copy arrays of POV slots
 * with memmove and hand script and bridge ranges to element-wise copy routines. The checked assign
 * and construct helpers skip a null destination and call delete on it if the copy throws. The
 * server list model helpers reach their model through the handle stored four bytes into an
 * accessor or editor, creating the Set, Subset and selection containers they need on first use;
 * such a handle is allocated and given a target before Get calls and freed afterwards.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using ATL;
using ListModelAccessors;
using ListModelEditors;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.ObjectModel.bridaLor;
using std;
using std.tr1;
using DescendantsInternal = QuaneRa.Executor.ListObjectModel.Descendants;
using FilterInternal = QuaneRa.Executor.ListObjectModel.Filter;
using ServerListModelInternal = QuaneRa.Executor.ListObjectModel.ServerListModel;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

internal static unsafe partial class Module1
{
	/// <summary>
	/// The header stores a 32-bit address at byte 4, and the head slot lies 8 bytes past that
	/// address, so a stored value of 0x1000 yields 0x1008.
	/// </summary>
	internal static unsafe NodeList._Node** GetHeadNodeSlot(ListHeader* header)
	{
		return (NodeList._Node**)(*(int*)((nint)header + 4) + 8);
	}

	/// <summary>
	/// The node's value begins 60 bytes past the start of the node.
	/// </summary>
	internal static unsafe sbyte* GetNodeValuePointer3(NodeList._Node* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 60);
	}

	/// <summary>
	/// The link slot is the pointer-sized field 4 bytes into the node.
	/// </summary>
	internal static unsafe NodeList._Node** GetNodeLinkPointer(NodeList._Node* _Pnode)
	{
		return (NodeList._Node**)((nint)_Pnode + 4);
	}

	/// <summary>
	/// Only the node address is stored, truncated to 32 bits, in the iterator's first field; _Plist
	/// is not recorded.
	/// </summary>
	internal static unsafe ListIterator2* InitListIterator(ListIterator2* iterator, NodeList._Node* _Pnode, ListIteratorRef* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	/// <summary>
	/// Hands the same memory to hny viewed as a ConstListIterator; both Init functions place the
	/// node pointer at offset 0, so the two views share that field.
	/// </summary>
	internal static unsafe ListIterator2* ResetListIterator(ListIterator2* iterator)
	{
		hny((ConstListIterator*)iterator);
		return iterator;
	}

	/// <summary>
	/// Returns a fixed constant; the allocator argument is never read.
	/// </summary>
	internal static unsafe uint GetComAllocatorSignature(ComAllocatorA* allocator)
	{
		return 76695844u;
	}

	/// <summary>
	/// Like GetComAllocatorSignature, returns a fixed constant that does not depend on the
	/// argument.
	/// </summary>
	internal static unsafe uint GetPairAllocatorSignature(ComAllocatorB* allocator)
	{
		return 89478485u;
	}

	/// <summary>
	/// Same layout as InitListIterator: the node address goes into the first 32-bit field and
	/// _Plist is ignored.
	/// </summary>
	internal static unsafe ConstListIterator* InitConstListIterator(ConstListIterator* iterator, NodeList._Node* _Pnode, ListIteratorRef* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		return iterator;
	}

	/// <summary>
	/// The PassThrough helpers return their argument unchanged, so callers get the same address
	/// under its declared type.
	/// </summary>
	internal static unsafe CGuid* PassThroughGuidPointer(CGuid* _Arg)
	{
		return _Arg;
	}

	internal static unsafe string* PassThroughStringPointer(string* _Arg)
	{
		return _Arg;
	}

	internal static unsafe ObjectContextSlot* PassThroughContextSlot(ObjectContextSlot* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OBJECTCONTEXT_ID* PassThroughObjectContextId(OBJECTCONTEXT_ID* _Arg)
	{
		return _Arg;
	}

	internal static unsafe IdPair* PassThroughContextPair(IdPair* _Arg)
	{
		return _Arg;
	}

	internal static unsafe PovHandle* PassThroughPovHandle(PovHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CReportingPOV** PassThroughPovSlot(CReportingPOV** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies the 32-bit POV pointer from _Val into _Ptr, and a null _Ptr is skipped. success is
	/// set on both paths, so the finally block deletes through ptr only when the copy throws before
	/// it completes.
	/// </summary>
	internal static unsafe void AssignPovSlotChecked(PovAllocator2* allocator, CReportingPOV** _Ptr, CReportingPOV** _Val)
	{
		CReportingPOV** ptr = _Ptr;
		bool success = false;
		try
		{
			if (_Ptr == null)
			{
				success = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe CReportingPOV** PassThroughPovHandleSlot(CReportingPOV** _Arg)
	{
		return _Arg;
	}

	internal static unsafe CReportingScript* PassThroughScriptPointer(CReportingScript* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// hpm copies the script value into _Ptr, and a null destination counts as done. If hpm throws,
	/// success stays false and the finally block calls delete on the destination before the
	/// exception propagates.
	/// </summary>
	internal static unsafe void AssignScriptPointerChecked(ScriptAllocator* allocator, CReportingScript* _Ptr, CReportingScript* _Val)
	{
		CReportingScript* ptr = _Ptr;
		bool success = false;
		try
		{
			if (_Ptr == null)
			{
				success = true;
			}
			else
			{
				hpm(_Ptr, _Val);
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe CReportingScript* PassThroughScriptHandle(CReportingScript* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// The tag carries no data; its type alone selects the nonscalar copy overload, and both range
	/// bounds are ignored.
	/// </summary>
	internal static unsafe _Nonscalar_ptr_iterator_tag MakeNonscalarTagForBridges(CVariableBridge* first, CVariableBridge* last)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Selects the scalar path for POV pointer slots, which are copied bytewise; the arguments are
	/// unused.
	/// </summary>
	internal static unsafe _Scalar_ptr_iterator_tag MakeScalarTagForPovs(CReportingPOV** first, CReportingPOV** last)
	{
		return default(_Scalar_ptr_iterator_tag);
	}

	/// <summary>
	/// The byte count is the distance rounded down to whole 4-byte slots: First 0x100 and Last
	/// 0x10C give 12 bytes, three slots. memmove tolerates overlapping ranges, and the result is
	/// the end of the written destination, Dest plus 12 here.
	/// </summary>
	internal static unsafe CReportingPOV** CopyPovRangeScalar(CReportingPOV** _First, CReportingPOV** _Last, CReportingPOV** _Dest, _Scalar_ptr_iterator_tag tag)
	{
		uint num = (uint)(int)(((long)_Last - (long)_First >> 2) * 4);
		memmove((void*)_Dest, (void*)_First, num);
		return (CReportingPOV**)((nint)_Dest + (int)num);
	}

	/// <summary>
	/// Unlike the POV copies, bridge ranges go through hqk with a nonscalar tag and a zero argument
	/// rather than through memmove.
	/// </summary>
	internal static unsafe CVariableBridge* CopyVariableRange(CVariableBridge* _First, CVariableBridge* _Last, CVariableBridge* _Dest, BridgeAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag;
		nonscalar_ptr_iterator_tag = default(_Nonscalar_ptr_iterator_tag);
		return hqk(_First, _Last, _Dest, _Al, 0u, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same byte arithmetic as CopyPovRangeScalar, but the end pointer is computed from memmove's
	/// returned destination; the allocator is not used.
	/// </summary>
	internal static unsafe CReportingPOV** CopyPovRangeAllocated(CReportingPOV** _First, CReportingPOV** _Last, CReportingPOV** _Dest, PovAllocator2* _Al)
	{
		uint num = (uint)(int)(((long)_Last - (long)_First >> 2) * 4);
		return (CReportingPOV**)((long)memmove((void*)_Dest, (void*)_First, num) + (int)num);
	}

	/// <summary>
	/// The body is empty, so a call leaves the slots and the allocator untouched.
	/// </summary>
	internal static unsafe void DiscardPovRange(CReportingPOV** _First, CReportingPOV** _Last, PovAllocator2* _Al, _Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Scripts take the nonscalar path through hqp, which gets the allocator and a zero argument,
	/// in the same shape as CopyVariableRange.
	/// </summary>
	internal static unsafe CReportingScript* CopyScriptRange(CReportingScript* _First, CReportingScript* _Last, CReportingScript* _Dest, ScriptAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag;
		nonscalar_ptr_iterator_tag = default(_Nonscalar_ptr_iterator_tag);
		return hqp(_First, _Last, _Dest, _Al, 0u, nonscalar_ptr_iterator_tag);
	}

	internal static unsafe _Nonscalar_ptr_iterator_tag MakeNonscalarTagForScripts(CReportingScript* first, CReportingScript* last)
	{
		return default(_Nonscalar_ptr_iterator_tag);
	}

	internal static unsafe ContextValue* PassThroughContextValue(ContextValue* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Reinterprets the pair's leading bytes as its first OBJECTCONTEXT_ID; no data is copied.
	/// </summary>
	internal static unsafe OBJECTCONTEXT_ID* CastToObjectContextId(IdPair* _Val)
	{
		return (OBJECTCONTEXT_ID*)_Val;
	}

	internal static unsafe IdPair* PassThroughContextPairHandle(IdPair* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same copy as AssignPovSlotChecked without an allocator; ptr and ptr2 both hold the
	/// destination for the delete on the failure path.
	/// </summary>
	internal static unsafe void AssignPovSlot(CReportingPOV** _Ptr, CReportingPOV** _Val)
	{
		CReportingPOV** ptr = _Ptr;
		CReportingPOV** ptr2 = _Ptr;
		bool success = false;
		try
		{
			if (_Ptr == null)
			{
				success = true;
			}
			else
			{
				*(int*)_Ptr = *(int*)_Val;
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, ptr2);
			}
		}
	}

	/// <summary>
	/// Allocator-free form of AssignScriptPointerChecked: hpm copies _Val into a non-null _Ptr, and
	/// delete runs only if hpm throws.
	/// </summary>
	internal static unsafe void AssignScriptSlot(CReportingScript* _Ptr, CReportingScript* _Val)
	{
		CReportingScript* ptr = _Ptr;
		CReportingScript* ptr2 = _Ptr;
		bool success = false;
		try
		{
			if (_Ptr == null)
			{
				success = true;
			}
			else
			{
				hpm(_Ptr, _Val);
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, ptr2);
			}
		}
	}

	internal static unsafe PovIterator* PassThroughContextHandle(PovIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NodeSetIteratorBase* PassThroughPointerHandle(NodeSetIteratorBase* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads the pointer stored in the slot; a zero slot first reports an error through
	/// _com_issue_error with a fixed code before the cast.
	/// </summary>
	internal static unsafe IUnknown* GetNonNullComPointer(ComPointerSlot* slot)
	{
		uint num = (uint)(*(int*)slot);
		if (num == 0u)
		{
			_com_issue_error(-2147467261);
		}
		return (IUnknown*)num;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsComHandleNonZero(ComPointerSlot* slot, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return (sbyte)((*(int*)slot != 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// Mirror of IsComHandleNonZero that returns true when the slot holds zero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsComHandleZero(ComPointerSlot* slot, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return (sbyte)((*(int*)slot == 0) ? 1 : 0) != 0;
	}

	/// <summary>
	/// The allocator argument is unused; hqx receives the node count and a zero second argument, as
	/// hqy does in AllocateNodeBlockB.
	/// </summary>
	internal static unsafe NodeBlockA._Node* AllocateNodeBlockA(NodeAllocatorA* allocator, uint _Count)
	{
		return hqx(_Count, 0u);
	}

	internal static unsafe NodeList._Node* AllocateNodeBlockB(NodeAllocatorB* allocator, uint _Count)
	{
		return hqy(_Count, 0u);
	}

	internal static unsafe void ConstructContextSlot(ComAllocatorA* _Alval, ContextValue* _Pdest, ObjectContextSlot* _Src)
	{
		hri(_Alval, _Pdest, _Src);
	}

	/// <summary>
	/// Builds the pair in _Pdest from the two OBJECTCONTEXT_ID values in _Src, the second starting
	/// 24 bytes in. A null destination is skipped, and if hrq throws, delete runs on _Pdest.
	/// </summary>
	internal static unsafe void ConstructContextPair(ComAllocatorB* _Alval, IdPair* _Pdest, IdPair* _Src)
	{
		IdPair* ptr = _Pdest;
		bool success = false;
		try
		{
			if (_Pdest == null)
			{
				success = true;
			}
			else
			{
				hrq((IdPairBase*)_Pdest, (OBJECTCONTEXT_ID*)_Src, (OBJECTCONTEXT_ID*)((nint)_Src + 24));
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Forwards to hrf with the context viewed as an IReportContext and the target as
	/// ScratchVector2; the reference-count block is passed unchanged.
	/// </summary>
	internal static unsafe void ConstructSharedReportContext(ScratchVector* pointer, CReportContext* _Px, _Ref_count_base* _Rx)
	{
		hrf((ScratchVector2*)pointer, (IReportContext*)_Px, _Rx);
	}

	internal static unsafe CVariableBridge* PassThroughVariableBridge(CVariableBridge* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Ignores its argument and returns null; NullPovSlot and NullScriptPointer do the same for
	/// their types.
	/// </summary>
	internal static unsafe CVariableBridge* NullVariableBridge(CVariableBridge* bridge)
	{
		return null;
	}

	internal static unsafe CReportingPOV** NullPovSlot(CReportingPOV** slot)
	{
		return null;
	}

	/// <summary>
	/// Identical arithmetic to CopyPovRangeAllocated; valueTag, allocator and tag only select this
	/// overload.
	/// </summary>
	internal static unsafe CReportingPOV** CopyPovRangeWithTags(CReportingPOV** _First, CReportingPOV** _Last, CReportingPOV** _Dest, PovAllocator2* allocator, CReportingPOV** valueTag, _Scalar_ptr_iterator_tag tag)
	{
		uint num = (uint)(int)(((long)_Last - (long)_First >> 2) * 4);
		return (CReportingPOV**)((long)memmove((void*)_Dest, (void*)_First, num) + (int)num);
	}

	internal static unsafe CReportingScript* NullScriptPointer(CReportingScript* script)
	{
		return null;
	}

	internal static unsafe PovIterator* PassThroughContextHandleAlt(PovIterator* _Arg)
	{
		return _Arg;
	}

	internal static unsafe NodeSetIteratorBase* PassThroughPointerHandleAlt(NodeSetIteratorBase* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Copies both identifiers of _Val into the existing pair at _Ptr via hrq, with the same null
	/// skip and failure delete as ConstructContextPair.
	/// </summary>
	internal static unsafe void AssignContextPair(ComAllocatorB* allocator, IdPair* _Ptr, IdPair* _Val)
	{
		IdPair* ptr = _Ptr;
		bool success = false;
		try
		{
			if (_Ptr == null)
			{
				success = true;
			}
			else
			{
				hrq((IdPairBase*)_Ptr, (OBJECTCONTEXT_ID*)_Val, (OBJECTCONTEXT_ID*)((nint)_Val + 24));
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	/// <summary>
	/// Constructs a script in place from _Src through hpm. A null _Pdest counts as success, and an
	/// exception from hpm triggers delete on the destination.
	/// </summary>
	internal static unsafe void ConstructScriptSlot(ScriptAllocator* _Alval, CReportingScript* _Pdest, CReportingScript* _Src)
	{
		CReportingScript* ptr = _Pdest;
		bool success = false;
		try
		{
			if (_Pdest == null)
			{
				success = true;
			}
			else
			{
				hpm(_Pdest, _Src);
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, _Pdest);
			}
		}
	}

	/// <summary>
	/// Pair copy with no null test on target, unlike AssignContextPair; target is returned so calls
	/// can chain.
	/// </summary>
	internal static unsafe IdPair* CopyContextPair(IdPair* target, IdPair* _Right)
	{
		hrq((IdPairBase*)target, (OBJECTCONTEXT_ID*)_Right, (OBJECTCONTEXT_ID*)((nint)_Right + 24));
		return target;
	}

	/// <summary>
	/// Same body as AssignScriptPointerChecked; the allocator is unused.
	/// </summary>
	internal static unsafe void AssignScriptSlotAlt(ScriptAllocator* allocator, CReportingScript* _Ptr, CReportingScript* _Val)
	{
		CReportingScript* ptr = _Ptr;
		bool success = false;
		try
		{
			if (_Ptr == null)
			{
				success = true;
			}
			else
			{
				hpm(_Ptr, _Val);
				success = true;
			}
		}
		finally
		{
			if (!success)
			{
				delete(ptr, _Ptr);
			}
		}
	}

	internal static unsafe CReportingScript* PassThroughScriptPointerAlt(CReportingScript* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OBJECTCONTEXT_ID* PassThroughObjectContextAlt(OBJECTCONTEXT_ID* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CGuid* PassThroughGuidHandle(CGuid* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OBJECTCONTEXT_ID* PassThroughContextIdFirst(OBJECTCONTEXT_ID* _Arg)
	{
		return _Arg;
	}

	internal static unsafe OBJECTCONTEXT_ID* PassThroughContextIdSecond(OBJECTCONTEXT_ID* _Arg)
	{
		return _Arg;
	}

	internal static unsafe CGuid* PassThroughGuidValue(CGuid* _Arg)
	{
		return _Arg;
	}

	internal static unsafe int* PassThroughIntPointer(int* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// POV flags are single bytes at offsets 104 (visible) and 105 (valid), written as 1 or 0.
	/// </summary>
	internal static unsafe void SetPovValid(CReportingPOV* pov, [MarshalAs(UnmanagedType.U1)] bool bValid)
	{
		*(sbyte*)((nint)pov + 105) = (sbyte)(bValid ? 1 : 0);
	}

	internal static unsafe void SetPovVisible(CReportingPOV* pov, [MarshalAs(UnmanagedType.U1)] bool bVisible)
	{
		*(sbyte*)((nint)pov + 104) = (sbyte)(bVisible ? 1 : 0);
	}

	/// <summary>
	/// The format is a 32-bit int at offset 100, stored as given with no range check.
	/// </summary>
	internal static unsafe void SetPovFormat(CReportingPOV* pov, int iFormat)
	{
		*(int*)((nint)pov + 100) = iFormat;
	}

	/// <summary>
	/// String fields sit at 84 (list name) and 92 (selection unique name). Assignment goes through
	/// iiq on the AtlHandle at that offset rather than through a raw write.
	/// </summary>
	internal static unsafe void SetPovSelectionUniqueName(CReportingPOV* pov, AtlHandle* sSelectionUName)
	{
		iiq((AtlHandle*)((nint)pov + 92), sSelectionUName);
	}

	/// <summary>
	/// The selection mode enum is stored as its int value at offset 88.
	/// </summary>
	internal static unsafe void SetPovSelectionMode(CReportingPOV* pov, CReportingPOV.ESelectionMode iSelectionMode)
	{
		*(int*)((nint)pov + 88) = (int)iSelectionMode;
	}

	internal static unsafe void SetPovListName(CReportingPOV* pov, AtlHandle* sListName)
	{
		iiq((AtlHandle*)((nint)pov + 84), sListName);
	}

	/// <summary>
	/// The report's writeback behavior is an int at 112; its boolean flags occupy single bytes 104
	/// through 109 in the setters below.
	/// </summary>
	internal static unsafe void SetReportWritebackBehavior(CReportingReport* report, CReportingReport.WritebackBehavior writebackBehavior)
	{
		*(int*)((nint)report + 112) = (int)writebackBehavior;
	}

	internal static unsafe void SetReportImmediateWriteback(CReportingReport* report, [MarshalAs(UnmanagedType.U1)] bool bImmediateWriteback)
	{
		*(sbyte*)((nint)report + 109) = (sbyte)(bImmediateWriteback ? 1 : 0);
	}

	internal static unsafe void SetReportAllowEditParams(CReportingReport* report, [MarshalAs(UnmanagedType.U1)] bool bAllowEditParams)
	{
		*(sbyte*)((nint)report + 108) = (sbyte)(bAllowEditParams ? 1 : 0);
	}

	internal static unsafe void SetReportCalcBySettings(CReportingReport* report, [MarshalAs(UnmanagedType.U1)] bool bCalcBySettings)
	{
		*(sbyte*)((nint)report + 107) = (sbyte)(bCalcBySettings ? 1 : 0);
	}

	internal static unsafe void SetReportCalcActions(CReportingReport* report, [MarshalAs(UnmanagedType.U1)] bool bCalcActions)
	{
		*(sbyte*)((nint)report + 106) = (sbyte)(bCalcActions ? 1 : 0);
	}

	internal static unsafe void SetReportCalcVisibleArea(CReportingReport* report, [MarshalAs(UnmanagedType.U1)] bool bCalcVisibleArea)
	{
		*(sbyte*)((nint)report + 105) = (sbyte)(bCalcVisibleArea ? 1 : 0);
	}

	internal static unsafe void SetReportHideInViewer(CReportingReport* report, [MarshalAs(UnmanagedType.U1)] bool bHideInViewer)
	{
		*(sbyte*)((nint)report + 104) = (sbyte)(bHideInViewer ? 1 : 0);
	}

	/// <summary>
	/// Reporting object layout: type at 24, name and description handles at 48 and 52, position at
	/// 56 and permissions at 60.
	/// </summary>
	internal static unsafe void SetObjectPermissions(CReportingObject* reportingObject, CReportingObject.EObjectPermissions permissions)
	{
		*(int*)((nint)reportingObject + 60) = (int)permissions;
	}

	internal static unsafe void SetObjectPosition(CReportingObject* reportingObject, int iPosition)
	{
		*(int*)((nint)reportingObject + 56) = iPosition;
	}

	internal static unsafe void SetObjectDescription(CReportingObject* reportingObject, AtlHandle* sDescription)
	{
		iiq((AtlHandle*)((nint)reportingObject + 52), sDescription);
	}

	internal static unsafe void SetObjectName(CReportingObject* reportingObject, AtlHandle* sName)
	{
		iiq((AtlHandle*)((nint)reportingObject + 48), sName);
	}

	internal static unsafe void SetObjectType(CReportingObject* reportingObject, int type)
	{
		*(int*)((nint)reportingObject + 24) = type;
	}

	/// <summary>
	/// Language is read as an int at 32 and cast to the enum with no validation, so any stored
	/// value comes back as it is. The type lives at 20, the name at 24 and the code at 28.
	/// </summary>
	internal static unsafe EScriptLanguage GetScriptLanguage(CReportingScript* script)
	{
		return (EScriptLanguage)(*(int*)((nint)script + 32));
	}

	internal static unsafe EScriptType GetScriptType(CReportingScript* script)
	{
		return (EScriptType)(*(int*)((nint)script + 20));
	}

	internal static unsafe void SetScriptLanguage(CReportingScript* script, EScriptLanguage language)
	{
		*(int*)((nint)script + 32) = (int)language;
	}

	internal static unsafe void SetScriptCode(CReportingScript* script, AtlHandle* sCode)
	{
		iiq((AtlHandle*)((nint)script + 28), sCode);
	}

	internal static unsafe void SetScriptName(CReportingScript* script, AtlHandle* sName)
	{
		iiq((AtlHandle*)((nint)script + 24), sName);
	}

	internal static unsafe void SetScriptType(CReportingScript* script, EScriptType type)
	{
		*(int*)((nint)script + 20) = (int)type;
	}

	/// <summary>
	/// The engine id fills the first 4 bytes and the page id the byte at offset 4; no other bytes
	/// are touched.
	/// </summary>
	internal static unsafe CEngineContextID* InitEngineContextId(CEngineContextID* contextId, uint _engineid, byte _pageid)
	{
		*(int*)contextId = (int)_engineid;
		*(sbyte*)((nint)contextId + 4) = (sbyte)_pageid;
		return contextId;
	}

	/// <summary>
	/// The container's first field is read as a GCHandle value, so this is the same lookup as
	/// ResolveReportVariable.
	/// </summary>
	internal static unsafe IReportVariable GetReportVariable(CReportVariableContainer* container)
	{
		return ResolveReportVariable((ReportVariableHandle*)container);
	}

	/// <summary>
	/// Converts the 32-bit slot value to a GCHandle and casts its Target, so a target of another
	/// type makes the cast throw InvalidCastException.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe IReportVariable ResolveReportVariable(ReportVariableHandle* handle)
	{
		return (IReportVariable)((GCHandle)(nint)(*(int*)handle)).Target;
	}

	/// <summary>
	/// Limits the model to the first limit members. A missing Set or Subset is created, Start
	/// becomes "0" and Count the decimal limit, and Head, Tail and MemberUName are cleared. For
	/// limit 50 the subset ends up with Start "0" and Count "50", and any earlier subset values are
	/// overwritten.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TrySetSubsetLimit(CServerListModelAccessor* accessor, int limit)
	{
		// huu runs before the model is touched, as in the other accessor entry points except
		// IsHierarchized, ReturnFalse, SetHierarchyUName and ClearFilters.
		huu(accessor);
		// The GCHandle slot for the model lives 4 bytes into the accessor.
		CServerListModelAccessor* ptr = (CServerListModelAccessor*)((nint)accessor + 4);
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet == null)
		{
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet = new Set();
			if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet == null)
			{
				return false;
			}
		}
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset == null)
		{
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset = new Subset();
			if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset == null)
			{
				return false;
			}
		}
		GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset.Start = (TypedString)"0";
		int num = limit;
		GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset.Count = (TypedString)num.ToString();
		GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset.Head = (TypedString)string.Empty;
		GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset.Tail = (TypedString)string.Empty;
		GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Subset.MemberUName = (TypedString)string.Empty;
		return true;
	}

	/// <summary>
	/// Returns true only when sorting is enabled and either BreakHierarchy is set or a custom MDX
	/// criterion contains the BASC or BDESC keyword, matched case-insensitively as a substring
	/// after ToLower. Example: "Order([x], BDESC)" lowercases to a string containing "bdesc", so
	/// the result is true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasCustomSortOverride(CServerListModelAccessor* accessor)
	{
		huu(accessor);
		CServerListModelAccessor* ptr = (CServerListModelAccessor*)((nint)accessor + 4);
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet != null && GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting != null && GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting.Enable != null && GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting.Enable.Value)
		{
			if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting.BreakHierarchy.Value)
			{
				return true;
			}
			// Criteria are scanned from last to first, and the first match returns, so order only
			// decides which criterion ends the loop.
			for (int num = GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting.Criterias.Count - 1; num >= 0; num--)
			{
				if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting.Criterias[num].SortBy == SortBy.c_enumCustomMDX)
				{
					string value = GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting.Criterias[num].CustomMDX.Value.ToLower();
					if (value.IndexOf("basc") >= 0 || value.IndexOf("bdesc") >= 0)
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetInvertHierarchy(CServerListModelAccessor* accessor)
	{
		huu(accessor);
		return GetModelTargetSecure((ServerModelHandle*)((nint)accessor + 4)).InvertHierarchy.Value;
	}

	internal static unsafe void SetInvertHierarchy(CServerListModelAccessor* accessor, [MarshalAs(UnmanagedType.U1)] bool isInverted)
	{
		huu(accessor);
		GetModelTargetSecure((ServerModelHandle*)((nint)accessor + 4)).InvertHierarchy.Value = isInverted;
	}

	/// <summary>
	/// Reports only filters that EvaluateFilterTree counts as active; a missing Set or
	/// ComplexFilter yields false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasComplexFilter(CServerListModelAccessor* accessor)
	{
		huu(accessor);
		CServerListModelAccessor* ptr = (CServerListModelAccessor*)((nint)accessor + 4);
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet != null && GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.ComplexFilter != null)
		{
			return EvaluateFilterTree(accessor, GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.ComplexFilter);
		}
		return false;
	}

	/// <summary>
	/// Walks the tree recursively: a disabled ComplexFilter returns false without visiting its
	/// children, and otherwise any child that evaluates true makes the whole tree true. A leaf
	/// Filter counts only when it filters by member condition and its Enable is either a parameter
	/// expression, whatever its current value, or a constant that is true. Any other FilterBase
	/// type gives false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool EvaluateFilterTree(CServerListModelAccessor* accessor, FilterBase fb)
	{
		if (fb is ComplexFilter)
		{
			if (!fb.Enable.Value)
			{
				return false;
			}
			ComplexFilter complexFilter = fb as ComplexFilter;
			for (int num = complexFilter.Filters.Count - 1; num >= 0; num--)
			{
				if (EvaluateFilterTree(accessor, complexFilter.Filters[num]))
				{
					return true;
				}
			}
		}
		else if (fb is FilterInternal)
		{
			FilterInternal filter = fb as FilterInternal;
			if (filter.FilterBy == FilterBy.c_enumMemberCondition && (filter.Enable.Type == ValueType.c_enumParameterExpression || (filter.Enable.Type == ValueType.c_enumConstant && filter.Enable.Value)))
			{
				return true;
			}
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetDistinct(CServerListModelAccessor* accessor)
	{
		huu(accessor);
		return GetModelTargetSecure((ServerModelHandle*)((nint)accessor + 4)).Distinct.Value;
	}

	/// <summary>
	/// With no model target the list counts as hierarchized; no huu call is made here.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsHierarchized(CServerListModelAccessor* accessor)
	{
		CServerListModelAccessor* ptr = (CServerListModelAccessor*)((nint)accessor + 4);
		if (GetModelTarget((ServerModelHandle*)ptr) == null)
		{
			return true;
		}
		return GetModelTargetSecure((ServerModelHandle*)ptr).Hierarchized;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReturnFalse(CServerListModelAccessor* accessor)
	{
		return false;
	}

	/// <summary>
	/// Copies the native string obtained through iil into a new managed string before storing it as
	/// the hierarchy unique name.
	/// </summary>
	internal static unsafe void SetHierarchyUName(CServerListModelAccessor* accessor, AtlHandle* sHierarchy)
	{
		GetModelTargetSecure((ServerModelHandle*)((nint)accessor + 4)).HierarchyUName = (TypedString)new string(iil((NativeCharBuffer*)sHierarchy));
	}

	/// <summary>
	/// Sorting and the complex filter are cleared only when a Set exists, while MemberProperties is
	/// cleared in every case.
	/// </summary>
	internal static unsafe void ClearFilters(CServerListModelAccessor* accessor)
	{
		CServerListModelAccessor* ptr = (CServerListModelAccessor*)((nint)accessor + 4);
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet != null)
		{
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.ComplexFilter = null;
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.Sorting = null;
		}
		GetModelTargetSecure((ServerModelHandle*)ptr).MemberProperties = null;
	}

	/// <summary>
	/// Allocates a GCHandle with no target and stores its value in the 32-bit slot; SetModelTarget
	/// fills it later, and until then GetModelTarget returns null.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe ServerModelHandle* AllocateModelHandle(ServerModelHandle* handle)
	{
		*(int*)handle = (int)(nint)GCHandle.Alloc(null);
		return handle;
	}

	/// <summary>
	/// Frees the GCHandle and zeroes the slot so it no longer holds the released handle value; call
	/// once for each AllocateModelHandle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeModelHandle(ServerModelHandle* handle)
	{
		((GCHandle)(nint)(*(int*)handle)).Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Replaces the handle's target in place; the slot value itself does not change.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe ServerModelHandle* SetModelTarget(ServerModelHandle* handle, ServerListModelInternal value)
	{
		GCHandle gcHandle = (GCHandle)(nint)(*(int*)handle);
		gcHandle.Target = value;
		return handle;
	}

	/// <summary>
	/// Same lookup as GetModelTargetSecure; IsHierarchized uses this one to test for a null target.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe ServerListModelInternal GetModelTarget(ServerModelHandle* handle)
	{
		return (ServerListModelInternal)((GCHandle)(nint)(*(int*)handle)).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe ServerListModelInternal GetModelTargetSecure(ServerModelHandle* handle)
	{
		return (ServerListModelInternal)((GCHandle)(nint)(*(int*)handle)).Target;
	}

	/// <summary>
	/// The member unique name is copied to a managed string and wrapped as a MemberSelection;
	/// AddLevelSelection does the same with a LevelSelection.
	/// </summary>
	internal static unsafe void AddMemberSelection(CServerListModelEditor* editor, AtlHandle* memberUniqueName)
	{
		AddSelection(editor, new MemberSelection((TypedString)new string(iil((NativeCharBuffer*)memberUniqueName))));
	}

	internal static unsafe void AddLevelSelection(CServerListModelEditor* editor, AtlHandle* levelUniqueName)
	{
		AddSelection(editor, new LevelSelection((TypedString)new string(iil((NativeCharBuffer*)levelUniqueName))));
	}

	/// <summary>
	/// Creates the Set, StructureSelection and Selections list on first use, then appends, reaching
	/// the model through the handle at editor+4. No duplicate check is made, so adding the same
	/// name twice yields two entries.
	/// </summary>
	internal static unsafe void AddSelection(CServerListModelEditor* editor, Selection selection)
	{
		CServerListModelEditor* ptr = (CServerListModelEditor*)((nint)editor + 4);
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet == null)
		{
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet = new Set();
		}
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.StructureSelection == null)
		{
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.StructureSelection = new StructureSelection();
		}
		if (GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.StructureSelection.Selections == null)
		{
			GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.StructureSelection.Selections = new GenericList<Selection>();
		}
		GetModelTargetSecure((ServerModelHandle*)ptr).SimpleSet.StructureSelection.Selections.Add(selection);
	}

	/// <summary>
	/// Unlike AllocateModelHandle, the target is supplied at allocation.
	/// </summary>
	internal static unsafe DescendantsHandle* AllocateDescendantsHandle(DescendantsHandle* handle, DescendantsInternal value)
	{
		*(int*)handle = (int)(nint)GCHandle.Alloc(value);
		return handle;
	}

	/// <summary>
	/// Releases the handle and zeroes the slot, matching FreeModelHandle.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeDescendantsHandle(DescendantsHandle* handle)
	{
		((GCHandle)(nint)(*(int*)handle)).Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Both getters perform the same cast of the handle's target.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe DescendantsInternal GetDescendants(DescendantsHandle* handle)
	{
		return (DescendantsInternal)((GCHandle)(nint)(*(int*)handle)).Target;
	}

	[SecuritySafeCritical]
	internal static unsafe DescendantsInternal GetDescendantsSecure(DescendantsHandle* handle)
	{
		return (DescendantsInternal)((GCHandle)(nint)(*(int*)handle)).Target;
	}

	/// <summary>
	/// GCHandle.Alloc(value) creates a normal, unpinned handle that keeps the filter reachable
	/// until FreeFilterHandle.
	/// </summary>
	internal static unsafe FilterHandle* AllocateFilterHandle(FilterHandle* handle, FilterInternal value)
	{
		*(int*)handle = (int)(nint)GCHandle.Alloc(value);
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeFilterHandle(FilterHandle* handle)
	{
		((GCHandle)(nint)(*(int*)handle)).Free();
		*(int*)handle = 0;
	}

	/// <summary>
	/// Returns the filter stored at allocation, cast to the list-model Filter type.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe FilterInternal GetFilter(FilterHandle* handle)
	{
		return (FilterInternal)((GCHandle)(nint)(*(int*)handle)).Target;
	}
}
