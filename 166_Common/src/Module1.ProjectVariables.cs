/*
 * Helpers that read and write native structures as 32-bit words at fixed byte offsets, and that
 * bridge native code to managed objects. Every address is cast through int, so the offsets used
 * here (vector words at 0, 4 and 8, node values at 12, flags at 84 and 85) only hold where
 * pointers are 4 bytes. A GCHandle group follows one order: Alloc stores a handle with no target
 * in the first word, Set fixes the target, Get reads it back, and Free releases the handle and
 * zeroes the word. Vector helpers use a start word, an end word and a capacity word with a 4-byte
 * or 28-byte stride. The insert path reads those words both before and after growth. Tree helpers
 * follow the head node stored at byte 4 of the tree.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 109

#pragma warning disable 162

#pragma warning disable 219

#pragma warning disable 414

internal partial class Module1
{
    /// <summary>
    /// Passes the range and the address 12 bytes into vector, typed as the allocator, to cvg with a
    /// zero argument and a default tag, and returns what cvg returns. For a vector at 0x2000 the
    /// allocator argument is 0x200C. CopyRangeWithAllocator makes the same cvg call but takes the
    /// allocator directly.
    /// </summary>
    internal static unsafe AtlHandle*
    CopyRangeToBuffer(std.dy* vector, AtlHandle* _First, AtlHandle* _Last, AtlHandle* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag, defaultTag; tag = defaultTag;
        return cvg(_First, _Last, _Ptr, (std.es*)((int)vector + 12), 0, tag);
    }
    
    /// <summary>
    /// Copy-constructs _Val into the slot at _Ptr through iir. A null _Ptr counts as done and iir
    /// is not called. The flag stays false only if iir throws. In that case the finally block calls
    /// delete on the slot, and the exception then continues to the caller.
    /// </summary>
    internal static unsafe void
    ConstructElementSafely(std.es* allocator, AtlHandle* _Ptr, AtlHandle* _Val)
    {
        AtlHandle* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
            }
            else
            {
                iir(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }
    
    internal static unsafe AtlHandle*
    CopyRangeWithAllocator(AtlHandle* _First, AtlHandle* _Last, AtlHandle* _Dest, std.es* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag, defaultTag; tag = defaultTag;
        return cvg(_First, _Last, _Dest, _Al, 0, tag);
    }
    
    internal static unsafe AtlHandle*
    NullElementPointer(AtlHandle* element)
    {
        return null;
    }
    
    internal static unsafe void
    DeallocateElementBuffer(std.es* allocator, AtlHandle* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    
    internal static unsafe AtlHandle*
    AllocateElementBuffer(std.es* allocator, uint _Count)
    {
        return cvi(_Count, 0);
    }
    
    internal static unsafe uint
    GetElementCount(std.dy* vector)
    {
        // The size is the distance in bytes from the first pointer (offset 0) to the pointer at
        // offset 4, shifted right by 2 for 4-byte elements. With 0x1000 and 0x1010 the size is 16
        // >> 2 = 4.
        return (uint)((*(((int*)((int)vector + 4))) - *(((int*)vector))) >> 2);
    }
    
    /// <summary>
    /// Returns a fixed count that does not depend on the allocator. GetMaxElementCount returns the
    /// same value, so the two bounds agree only while both constants match.
    /// </summary>
    internal static unsafe uint
    GetMaxAllocationCount(std.es* allocator)
    {
        return 1073741823u;
    }
    
    internal static unsafe uint
    GetMaxElementCount(std.dy* vector)
    {
        return 1073741823u;
    }
    
    internal static unsafe uint
    GetElementCapacity(std.dy* vector)
    {
        // Uses the pointer at offset 4 rather than 8, with the same 4-byte stride as the element
        // count.
        return (uint)((*(((int*)((int)vector + 4))) - *(((int*)vector))) >> 2);
    }
    
    /// <summary>
    /// The callback interface pointer is the word at byte 8 of the callbacks structure. A zero word
    /// there comes back as a null pointer.
    /// </summary>
    internal static unsafe ICommonSSCallback*
    GetCallbackInterface(CMTBridgeCallbacks* callbacks)
    {
        return (ICommonSSCallback*)(*(((int*)((int)callbacks + 8))));
    }
    
    /// <summary>
    /// Copies only the word at byte 4 of source; every other byte of variable keeps its current
    /// contents. It returns variable so the call can be chained like an assignment.
    /// </summary>
    internal static unsafe CVariable*
    CopyVariableValueField(CVariable* variable, CVariable* source)
    {
        *(((int*)((int)variable + 4))) = *(((int*)((int)source + 4)));
        return variable;
    }
    
    /// <summary>
    /// Runs ieu on the variable first. The memory itself is released only when bit 0 of flags is
    /// set, so 0 destroys in place and 1 also deletes. The same address is returned in both cases,
    /// even when it has just been freed.
    /// </summary>
    internal static unsafe void*
    DestroyVariable(CVariable* variable, uint flags)
    {
        ieu(variable);
        if (((flags & 1u) != 0u))
        {
            delete(variable);
        }
        
        return (void*)variable;
    }
    
    internal static unsafe IVariableBase*
    PassThroughVariableBase(IVariableBase* variable, IVariableBase* source)
    {
        return variable;
    }
    
    /// <summary>
    /// Reads the GCHandle word stored 8 bytes into the subsystem and casts its target with "as". If
    /// the target is null or not a CommonSubSystemContainer, the cast yields null and the Detach
    /// call throws NullReferenceException.
    /// </summary>
    internal static unsafe void
    DetachCommonSubSystem(CCommonSubSystem* subSystem)
    {
        (GetSubSystemHandleTarget(((he*)((int)subSystem + 8))) as CommonSubSystemContainer).Detach();
    }
    
    /// <summary>
    /// Accepts only the Server, Client and DataLink string types and returns false for every other
    /// StringType value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool
    IsSupportedIString(QuateTo.ObjectModel.IString pString)
    {
        if (((((pString.Type != QuateTo.ObjectModel.StringType.Server))
                    && ((pString.Type != QuateTo.ObjectModel.StringType.Client)))
                    && ((pString.Type != QuateTo.ObjectModel.StringType.DataLink))))
        {
            return false;
        }
        
        return true;
    }
    
    /// <summary>
    /// The strings count as equal only when ijj returns 0 for str1 and the buffer that iil gives
    /// for str2. Any other result, negative or positive, gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    WideStringsEqual(AtlHandle* str1, AtlHandle* str2)
    {
        return ((((byte)(((((ijj(str1, iil(((NativeCharBuffer*)str2)))) == 0))
                    ? 1
                    : 0))) != ((byte)(0))));
    }
    
    /// <summary>
    /// Allocates a GCHandle with no target and stores its address as a 32-bit int in the first word
    /// of handle. SetVariableHandleTarget fills the target later. FreeVariableHandle must run
    /// eventually, or the handle stays allocated.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe hd*
    AllocVariableHandle(hd* handle)
    {
        // GCHandle.Alloc with a null target is allowed and creates a normal handle, which keeps
        // any later target reachable until it is freed.
        System.IntPtr handlePointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(((int*)handle)) = (int)handlePointer.ToPointer();
        return handle;
    }
    
    /// <summary>
    /// Rebuilds the GCHandle from the stored word, frees it and zeroes the word. A second call
    /// would convert a zero word, which GCHandle rejects with InvalidOperationException, so each
    /// allocation must be freed exactly once.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void
    FreeVariableHandle(hd* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        gcHandle.Free();
        *(((int*)handle)) = 0;
    }
    
    /// <summary>
    /// Replaces the target of a handle made by AllocVariableHandle. While it is set, the garbage
    /// collector cannot reclaim t. Calling this after FreeVariableHandle converts a zero word and
    /// throws.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe hd*
    SetVariableHandleTarget(hd* handle, QuateTo.ObjectModel.IVariable t)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        gcHandle.Target = t;
        return handle;
    }
    
    /// <summary>
    /// Reads the target back with a direct cast. A null target returns null, and a target of
    /// another type throws InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe EltaNor.Common.IApplicationConnection
    GetConnectionHandleTarget(AppConnectionHandle* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        return ((EltaNor.Common.IApplicationConnection)(gcHandle.Target));
    }
    
    /// <summary>
    /// Uses the same allocation scheme as AllocVariableHandle, for subsystem words.
    /// FreeSubSystemHandle, SetSubSystemHandleTarget and GetSubSystemHandleTarget expect the word
    /// this method writes.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecuritySafeCritical()]
    internal static unsafe he*
    AllocSubSystemHandle(he* handle)
    {
        System.IntPtr handlePointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(((int*)handle)) = (int)handlePointer.ToPointer();
        return handle;
    }
    
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void
    FreeSubSystemHandle(he* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        gcHandle.Free();
        *(((int*)handle)) = 0;
    }
    
    /// <summary>
    /// Accepts any object as the target. Readers such as DetachCommonSubSystem cast it to the type
    /// they need.
    /// </summary>
    [System.Security.SecurityCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe he*
    SetSubSystemHandleTarget(he* handle, object t)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        gcHandle.Target = t;
        return handle;
    }
    
    /// <summary>
    /// Returns the target untyped. It is null when no target has been set since allocation.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe object
    GetSubSystemHandleTarget(he* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        return gcHandle.Target;
    }
    
    /// <summary>
    /// Points the iterator at the node address stored in the tree's word at byte 4.
    /// GetTreeHeadPointer, GetTreeLeftLinkPointer and GetTreeRootSlot all read that same word.
    /// </summary>
    internal static unsafe std.hh*
    AssignTreeIterator(std.hf* tree, std.hh* iterator)
    {
        *(((int*)iterator)) = *(((int*)((int)tree + 4)));
        return iterator;
    }
    
    /// <summary>
    /// Makes the same assignment as AssignTreeIterator, for the other iterator type.
    /// </summary>
    internal static unsafe std.hg*
    AssignTreeIteratorBase(std.hf* tree, std.hg* iterator)
    {
        *(((int*)iterator)) = *(((int*)((int)tree + 4)));
        return iterator;
    }
    
    /// <summary>
    /// Compares only the first word of each iterator, so two iterators on the same node give false.
    /// The nested byte conversions are just a negation of IteratorsEqual.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IteratorsNotEqual(std.hg* iterator, std.hg* _Right)
    {
        return (((byte)((((byte)(((((*(((int*)iterator)) == *(((int*)_Right)))) 
                            ? 1
                            : 0))) == 0))
                    ? 1
                    : 0)) != ((byte)(0)));
    }
    
    /// <summary>
    /// The node's value starts 12 bytes in, after the words at 0, 4 and 8. A node at 0x3000 gives
    /// 0x300C. GetTreeNodeValuePointer, GetNodeValueRef, GetTreeNodeValueRef and GetIteratorValue
    /// use the same offset.
    /// </summary>
    internal static unsafe std.ha*
    GetNodeValuePointer(std.hi* iterator)
    {
        return (std.ha*)(*(((int*)iterator)) + 12);
    }
    
    internal static unsafe std.ha*
    GetTreeNodeValuePointer(std.hh* iterator)
    {
        return (std.ha*)(*(((int*)iterator)) + 12);
    }
    
    /// <summary>
    /// Appends one 28-byte element: it grows through cxv when the end word equals the capacity
    /// word, copies with dau into the slot at the end word, then advances the end word by 28. If
    /// dau throws, the end word is not advanced. A null slot skips the copy but still advances the
    /// end word.
    /// </summary>
    internal static unsafe void
    InsertProjectVariable(std.hc* vector, CProjectVariable* _Val)
    {
        CProjectVariable* slot, insideSlot;
        // The end word is read before any growth. It is used for the range test, and it is
        // compared with the capacity word at byte 8.
        uint last = ((uint)((*(((int*)((int)vector + 4))))));
        int inside;
        // _Val counts as inside when start <= _Val < end. In that case it points at an element of
        // this vector's own storage.
        if (!(((uint)(_Val)) >= last) && !(((uint)(*(((int*)vector)))) > ((uint)(_Val))))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        
        CProjectVariable* slotCopy;
        if (((byte)(inside)) != 0)
        {
            // The position is saved as an index before cxv runs. For example, start 0x1000 and
            // _Val 0x1038 give 56 / 28 = 2.
            int index = ((((int)((int)_Val - *(((int*)vector))))) / 28);
            if (((int)(last)) == *(((int*)((int)vector + 8)))) 
            {
                cxv(vector, 1u);
            }
            
            CProjectVariable* insideSlotCopy;
            // The source is rebuilt from the start word read after cxv, so the copy follows any
            // change of the start address. Index 2 with a new start of 0x5000 gives 0x5038.
            CProjectVariable* element = ((CProjectVariable*)(((int)(index * 28)) + *(((int*)vector))));
            // The destination is the end word read after cxv, not the value saved in last.
            insideSlot = (CProjectVariable*)(*(((int*)((int)vector + 4)))); insideSlotCopy = insideSlot;
            bool constructed = false;
            try
            {
                if (insideSlot == null)
                {
                    constructed = true;
                }
                else
                {
                    dau(insideSlot, element);
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    // This branch runs only when dau threw. The slot is handed to delete before
                    // the exception propagates, and the end word below is never advanced.
                    delete(insideSlotCopy, insideSlot);
                }
            }
            
            *(((int*)((int)vector + 4))) = (*(((int*)((int)vector + 4)))) + 28;
        }
        else
        {
            // _Val lies outside the storage, so it is used directly as the copy source even after
            // cxv.
            if (((int)(last)) == *(((int*)((int)vector + 8)))) 
            {
                cxv(vector, 1u);
            }
            
            slot = (CProjectVariable*)(*(((int*)((int)vector + 4)))); slotCopy = slot;
            bool constructedFromValue = false;
            try
            {
                if (slot == null)
                {
                    constructedFromValue = true;
                }
                else
                {
                    dau(slot, _Val);
                    constructedFromValue = true;
                }
            }
            finally
            {
                if (!constructedFromValue)
                {
                    delete(slotCopy, slot);
                }
            }
            
            *(((int*)((int)vector + 4))) = (*(((int*)((int)vector + 4)))) + 28;
        }
    }
    
    /// <summary>
    /// Stores whatever node address cxx returns as the iterator's only word, and returns the
    /// iterator.
    /// </summary>
    internal static unsafe std.hh*
    InsertKeyValue(std.hf* tree, std.hh* iterator, NativeElement* _Keyval)
    {
        *(((int*)iterator)) = (int)cxx(tree, _Keyval);
        return iterator;
    }
    
    /// <summary>
    /// Returns the head node address stored at byte 4 of the tree, reinterpreted as a pointer to a
    /// node pointer.
    /// </summary>
    internal static unsafe std.hj._Node**
    GetTreeHeadPointer(std.hf* tree)
    {
        return (std.hj._Node**)(*(((int*)((int)tree + 4))));
    }
    
    /// <summary>
    /// The value part of a node starts 12 bytes after its address.
    /// </summary>
    internal static unsafe NativeElement*
    GetNodeValue2(std.hj._Node* _Pnode)
    {
        return ((NativeElement*)(((int)_Pnode + 12)));
    }
    
    /// <summary>
    /// Sets the iterator's single word to the node address; _Plist does not reach the iterator.
    /// </summary>
    internal static unsafe std.hg*
    InitIteratorFromNode(std.hg* iterator, std.hj._Node* _Pnode, std.hk* _Plist)
    {
        *(((int*)iterator)) = (int)_Pnode;
        return iterator;
    }
    
    /// <summary>
    /// Hands the iterator to cyc, reinterpreted as the std.hi type, and returns the same address.
    /// </summary>
    internal static unsafe std.hg*
    InitializeIterator(std.hg* iterator)
    {
        cyc(((std.hi*)iterator));
        return iterator;
    }
    
    /// <summary>
    /// Two iterators are equal when their first words hold the same node address.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IteratorsEqual(std.hg* iterator, std.hg* _Right)
    {
        return ((((byte)((((*(((int*)iterator)) == *(((int*)_Right)))) 
                    ? 1
                    : 0))) != ((byte)(0))));
    }
    
    internal static unsafe std.ha*
    GetNodeValueRef(std.hi* iterator)
    {
        return (std.ha*)(*(((int*)iterator)) + 12);
    }
    
    /// <summary>
    /// Returns the iterator's first word as a node pointer.
    /// </summary>
    internal static unsafe std.hj._Node*
    GetNodeFromIterator(std.hi* iterator)
    {
        return (std.hj._Node*)(*(((int*)iterator)));
    }
    
    internal static unsafe std.hh*
    SetTreeIteratorNode(std.hh* iterator, std.hj._Node* _Pnode, std.hk* _Plist)
    {
        *(((int*)iterator)) = (int)_Pnode;
        return iterator;
    }
    
    internal static unsafe std.ha*
    GetTreeNodeValueRef(std.hh* iterator)
    {
        return (std.ha*)(*(((int*)iterator)) + 12);
    }
    
    /// <summary>
    /// Uses the same start &lt;= _Ptr &lt; end test as InsertProjectVariable. With start 0x1000 and
    /// end 0x1038 (two elements), 0x1000 and 0x101C are inside and 0x1038 is not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsInVectorRange(std.hc* vector, CProjectVariable* _Ptr)
    {
        int inside;
        if (!(((uint)(_Ptr)) >= ((uint)(*(((int*)((int)vector + 4)))))) && !(((uint)(*(((int*)vector)))) > ((uint)(_Ptr))))
        {
            inside = 1;
        }
        else
        {
            inside = 0;
        }
        
        return ((byte)(inside)) != 0;
    }
    
    internal static unsafe void
    NoOpProjectVariableRange(std.hc* vector, CProjectVariable* first, CProjectVariable* last)
    {
    }
    
    internal static unsafe std.hj._Node**
    CastToNodePointer2(std.hj._Node* _Pnode)
    {
        return ((std.hj._Node**)(_Pnode));
    }
    
    internal static unsafe std.ha*
    GetNodeValueSlot(std.hj._Node* _Pnode)
    {
        return ((std.ha*)(((int)_Pnode + 12)));
    }
    
    internal static unsafe std.ha*
    GetIteratorValue(std.hg* iterator)
    {
        return (std.ha*)(*(((int*)iterator)) + 12);
    }
    
    internal static unsafe std.hi*
    SetNodeIteratorNode(std.hi* iterator, std.hj._Node* _Pnode, std.hk* _Plist)
    {
        *(((int*)iterator)) = (int)_Pnode;
        return iterator;
    }
    
    /// <summary>
    /// Capacity is (capacity word - start word) / 28. For example, 0x1000 to 0x1070 gives 112 / 28
    /// = 4.
    /// </summary>
    internal static unsafe uint
    GetVectorCapacityCount(std.hc* vector)
    {
        return ((uint)(((((((int)((int)(*(((int*)((int)vector + 8)))) - *(((int*)vector)))))) / 28))));
    }
    
    /// <summary>
    /// Size is (end word - start word) / 28. An empty vector, where both words are equal, gives 0.
    /// </summary>
    internal static unsafe uint
    GetVectorSize(std.hc* vector)
    {
        return ((uint)(((((((int)((int)(*(((int*)((int)vector + 4)))) - *(((int*)vector)))))) / 28))));
    }
    
    internal static unsafe uint
    GetMaxVectorSize(std.hc* vector)
    {
        return 153391689u;
    }
    
    /// <summary>
    /// Proposes capacity plus half of capacity, then raises the result to _Count if it is still
    /// smaller. Capacity 10 and _Count 1 give 15. Capacity 10 and _Count 20 give 20. Capacity 0
    /// gives 0, so _Count decides.
    /// </summary>
    internal static unsafe uint
    CalculateVectorGrowth(std.hc* vector, uint _Count)
    {
        uint grown;
        uint capacity = ((uint)(((((((int)((int)(*(((int*)((int)vector + 8)))) - *(((int*)vector)))))) / 28))));
        uint half = (capacity >> 1);
        // The check is written as limit - half < capacity so the sum is never formed when it would
        // pass the limit. For example, capacity 153391680 has half 76695840. 153391689 - 76695840
        // = 76695849 is less than capacity, so grown becomes 0 and _Count alone decides.
        if ((((153391689u - half)) < capacity))
        {
            grown = 0u;
        }
        else
        {
            grown = (half + capacity);
        }
        
        uint result = grown;
        if ((((result) < _Count)))
        {
            result = _Count;
        }
        
        return result;
    }
    
    /// <summary>
    /// Returns the address of the slot 4 bytes into the head node, the head node being the word at
    /// byte 4 of the tree.
    /// </summary>
    internal static unsafe std.hj._Node**
    GetTreeLeftLinkPointer(std.hf* tree)
    {
        return (std.hj._Node**)((*(((int*)((int)tree + 4)))) + 4);
    }
    
    /// <summary>
    /// The flag byte sits at byte 85 of a node, right after the byte at 84 that GetNodeColorFlag
    /// returns.
    /// </summary>
    internal static unsafe sbyte*
    GetNodeIsNilFlag(std.hj._Node* _Pnode)
    {
        return ((sbyte*)(((int)_Pnode + 85)));
    }
    
    /// <summary>
    /// Returns the address of the link slot at byte 4 of the node. GetNodeRightLink2 uses byte 8.
    /// </summary>
    internal static unsafe std.hj._Node**
    GetNodeLeftLink2(std.hj._Node* _Pnode)
    {
        return ((std.hj._Node**)(((int)_Pnode + 4)));
    }
    
    internal static unsafe std.hj._Node**
    GetNodeRightLink2(std.hj._Node* _Pnode)
    {
        return ((std.hj._Node**)(((int)_Pnode + 8)));
    }
    
    internal static unsafe void
    DeallocateProjectVariables(std.hl* allocator, CProjectVariable* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    
    internal static unsafe CProjectVariable*
    AllocateProjectVariables(std.hl* allocator, uint _Count)
    {
        return czb(_Count, 0);
    }
    
    internal static unsafe uint
    GetMaxProjectVariableCount(std.hl* allocator)
    {
        return 153391689u;
    }
    
    /// <summary>
    /// Reinterprets the same tree address as std.hk for czu, then passes czu's result to czc
    /// together with the tree, result and false. The result pointer is returned to the caller.
    /// </summary>
    internal static unsafe std.hn*
    InsertTreeValue(std.hf* tree, std.hn* result, std.ha* _Val)
    {
        czc(tree, result, czu(((std.hk*)tree), _Val), false);
        return result;
    }
    
    internal static unsafe CProjectVariable*
    ReturnProjectVariable(CProjectVariable* _Val)
    {
        return _Val;
    }
    
    internal static unsafe CProjectVariable*
    ReturnProjectVariableArg(CProjectVariable* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Follows the same guarded pattern as ConstructElementSafely, but uses dau for 28-byte
    /// elements. A null _Pdest skips construction, and a throwing dau sends the slot to delete
    /// before the exception continues.
    /// </summary>
    internal static unsafe void
    ConstructProjectVariable(std.hl* _Alval, CProjectVariable* _Pdest, CProjectVariable* _Src)
    {
        CProjectVariable* target = _Pdest;
        bool constructed = false;
        try
        {
            if (_Pdest == null)
            {
                constructed = true;
            }
            else
            {
                dau(_Pdest, _Src);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Pdest);
            }
        }
    }
    
    internal static unsafe NativeElement*
    CastToDorverenElement(std.ha* _Val)
    {
        return ((NativeElement*)(_Val));
    }
    
    /// <summary>
    /// Passes the address 12 bytes into the vector as the allocator to dah, the same layout
    /// CopyRangeToBuffer uses with cvg. The tag argument carries no caller data.
    /// </summary>
    internal static unsafe CProjectVariable*
    CopyProjectVariableRange(std.hc* vector, CProjectVariable* _First, CProjectVariable* _Last, CProjectVariable* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag, defaultTag; tag = defaultTag;
        return dah(_First, _Last, _Ptr, (std.hl*)((int)vector + 12), 0, tag);
    }
    
    /// <summary>
    /// This is the same guarded copy as ConstructProjectVariable, with the slot and value in
    /// different parameter positions.
    /// </summary>
    internal static unsafe void
    ConstructProjectVariableAt(std.hl* allocator, CProjectVariable* _Ptr, CProjectVariable* _Val)
    {
        CProjectVariable* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
            }
            else
            {
                dau(_Ptr, _Val);
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }
    
    internal static unsafe void
    DeallocateTreeNodes(std.hp* allocator, std.hj._Node* _Ptr, uint count)
    {
        delete(_Ptr);
    }
    
    /// <summary>
    /// Hands the iterator to czq, reinterpreted as std.hi, and returns it. ResetIteratorPosition
    /// does the same for the other iterator type.
    /// </summary>
    internal static unsafe std.hh*
    ResetTreeIterator(std.hh* iterator)
    {
        czq(((std.hi*)iterator));
        return iterator;
    }
    
    /// <summary>
    /// Returns a fixed node limit that does not read the tree. GetMaxNodeAllocationCount returns
    /// the same value.
    /// </summary>
    internal static unsafe uint
    GetMaxTreeNodeCount(std.hf* tree)
    {
        return 59652323u;
    }
    
    /// <summary>
    /// Returns the address of the slot 8 bytes into the head node.
    /// </summary>
    internal static unsafe std.hj._Node**
    GetTreeRootSlot(std.hf* tree)
    {
        return (std.hj._Node**)((*(((int*)((int)tree + 4)))) + 8);
    }
    
    internal static unsafe sbyte*
    GetNodeColorFlag(std.hj._Node* _Pnode)
    {
        return ((sbyte*)(((int)_Pnode + 84)));
    }
    
    internal static unsafe std.hg*
    ResetIteratorPosition(std.hg* iterator)
    {
        czq(((std.hi*)iterator));
        return iterator;
    }
    
    internal static unsafe uint
    GetMaxNodeAllocationCount(NativeOrderKey* orderKey)
    {
        return 59652323u;
    }
    
    internal static unsafe std.ha*
    PassThroughDorverenValue(std.ha* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// This is the allocator-explicit form of CopyProjectVariableRange and makes the same dah call.
    /// </summary>
    internal static unsafe CProjectVariable*
    CopyProjectVariableRangeWithAllocator(CProjectVariable* _First, CProjectVariable* _Last, CProjectVariable* _Dest, std.hl* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag, defaultTag; tag = defaultTag;
        return dah(_First, _Last, _Dest, _Al, 0, tag);
    }
    
    internal static unsafe std._Nonscalar_ptr_iterator_tag
    CreateDefaultIteratorTag(CProjectVariable* first, CProjectVariable* last)
    {
        std._Nonscalar_ptr_iterator_tag tag;
        return tag;
    }
    
    internal static unsafe std.ha*
    ReturnDorverenValue(std.ha* _Val)
    {
        return _Val;
    }
    
    internal static unsafe std.hh*
    ReturnTreeIterator(std.hh* _Arg)
    {
        return _Arg;
    }
    
    internal static unsafe std.hj._Node*
    AllocateTreeNodes(std.hp* allocator, uint _Count)
    {
        return dam(_Count, 0);
    }
    
    internal static unsafe CProjectVariable*
    NullProjectVariable(CProjectVariable* variable)
    {
        return null;
    }
    
    internal static unsafe std.hh*
    ReturnTreeIteratorRef(std.hh* _Arg)
    {
        return _Arg;
    }
    
    internal static unsafe NativeElement*
    ReturnDorverenElement(NativeElement* _Arg)
    {
        return _Arg;
    }
    
    /// <summary>
    /// Reports empty when the word at byte 16 of the structure is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsEmptyContainer(WideString* value)
    {
        return ((((byte)(((((*(((int*)((int)value + 16)))) == 0))
                    ? 1
                    : 0))) != ((byte)(0))));
    }
    
    /// <summary>
    /// A CComBSTR holds just the string pointer in its first word; this returns that word as char*.
    /// </summary>
    internal static unsafe char*
    GetBstrPointer(ATL.CComBSTR* bstr)
    {
        return (char*)(*(((int*)bstr)));
    }
    
    /// <summary>
    /// True when the stored pointer is zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsBstrNull(ATL.CComBSTR* bstr)
    {
        return ((((byte)((((*(((int*)bstr)) == 0))
                    ? 1
                    : 0))) != ((byte)(0))));
    }
    
    /// <summary>
    /// A null pSrc stores a zero pointer. Otherwise SysAllocString makes a copy that the structure
    /// then holds.
    /// </summary>
    internal static unsafe ATL.CComBSTR*
    AssignBstr(ATL.CComBSTR* bstr, char* pSrc)
    {
        if (((pSrc == null)))
        {
            *(((int*)bstr)) = 0;
        }
        else
        {
            char* allocated = SysAllocString(pSrc);
            *(((int*)bstr)) = (int)allocated;
            // A null result from SysAllocString goes to ThrowIfFailedHResult with the code that it
            // turns into a memory exception. The null pointer has already been stored by then.
            if ((((byte)((((allocated == null))
                            ? 1
                            : 0)) != ((byte)(0)))))
            {
                ThrowIfFailedHResult((-2147024882));
            }
        }
        
        return bstr;
    }
    
    /// <summary>
    /// Passes the stored pointer to SysFreeString, which accepts a null pointer. The word itself is
    /// left unchanged.
    /// </summary>
    internal static unsafe void
    FreeBstr(ATL.CComBSTR* bstr)
    {
        SysFreeString((char*)(*(((int*)bstr))));
    }
    
    /// <summary>
    /// Always throws for any hr: one code raises AfxThrowMemoryException, and every other value
    /// goes to AfxThrowOleException. Callers must check for failure before calling it.
    /// </summary>
    internal static void
    ThrowIfFailedHResult(int hr)
    {
        if ((((hr == -2147024882))))
        {
            AfxThrowMemoryException();
        }
        
        AfxThrowOleException(hr);
    }
    
    internal static unsafe CCultureInfoHelper*
    ReturnCultureInfoHelper(CCultureInfoHelper* helper, CCultureInfoHelper* other)
    {
        return helper;
    }
    
    /// <summary>
    /// Compares the two buffers as managed strings and returns the usual negative, zero or positive
    /// result. Each string is copied through iil and read up to its null terminator.
    /// </summary>
    internal static unsafe int
    CompareStringsWithLcid(AtlHandle* s1, AtlHandle* s2, [MarshalAs(UnmanagedType.U1)] bool bIgnoreCase, int lcid)
    {
        // Only a positive lcid selects a specific culture. Zero or a negative value falls through
        // to the default comparison.
        if ((((lcid > 0))))
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.GetCultureInfo(lcid);
            if (((culture != null)))
            {
                return string.Compare(new string(iil(((NativeCharBuffer*)s1))), new string(iil(((NativeCharBuffer*)s2))), bIgnoreCase, culture);
            }
        }
        
        // Without a specific culture, string.Compare uses the current culture with the given case
        // rule.
        return string.Compare(new string(iil(((NativeCharBuffer*)s1))), new string(iil(((NativeCharBuffer*)s2))), bIgnoreCase);
    }
    
    /// <summary>
    /// Picks the UI culture from the "UILanguage" value under the Settings key for the server or
    /// Report32 registry root. It tries the current-user hive first, then the local-machine hive,
    /// then neutral English. It returns the chosen LCID and writes it back to the user hive when it
    /// differs from what was read there.
    /// </summary>
    internal static uint
    GetUiLanguageLcid([MarshalAs(UnmanagedType.U1)] bool isServer)
    {
        System.Globalization.CultureInfo culture;
        System.Text.StringBuilder keyPath;
        if (isServer)
        {
            keyPath = new System.Text.StringBuilder(EltaNor.Common.ApplicationInfoHelper.RegistryRoot(EltaNor.Common.ApplicationType.Server));
            keyPath.Append("\\Settings");
        }
        else
        {
            keyPath = new System.Text.StringBuilder(EltaNor.Common.ApplicationInfoHelper.RegistryRoot(EltaNor.Common.ApplicationType.Report32));
            keyPath.Append("\\Settings");
        }
        
        string userLanguage;
        // The assembly holding OVConnection is passed to CheckAndConvertLanguage with each
        // registry value.
        System.Reflection.Assembly assembly = System.Reflection.Assembly.GetAssembly(typeof(EvroLix.ObjectModel.OVConnection));
        userLanguage = EltaNor.Common.UILanguageHelper.FetchCultureFromRegistry(Microsoft.Win32.Registry.CurrentUser, keyPath.ToString(), "UILanguage");
        culture = EltaNor.Common.UILanguageHelper.CheckAndConvertLanguage(assembly, userLanguage);
        // A null culture means the user value did not convert, so the same key is read from the
        // local-machine hive.
        if (((culture == null)))
        {
            string machineLanguage;
            machineLanguage = EltaNor.Common.UILanguageHelper.FetchCultureFromRegistry(Microsoft.Win32.Registry.LocalMachine, keyPath.ToString(), "UILanguage");
            culture = EltaNor.Common.UILanguageHelper.CheckAndConvertLanguage(assembly, machineLanguage);
            if (((culture == null)))
            {
                // If neither hive gives a usable culture, "en" is used; its neutral LCID is 9.
                culture = new System.Globalization.CultureInfo("en");
            }
        }
        
        int lcid = culture.LCID;
        // Rewrites the user value only when it differs from the LCID's decimal text, ignoring
        // case. A user value of "1033" with LCID 1033 causes no write. A missing value compares
        // unequal, so the chosen LCID is saved.
        if ((string.Compare(((lcid).ToString()), userLanguage, true) != 0))
        {
            EltaNor.Common.UILanguageHelper.WriteCultureToRegistry(Microsoft.Win32.Registry.CurrentUser, keyPath.ToString(), "UILanguage", culture.LCID);
        }
        
        return ((uint)(culture.LCID));
    }
    
    internal static unsafe void
    ResetDataLinkAccessor(ListModelAccessors.CDataLinkListModelAccessor* accessor)
    {
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsDataLinkAccessorAtLimit(ListModelAccessors.CDataLinkListModelAccessor* accessor, int limit)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsDataLinkAccessorEmpty(ListModelAccessors.CDataLinkListModelAccessor* accessor)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    HasDataLinkLevelNames(ListModelAccessors.CDataLinkListModelAccessor* accessor, std.dy* levelNames)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsDataLinkAccessorReadOnly(ListModelAccessors.CDataLinkListModelAccessor* accessor)
    {
        return false;
    }
    
    internal static unsafe void
    SetDataLinkInverted(ListModelAccessors.CDataLinkListModelAccessor* accessor, [MarshalAs(UnmanagedType.U1)] bool isInverted)
    {
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsDataLinkAccessorValid(ListModelAccessors.CDataLinkListModelAccessor* accessor)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsDataLinkAccessorSorted(ListModelAccessors.CDataLinkListModelAccessor* accessor)
    {
        return false;
    }
    
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool
    IsDataLinkAccessorCached(ListModelAccessors.CDataLinkListModelAccessor* accessor)
    {
        return false;
    }
    
    internal static unsafe void
    SetDataLinkHierarchy(ListModelAccessors.CDataLinkListModelAccessor* accessor, AtlHandle* sHierarchy)
    {
    }
    
    /// <summary>
    /// Uses the same GCHandle scheme as AllocVariableHandle, for data link model words;
    /// FreeDataLinkModelHandle releases the handle and zeroes the word.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe ib*
    AllocDataLinkModelHandle(ib* handle)
    {
        System.IntPtr handlePointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(((int*)handle)) = (int)handlePointer.ToPointer();
        return handle;
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe void
    FreeDataLinkModelHandle(ib* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        gcHandle.Free();
        *(((int*)handle)) = 0;
    }
    
    /// <summary>
    /// Requires AllocDataLinkModelHandle to have stored a live handle. The model stays reachable
    /// while it is the target.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    [System.Security.SecurityCritical()]
    internal static unsafe ib*
    SetDataLinkModelHandleTarget(ib* handle, QuaneRa.Executor.ListObjectModel.DataLinkListModel t)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        gcHandle.Target = t;
        return handle;
    }
    
    /// <summary>
    /// Casts the target back to DataLinkListModel. A null target gives null, and another type
    /// throws InvalidCastException. GetDataLinkModelHandleTarget does the same.
    /// </summary>
    [System.Security.SecuritySafeCritical()]
    internal static unsafe QuaneRa.Executor.ListObjectModel.DataLinkListModel
    GetDataLinkModelFromHandle(ib* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        return ((QuaneRa.Executor.ListObjectModel.DataLinkListModel)(gcHandle.Target));
    }
    
    [System.Security.SecuritySafeCritical()]
    internal static unsafe QuaneRa.Executor.ListObjectModel.DataLinkListModel
    GetDataLinkModelHandleTarget(ib* handle)
    {
        System.IntPtr handlePointer = new System.IntPtr(*(((int*)handle)));
        System.Runtime.InteropServices.GCHandle gcHandle = ((System.Runtime.InteropServices.GCHandle)(handlePointer));
        return ((QuaneRa.Executor.ListObjectModel.DataLinkListModel)(gcHandle.Target));
    }
    
    /// <summary>
    /// Hands the shared pointer to dcq, reinterpreted as std.tr1.ii.
    /// </summary>
    internal static unsafe void
    ReleaseSharedListAccessor(std.tr1.ih* sharedPointer)
    {
        dcq(((std.tr1.ii*)sharedPointer));
    }
    
    /// <summary>
    /// Zeroes both words first, so the object starts empty whatever the memory held, then passes it
    /// and the accessor to dcy. The other Init*SharedAccessor methods repeat this with their own
    /// call.
    /// </summary>
    internal static unsafe std.tr1.ih*
    InitServerSharedAccessor(std.tr1.ih* sharedPointer, ListModelAccessors.CServerListModelAccessor* _Px)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        dcy(sharedPointer, _Px);
        return sharedPointer;
    }
    
    internal static unsafe std.tr1.ih*
    InitStringSharedAccessor(std.tr1.ih* sharedPointer, ListModelAccessors.CStringListModelAccessor* _Px)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        dcz(sharedPointer, _Px);
        return sharedPointer;
    }
    
    internal static unsafe std.tr1.ih*
    InitClientSharedAccessor(std.tr1.ih* sharedPointer, ListModelAccessors.CClientListModelAccessor* _Px)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        dda(sharedPointer, _Px);
        return sharedPointer;
    }
    
    internal static unsafe std.tr1.ih*
    InitRelationalSharedAccessor(std.tr1.ih* sharedPointer, ListModelAccessors.CRelationalListModelAccessor* _Px)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        ddb(sharedPointer, _Px);
        return sharedPointer;
    }
    
    internal static unsafe std.tr1.ih*
    InitDataLinkSharedAccessor(std.tr1.ih* sharedPointer, ListModelAccessors.CDataLinkListModelAccessor* _Px)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        ddc(sharedPointer, _Px);
        return sharedPointer;
    }
    
    internal static unsafe std.tr1.ih*
    InitBisSharedAccessor(std.tr1.ih* sharedPointer, ListModelAccessors.CBisListModelAccessor* _Px)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        ddd(sharedPointer, _Px);
        return sharedPointer;
    }
    
    /// <summary>
    /// Sets both words to zero and makes no further call.
    /// </summary>
    internal static unsafe std.tr1.ii*
    InitEmptySharedControl(std.tr1.ii* sharedPointer)
    {
        *(((int*)sharedPointer)) = 0;
        *(((int*)((int)sharedPointer + 4))) = 0;
        return sharedPointer;
    }
    
    /// <summary>
    /// Runs hue, then deletes the accessor only when bit 0 of flags is set. The address is returned
    /// either way. The other Destroy*Accessor methods repeat this with their own function.
    /// </summary>
    internal static unsafe void*
    DestroyServerAccessor(ListModelAccessors.CServerListModelAccessor* accessor, uint flags)
    {
        hue(accessor);
        if (((flags & 1u) != 0u))
        {
            delete(accessor);
        }
        
        return (void*)accessor;
    }
    
    internal static unsafe void*
    DestroyStringAccessor(ListModelAccessors.CStringListModelAccessor* accessor, uint flags)
    {
        ico(accessor);
        if (((flags & 1u) != 0u))
        {
            delete(accessor);
        }
        
        return (void*)accessor;
    }
    
    internal static unsafe void*
    DestroyClientAccessor(ListModelAccessors.CClientListModelAccessor* accessor, uint flags)
    {
        ctz(accessor);
        if (((flags & 1u) != 0u))
        {
            delete(accessor);
        }
        
        return (void*)accessor;
    }
    
    internal static unsafe void*
    DestroyRelationalAccessor(ListModelAccessors.CRelationalListModelAccessor* accessor, uint flags)
    {
        gwh(accessor);
        if (((flags & 1u) != 0u))
        {
            delete(accessor);
        }
        
        return (void*)accessor;
    }
    
    internal static unsafe void*
    DestroyDataLinkAccessor(ListModelAccessors.CDataLinkListModelAccessor* accessor, uint flags)
    {
        dbv(accessor);
        if (((flags & 1u) != 0u))
        {
            delete(accessor);
        }
        
        return (void*)accessor;
    }
    
    internal static unsafe void*
    DestroyBisAccessor(ListModelAccessors.CBisListModelAccessor* accessor, uint flags)
    {
        cgz(accessor);
        if (((flags & 1u) != 0u))
        {
            delete(accessor);
        }
        
        return (void*)accessor;
    }
    
    /// <summary>
    /// The accessor address is the word at byte 12 of the control block. A zero word does nothing;
    /// otherwise hue runs before delete. The other Release*AccessorControl methods follow the same
    /// steps.
    /// </summary>
    internal static unsafe void
    ReleaseServerAccessorControl(std.tr1.ij* control)
    {
        ListModelAccessors.CServerListModelAccessor* accessor = (ListModelAccessors.CServerListModelAccessor*)(*(((int*)((int)control + 12))));
        if (((accessor != null)))
        {
            hue(accessor);
            delete(accessor);
        }
    }
    
    internal static unsafe void
    ReleaseStringAccessorControl(std.tr1.ik* control)
    {
        ListModelAccessors.CStringListModelAccessor* accessor = (ListModelAccessors.CStringListModelAccessor*)(*(((int*)((int)control + 12))));
        if (((accessor != null)))
        {
            ico(accessor);
            delete(accessor);
        }
    }
    
    internal static unsafe void
    ReleaseClientAccessorControl(std.tr1.il* control)
    {
        ListModelAccessors.CClientListModelAccessor* accessor = (ListModelAccessors.CClientListModelAccessor*)(*(((int*)((int)control + 12))));
        if (((accessor != null)))
        {
            ctz(accessor);
            delete(accessor);
        }
    }
    
    internal static unsafe void
    ReleaseRelationalAccessorControl(std.tr1.im* control)
    {
        ListModelAccessors.CRelationalListModelAccessor* accessor = (ListModelAccessors.CRelationalListModelAccessor*)(*(((int*)((int)control + 12))));
        if (((accessor != null)))
        {
            gwh(accessor);
            delete(accessor);
        }
    }
    
    internal static unsafe void
    ReleaseDataLinkAccessorControl(std.tr1.io* control)
    {
        ListModelAccessors.CDataLinkListModelAccessor* accessor = (ListModelAccessors.CDataLinkListModelAccessor*)(*(((int*)((int)control + 12))));
        if (((accessor != null)))
        {
            dbv(accessor);
            delete(accessor);
        }
    }
    
    internal static unsafe void
    ReleaseBisAccessorControl(std.tr1.ip* control)
    {
        ListModelAccessors.CBisListModelAccessor* accessor = (ListModelAccessors.CBisListModelAccessor*)(*(((int*)((int)control + 12))));
        if (((accessor != null)))
        {
            cgz(accessor);
            delete(accessor);
        }
    }
    
    /// <summary>
    /// A pointer cast in C# keeps the address unchanged, so deu receives the accessor address as
    /// the interface pointer. The other Init*SharedPointer methods make the same call.
    /// </summary>
    internal static unsafe void
    InitServerSharedPointer(std.tr1.ih* sharedPointer, ListModelAccessors.CServerListModelAccessor* _Px, std.tr1._Ref_count_base* _Rx)
    {
        deu(((std.tr1.ii*)sharedPointer), ((ListModelAccessors.IListModelAccesor*)_Px), _Rx);
    }
    
    internal static unsafe void
    InitStringSharedPointer(std.tr1.ih* sharedPointer, ListModelAccessors.CStringListModelAccessor* _Px, std.tr1._Ref_count_base* _Rx)
    {
        deu(((std.tr1.ii*)sharedPointer), ((ListModelAccessors.IListModelAccesor*)_Px), _Rx);
    }
    
    internal static unsafe void
    InitClientSharedPointer(std.tr1.ih* sharedPointer, ListModelAccessors.CClientListModelAccessor* _Px, std.tr1._Ref_count_base* _Rx)
    {
        deu(((std.tr1.ii*)sharedPointer), ((ListModelAccessors.IListModelAccesor*)_Px), _Rx);
    }
    
    internal static unsafe void
    InitRelationalSharedPointer(std.tr1.ih* sharedPointer, ListModelAccessors.CRelationalListModelAccessor* _Px, std.tr1._Ref_count_base* _Rx)
    {
        deu(((std.tr1.ii*)sharedPointer), ((ListModelAccessors.IListModelAccesor*)_Px), _Rx);
    }
    
    internal static unsafe void
    InitDataLinkSharedPointer(std.tr1.ih* sharedPointer, ListModelAccessors.CDataLinkListModelAccessor* _Px, std.tr1._Ref_count_base* _Rx)
    {
        deu(((std.tr1.ii*)sharedPointer), ((ListModelAccessors.IListModelAccesor*)_Px), _Rx);
    }
    
    internal static unsafe void
    InitBisSharedPointer(std.tr1.ih* sharedPointer, ListModelAccessors.CBisListModelAccessor* _Px, std.tr1._Ref_count_base* _Rx)
    {
        deu(((std.tr1.ii*)sharedPointer), ((ListModelAccessors.IListModelAccesor*)_Px), _Rx);
    }
    
    /// <summary>
    /// Copies the bytes at 0 and 1, the word at 4 and the word at 24 directly. The structure at
    /// byte 8 is copied through diq. Bytes 2 and 3 are not copied.
    /// </summary>
    internal static unsafe CMemberDataReader*
    CopyMemberDataReader(CMemberDataReader* reader, CMemberDataReader* source)
    {
        *(((byte*)reader)) = *(((byte*)source));
        *(((byte*)((int)reader + 1))) = *(((byte*)((int)source + 1)));
        *(((int*)((int)reader + 4))) = *(((int*)((int)source + 4)));
        diq(((std.dy*)((int)reader + 8)), ((std.dy*)((int)source + 8)));
        *(((int*)((int)reader + 24))) = *(((int*)((int)source + 24)));
        return reader;
    }
    
    /// <summary>
    /// Runs dfw on the container as ja, then deletes it when bit 0 of flags is set.
    /// ResetMemberDataReaderContainer makes the same dfw call without deleting.
    /// </summary>
    internal static unsafe void*
    DestroyMemberDataReaderContainer(CMemberDataReaderContainer* container, uint flags)
    {
        dfw(((ja*)container));
        if (((flags & 1u) != 0u))
        {
            delete(container);
        }
        
        return (void*)container;
    }
    
    internal static unsafe void
    ResetMemberDataReaderContainer(CMemberDataReaderContainer* container)
    {
        dfw(((ja*)container));
    }
    
    /// <summary>
    /// The address is start word + _Pos * 4. Start 0x1000 with _Pos 3 gives 0x100C. _Pos must stay
    /// below GetElementCount to land on an element.
    /// </summary>
    internal static unsafe AtlHandle*
    GetElementAtOffset(std.dy* vector, uint _Pos)
    {
        return (AtlHandle*)(((int)(_Pos * 4u)) + *(((int*)vector)));
    }
}
