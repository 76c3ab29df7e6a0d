/*
 * Static helpers for the cell-property layer that work directly on native memory, storing every
 * pointer in a 4-byte int slot. They handle wide strings, arrays of 36-byte elements, node-based
 * trees whose values sit 12 bytes into each node, and a growable array of 4-byte hierarchy
 * handles. Most methods read or write fixed offsets and pass the real work to short-named routines
 * such as cil, iiu, cpr, csb and csm; the copy loops, construct helpers and tree teardown call
 * these once per element. A managed ClientListModel is reached through a GCHandle kept as an int
 * at a gx pointer, which must be allocated before its target is set or read, and freed once.
 */
using Microsoft.VisualC;
using QuaneRa.Executor.ListObjectModel;
using EvroLix.MTBridge;
using EvroLix.ObjectModel;
using EvroLix.WSDataProvider;
using EltaNor.CommonObjectModel;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Returns false for any pair, so an ordering built on it treats every two keys as equivalent.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsLessThanFalse(std.en* _Left, std.en* _Right)
    {
        return false;
    }

    internal unsafe static std.en* ReturnSecond(std.WideString* a, std.en* b)
    {
        return b;
    }

    internal unsafe static std.WideString* MoveStringFrom(std.WideString* a, std.WideString* _Right)
    {
        // Moving a string onto itself would free and then read the same buffer, so that case
        // returns a untouched.
        if ((IntPtr)a != (IntPtr)_Right)
        {
            // A capacity at offset 20 of 8 or more means offset 0 holds a heap pointer, which is
            // freed before a is reset to the empty inline state: capacity 7, length 0, first
            // character 0.
            if (8u <= (uint)(*(int*)((IntPtr)(void*)a + 20)))
            {
                delete((void*)(*(int*)(void*)a));
            }

            *(int*)((IntPtr)(void*)a + 20) = 7;
            *(int*)((IntPtr)(void*)a + 16) = 0;
            *(short*)(void*)a = 0;
            // A source with capacity below 8 keeps its characters inline, so length*2+2 bytes are
            // copied, terminator included; length 3 copies 8 bytes. Otherwise a takes over the
            // heap pointer and the source slot is zeroed so that only one string owns it. Length
            // and capacity then follow, and the source is left as an empty inline string.
            if ((uint)(*(int*)((IntPtr)(void*)_Right + 20)) < 8u)
            {
                memmove((void*)a, (void*)_Right, (uint)(*(int*)((IntPtr)(void*)_Right + 16) * 2 + 2));
            }
            else
            {
                *(int*)(void*)a = *(int*)(void*)_Right;
                *(int*)(void*)_Right = 0;
            }

            *(int*)((IntPtr)(void*)a + 16) = *(int*)((IntPtr)(void*)_Right + 16);
            *(int*)((IntPtr)(void*)a + 20) = *(int*)((IntPtr)(void*)_Right + 20);
            *(int*)((IntPtr)(void*)_Right + 20) = 7;
            *(int*)((IntPtr)(void*)_Right + 16) = 0;
            *(short*)(void*)_Right = 0;
        }

        return a;
    }

    internal unsafe static std.WideString* Identity(std.WideString* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Sets a to the empty inline state without freeing anything, then moves _Right into it.
    /// Because a's capacity is then 7, MoveStringFrom frees nothing, so any heap buffer a held
    /// beforehand is not released; call this only on storage holding no live string.
    /// </summary>
    internal unsafe static std.WideString* ResetAndMoveFrom(std.WideString* a, std.WideString* _Right)
    {
        *(int*)((IntPtr)(void*)a + 20) = 7;
        *(int*)((IntPtr)(void*)a + 16) = 0;
        *(short*)(void*)a = 0;
        MoveStringFrom(a, _Right);
        return a;
    }

    internal unsafe static int AssignFromPointer(std.WideString* a, char* _Ptr)
    {
        char* ptr = _Ptr;
        // Scans 2-byte units up to the first zero; n is the count before it, so a two-character
        // text ends 4 bytes past _Ptr and gives n = 2. An empty text gives n = 0.
        if (*(short*)(void*)_Ptr != 0)
        {
            do
            {
                ptr = (char*)((IntPtr)(void*)ptr + 2);
            }
            while (*(short*)(void*)ptr != 0);
        }

        uint n = (uint)(int)(((byte*)ptr - (byte*)_Ptr) / 2);
        // Offset 0 and the current length from offset 16 give cil a span covering all of a's
        // present content, together with the source and its length n.
        return cil(a, 0u, (uint)(*(int*)((IntPtr)(void*)a + 16)), _Ptr, n);
    }

    /// <summary>
    /// Returns the address 36 bytes into the property, viewed as its CDBValue; no copy is made.
    /// </summary>
    internal unsafe static CDBValue* GetCellValue(CCellProperty* a)
    {
        return (CDBValue*)((IntPtr)(void*)a + 36);
    }

    /// <summary>
    /// Null values report the Null type, and the three readers after it always succeed, giving an
    /// element set up by ijh, 0.0, or false.
    /// </summary>
    internal unsafe static EDBValueType.EDBValueType GetNullValueType(CDBValueNull* a)
    {
        return EDBValueType.EDBValueType.Null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadNullValue(CDBValueNull* a, Dorveren.NativeElement* result)
    {
        ijh((Dorveren.NativeElement*)(void*)result);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadNullAsDouble(CDBValueNull* a, double* result)
    {
        *(double*)(void*)result = (double)0;

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadNullAsBool(CDBValueNull* a, bool* result)
    {
        *(sbyte*)(void*)result = 0;

        return true;
    }

    /// <summary>
    /// Stores the int result of cmt into the 4-byte slot at b and returns b, so the caller's
    /// iterator receives it in place.
    /// </summary>
    internal unsafe static std.aj* InsertIntoMap(std.ga* a, std.aj* b, Dorveren.NativeElement* _Keyval)
    {
        *(int*)(void*)b = cmt(a, _Keyval);
        return b;
    }

    internal unsafe static std.fz* ClearAndReturn(std.fz* a)
    {
        crt((std.gi*)(void*)a);
        return a;
    }

    /// <summary>
    /// Reads the node address held at a and adds 12, the offset of a node's value also used by
    /// GetNodeValue.
    /// </summary>
    internal unsafe static std.gd* GetFirstNode(std.fz* a)
    {
        return (std.gd*)(*(int*)(void*)a + 12);
    }

    /// <summary>
    /// Zeroes only the 4-byte field at offset 4; the rest of the cell value is left as is.
    /// </summary>
    internal unsafe static void ResetCellValueFlag(COlapCellValue* a)
    {
        *(int*)((IntPtr)(void*)a + 4) = 0;
    }

    internal unsafe static ATL.AtlHandle* GetHeaderPointer(std.ai* a)
    {
        return (ATL.AtlHandle*)(*(int*)(void*)a);
    }

    /// <summary>
    /// These two copy the pointer at offset 4 or offset 0 of the array into b; InsertHierarchyItem
    /// treats those fields as past-the-last and first.
    /// </summary>
    internal unsafe static std.ai* GetSecondIterator(std.dy* a, std.ai* b)
    {
        *(int*)(void*)b = *(int*)((IntPtr)(void*)a + 4);
        return b;
    }

    internal unsafe static std.ai* GetFirstIterator(std.dy* a, std.ai* b)
    {
        *(int*)(void*)b = *(int*)(void*)a;
        return b;
    }

    /// <summary>
    /// Copies each 36-byte element in [_First, _Last) with CopyNativeElement and returns the
    /// destination just past the last copy. Three elements advance _Dest by 108 bytes, and an empty
    /// range returns _Dest unchanged. _Last must be reachable from _First in whole 36-byte steps,
    /// or the loop does not stop there.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CopyCellRange(Dorveren.NativeElement* _First, Dorveren.NativeElement* _Last, Dorveren.NativeElement* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                CopyNativeElement((Dorveren.NativeElement*)(void*)_Dest, (Dorveren.NativeElement*)(void*)_First);
                _Dest = (Dorveren.NativeElement*)((IntPtr)(void*)_Dest + 36);
                _First = (Dorveren.NativeElement*)((IntPtr)(void*)_First + 36);
            }
            while ((IntPtr)(void*)_First != (IntPtr)(void*)_Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Same element-by-element copy as CopyCellRange, with locals and no tag; returns the end of
    /// the written range.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CopyCellRangeForward(Dorveren.NativeElement* _First, Dorveren.NativeElement* _Last, Dorveren.NativeElement* _Dest)
    {
        Dorveren.NativeElement* ptr = _Dest;
        Dorveren.NativeElement* ptr2;
        ptr2 = _First;
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                CopyNativeElement((Dorveren.NativeElement*)(void*)ptr, (Dorveren.NativeElement*)(void*)ptr2);
                ptr = (Dorveren.NativeElement*)((IntPtr)(void*)ptr + 36);
                ptr2 = (Dorveren.NativeElement*)((IntPtr)(void*)ptr2 + 36);
            }
            while ((IntPtr)(void*)ptr2 != (IntPtr)(void*)_Last);
        }

        return ptr;
    }

    /// <summary>
    /// Passes a default tag to cnf together with the allocator; the tag carries no data.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CopyCellRangeAllocated(Dorveren.NativeElement* _First, Dorveren.NativeElement* _Last, Dorveren.NativeElement* _Dest, std.ElementAllocator* _Al)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        std._Nonscalar_ptr_iterator_tag defaultTag = default(std._Nonscalar_ptr_iterator_tag);
        tag = defaultTag;
        return cnf(_First, _Last, _Dest, _Al, tag);
    }

    /// <summary>
    /// The allocator handed to cnf is the field 12 bytes into the vector, after its three 4-byte
    /// pointers.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CopyCellRangeWithContainer(std.ElementVector* a, Dorveren.NativeElement* _First, Dorveren.NativeElement* _Last, Dorveren.NativeElement* _Ptr)
    {
        std._Nonscalar_ptr_iterator_tag tag = default(std._Nonscalar_ptr_iterator_tag);
        std._Nonscalar_ptr_iterator_tag defaultTag = default(std._Nonscalar_ptr_iterator_tag);
        tag = defaultTag;
        return cnf(_First, _Last, _Ptr, (std.ElementAllocator*)((IntPtr)(void*)a + 12), tag);
    }

    internal static int _AfxInitManaged()
    {
        return 0;
    }

    internal unsafe static std.ElementAllocator* GetAllocatorRef(std.ElementAllocator* a)
    {
        return a;
    }

    /// <summary>
    /// Zeroes the pointers at offsets 0, 4 and 8, so GetCellCount and GetCellCapacity report 0
    /// afterwards.
    /// </summary>
    internal unsafe static std.ElementVector* ResetVectorPointers(std.ElementVector* a)
    {
        *(int*)(void*)a = 0;
        *(int*)((IntPtr)(void*)a + 4) = 0;
        *(int*)((IntPtr)(void*)a + 8) = 0;
        return a;
    }

    /// <summary>
    /// A null _Ptr is a no-op. Otherwise iiu copies _Val into _Ptr, and the flag records that it
    /// finished. The finally block calls the two-argument delete only if iiu throws, and that
    /// delete has an empty body here, so the exception passes on with nothing freed.
    /// </summary>
    internal unsafe static void ConstructCellAt(std.ElementAllocator* a, Dorveren.NativeElement* _Ptr, Dorveren.NativeElement* _Val)
    {
        Dorveren.NativeElement* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
                return;
            }

            iiu((Dorveren.NativeElement*)(void*)_Ptr, (Dorveren.NativeElement*)(void*)_Val);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    internal unsafe static Dorveren.NativeElement* Identity(Dorveren.NativeElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same guarded copy as ConstructCellAt; the allocator argument is not read.
    /// </summary>
    internal unsafe static void ConstructCellAtDestination(std.ElementAllocator* _Alval, Dorveren.NativeElement* _Pdest, Dorveren.NativeElement* _Src)
    {
        Dorveren.NativeElement* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
                return;
            }

            iiu((Dorveren.NativeElement*)(void*)_Pdest, (Dorveren.NativeElement*)(void*)_Src);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    /// <summary>
    /// Reinterprets the property pointer as an element pointer at the same address.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CastToCell(CCellProperty* a)
    {
        return (Dorveren.NativeElement*)(void*)a;
    }

    /// <summary>
    /// Zeroes three 4-byte fields; the allocator argument is not used.
    /// </summary>
    internal unsafe static std.gg* InitializeEmptyList(std.gg* a, std.ElementAllocator* _Al)
    {
        *(int*)(void*)a = 0;
        *(int*)((IntPtr)(void*)a + 4) = 0;
        *(int*)((IntPtr)(void*)a + 8) = 0;
        return a;
    }

    [SpecialName]
    internal unsafe static std.ElementAllocator* AssignAllocator(std.ElementAllocator* a, std.ElementAllocator* b)
    {
        return a;
    }

    internal unsafe static Dorveren.NativeElement* Identity2(Dorveren.NativeElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same loop as CopyCellRange: returns _Dest advanced 36 bytes per copied element.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CopyCellRangeTagged(Dorveren.NativeElement* _First, Dorveren.NativeElement* _Last, Dorveren.NativeElement* _Dest, std._Nonscalar_ptr_iterator_tag tag)
    {
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                CopyNativeElement((Dorveren.NativeElement*)(void*)_Dest, (Dorveren.NativeElement*)(void*)_First);
                _Dest = (Dorveren.NativeElement*)((IntPtr)(void*)_Dest + 36);
                _First = (Dorveren.NativeElement*)((IntPtr)(void*)_First + 36);
            }
            while ((IntPtr)(void*)_First != (IntPtr)(void*)_Last);
        }

        return _Dest;
    }

    /// <summary>
    /// Same loop as CopyCellRangeForward, returning the end of the written range.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* CopyCellRangeRaw(Dorveren.NativeElement* _First, Dorveren.NativeElement* _Last, Dorveren.NativeElement* _Dest)
    {
        Dorveren.NativeElement* ptr = _Dest;
        Dorveren.NativeElement* ptr2;
        ptr2 = _First;
        if ((IntPtr)(void*)_First != (IntPtr)(void*)_Last)
        {
            do
            {
                CopyNativeElement((Dorveren.NativeElement*)(void*)ptr, (Dorveren.NativeElement*)(void*)ptr2);
                ptr = (Dorveren.NativeElement*)((IntPtr)(void*)ptr + 36);
                ptr2 = (Dorveren.NativeElement*)((IntPtr)(void*)ptr2 + 36);
            }
            while ((IntPtr)(void*)ptr2 != (IntPtr)(void*)_Last);
        }

        return ptr;
    }

    /// <summary>
    /// Copies the vector's first pointer into the iterator; GetEndIterator does the same with the
    /// pointer at offset 4.
    /// </summary>
    internal unsafe static std.ElementIterator* GetBeginIterator(std.ElementVector* a, std.ElementIterator* b)
    {
        *(int*)(void*)b = *(int*)(void*)a;
        return b;
    }

    /// <summary>
    /// Steps the stored raw pointer by one 36-byte element, with no check against the vector's end.
    /// </summary>
    internal unsafe static std.IndexHolder* AdvanceCellIterator(std.IndexHolder* a)
    {
        *(int*)(void*)a = *(int*)(void*)a + 36;
        return a;
    }

    internal unsafe static void NoOpIteratorCheck(std.IndexHolder* a, std.IndexHolder* b)
    {
    }

    /// <summary>
    /// Iterators compare equal when they hold the same raw address; which container they came from
    /// is not checked.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsIteratorEqual(std.IndexHolder* a, std.IndexHolder* _Right)
    {
        return *(int*)(void*)a == *(int*)(void*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsIteratorNotEqual(std.IndexHolder* a, std.IndexHolder* _Right)
    {
        return !(*(int*)(void*)a == *(int*)(void*)_Right);
    }

    /// <summary>
    /// Stores only the element address; _Pvector is ignored, so the iterator keeps no link to its
    /// vector.
    /// </summary>
    internal unsafe static std.IndexHolder* InitializeIterator(std.IndexHolder* a, Dorveren.NativeElement* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)(void*)a = (int)_Parg;
        return a;
    }

    internal unsafe static std.ElementIterator* InitializeConstIterator(std.ElementIterator* a, Dorveren.NativeElement* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)(void*)a = (int)_Parg;
        return a;
    }

    internal unsafe static std.ElementIterator* GetEndIterator(std.ElementVector* a, std.ElementIterator* b)
    {
        *(int*)(void*)b = *(int*)((IntPtr)(void*)a + 4);
        return b;
    }

    /// <summary>
    /// cod receives the count and 0; the allocator a is not consulted.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* AllocateCells(std.ElementAllocator* a, uint _Count)
    {
        return cod(_Count, 0);
    }

    /// <summary>
    /// Counts come from byte distances divided by 36: first at 1000 and last at 1072 gives 72 / 36
    /// = 2. Capacity uses the end pointer at offset 8 the same way.
    /// </summary>
    internal unsafe static uint GetCellCount(std.ElementVector* a)
    {
        return (uint)((*(int*)((IntPtr)(void*)a + 4) - *(int*)(void*)a) / 36);
    }

    internal unsafe static uint GetCellCapacity(std.ElementVector* a)
    {
        return (uint)((*(int*)((IntPtr)(void*)a + 8) - *(int*)(void*)a) / 36);
    }

    /// <summary>
    /// Both size limits are fixed constants and ignore their argument.
    /// </summary>
    internal unsafe static uint GetMaxCellCount(std.ElementAllocator* a)
    {
        return 119304647u;
    }

    internal unsafe static uint GetMaxSize(std.ElementVector* a)
    {
        return 119304647u;
    }

    internal unsafe static Dorveren.NativeElement* GetIteratorTarget(std.IndexHolder* a)
    {
        return (Dorveren.NativeElement*)(*(int*)(void*)a);
    }

    internal unsafe static void ReleaseList(std.gg* a)
    {
    }

    /// <summary>
    /// Returns a default tag; neither element pointer is read.
    /// </summary>
    internal unsafe static std._Nonscalar_ptr_iterator_tag CompareCellTags(Dorveren.NativeElement* a, Dorveren.NativeElement* b)
    {
        std._Nonscalar_ptr_iterator_tag result = default(std._Nonscalar_ptr_iterator_tag);
        return result;
    }

    /// <summary>
    /// count is ignored; only the start pointer is freed.
    /// </summary>
    internal unsafe static void DeallocateCells(std.ElementAllocator* a, Dorveren.NativeElement* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    internal unsafe static void DestroyVectorStorage(std.ElementVector* a)
    {
        cos(a);
    }

    /// <summary>
    /// Copies the pointer at offset 4 of the map into b; GetRootNode and the root link helpers read
    /// that same field.
    /// </summary>
    internal unsafe static std.aj* GetHeadPointer(std.ga* a, std.aj* b)
    {
        *(int*)(void*)b = *(int*)((IntPtr)(void*)a + 4);
        return b;
    }

    /// <summary>
    /// Same pattern as InsertIntoMap, with iou supplying the int written into b.
    /// </summary>
    internal unsafe static std.fz* InsertIntoMapAt(std.ga* a, std.fz* b, Dorveren.NativeElement* _Keyval)
    {
        *(int*)(void*)b = iou(a, _Keyval);
        return b;
    }

    internal unsafe static std.gi* ResetNodePointer(std.gi* a)
    {
        *(int*)(void*)a = 0;
        return a;
    }

    internal unsafe static std.aj* ResetIterator(std.aj* a)
    {
        *(int*)(void*)a = 0;
        return a;
    }

    /// <summary>
    /// coy runs on the slot viewed as std.gi; ClearNodeLink does the same for std.fz.
    /// </summary>
    internal unsafe static std.aj* ClearIteratorNode(std.aj* a)
    {
        coy((std.gi*)(void*)a);
        return a;
    }

    internal unsafe static std.fz* ClearNodeLink(std.fz* a)
    {
        coy((std.gi*)(void*)a);
        return a;
    }

    /// <summary>
    /// The comparer argument is not read; the ordering comes entirely from ijg.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsCellLess(std.an* a, Dorveren.NativeElement* _Left, Dorveren.NativeElement* _Right)
    {
        return ijg(_Left, _Right);
    }

    internal unsafe static Dorveren.NativeElement* CastToCellPointer(std.gd* _Val)
    {
        return (Dorveren.NativeElement*)(void*)_Val;
    }

    /// <summary>
    /// A tree node's value starts 12 bytes in; GetNodeValue and the GetNodeFrom helpers use the
    /// same offset.
    /// </summary>
    internal unsafe static Dorveren.NativeElement* GetNodeValuePointer(std.gc._Node* _Pnode)
    {
        return (Dorveren.NativeElement*)((IntPtr)(void*)_Pnode + 12);
    }

    internal unsafe static bool* Identity(bool* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.fz* Identity(std.fz* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Fixed node limit, independent of the allocator or map passed in.
    /// </summary>
    internal unsafe static uint GetMaxNodeCount(std.gn* a)
    {
        return 56512727u;
    }

    internal unsafe static uint GetMaxMapSize(std.ga* a)
    {
        return 56512727u;
    }

    internal unsafe static bool* Identity2(bool* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.fz* Identity2(std.fz* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Dorveren.NativeElement* Identity3(Dorveren.NativeElement* _Arg)
    {
        return _Arg;
    }

    internal unsafe static CCellProperty* Identity(CCellProperty* _Arg)
    {
        return _Arg;
    }

    internal unsafe static Dorveren.NativeElement* Identity4(Dorveren.NativeElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// cpr receives the destination, the 36-byte element at the start of _Right and the
    /// CCellProperty 36 bytes in, so each value here is an element followed by its property.
    /// </summary>
    internal unsafe static std.gd* CopyAssignCellNode(std.gd* a, std.gd* _Right)
    {
        cpr((std.gq*)(void*)a, (Dorveren.NativeElement*)(void*)_Right, (CCellProperty*)((IntPtr)(void*)_Right + 36));
        return a;
    }

    /// <summary>
    /// Same null check and guarded construction as ConstructCellAt, built through cpr from both
    /// halves of _Val.
    /// </summary>
    internal unsafe static void ConstructCellNode(std.gn* a, std.gd* _Ptr, std.gd* _Val)
    {
        std.gd* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
                return;
            }

            cpr((std.gq*)(void*)_Ptr, (Dorveren.NativeElement*)(void*)_Val, (CCellProperty*)((IntPtr)(void*)_Val + 36));
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    /// <summary>
    /// Identical to ConstructCellNode apart from parameter names; the allocator is not read.
    /// </summary>
    internal unsafe static void ConstructCellNodeAtDestination(std.gn* _Alval, std.gd* _Pdest, std.gd* _Src)
    {
        std.gd* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
                return;
            }

            cpr((std.gq*)(void*)_Pdest, (Dorveren.NativeElement*)(void*)_Src, (CCellProperty*)((IntPtr)(void*)_Src + 36));
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    internal unsafe static std.gd* Identity(std.gd* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// cpx builds a node from _Val with a viewed as std.gk, then cpk places it at _Where and fills
    /// the iterator b.
    /// </summary>
    internal unsafe static std.fz* InsertNodeAt(std.ga* a, std.fz* b, std.aj _Where, std.gd* _Val)
    {
        cpk(a, b, _Where, (std.gc._Node*)cpx((std.gk*)(void*)a, _Val));
        return b;
    }

    internal unsafe static CCellProperty* Identity2(CCellProperty* _Arg)
    {
        return _Arg;
    }

    internal unsafe static std.gd* ConstructCellValue(std.gd* a, Dorveren.NativeElement* _Val1, CCellProperty* _Val2)
    {
        iov((std.gq*)(void*)a, _Val1, _Val2);
        return a;
    }

    /// <summary>
    /// Writes pPimpl into the first 4-byte field of the value and returns the value.
    /// </summary>
    internal unsafe static CDBValue* SetValuePimpl(CDBValue* a, IDBValuePimpl* pPimpl)
    {
        *(int*)(void*)a = (int)pPimpl;
        return a;
    }

    /// <summary>
    /// Empty values mirror the null readers: fixed Empty type, success, and zero or ijh-initialized
    /// results.
    /// </summary>
    internal unsafe static EDBValueType.EDBValueType GetEmptyValueType(CDBValueEmpty* a)
    {
        return EDBValueType.EDBValueType.Empty;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadEmptyValue(CDBValueEmpty* a, Dorveren.NativeElement* result)
    {
        ijh((Dorveren.NativeElement*)(void*)result);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadEmptyAsDouble(CDBValueEmpty* a, double* result)
    {
        *(double*)(void*)result = (double)0;

        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadEmptyAsBool(CDBValueEmpty* a, bool* result)
    {
        *(sbyte*)(void*)result = 0;

        return true;
    }

    /// <summary>
    /// Each of these four reads the node address stored at a and returns its value part 12 bytes
    /// in; only the wrapper type differs.
    /// </summary>
    internal unsafe static std.gd* GetNodeFromIterator(std.aj* a)
    {
        return (std.gd*)(*(int*)(void*)a + 12);
    }

    internal unsafe static std.gd* GetNodeFromPointer(std.fz* a)
    {
        return (std.gd*)(*(int*)(void*)a + 12);
    }

    internal unsafe static std.gd* GetNodeFromLinkA(std.gi* a)
    {
        return (std.gd*)(*(int*)(void*)a + 12);
    }

    internal unsafe static std.gd* GetNodeFromLinkB(std.gi* a)
    {
        return (std.gd*)(*(int*)(void*)a + 12);
    }

    /// <summary>
    /// These initializers and the allocator assignment below return a unchanged. InitializeTree
    /// copies the comparer into a local that is then discarded, so no comparer state is kept.
    /// </summary>
    internal unsafe static std.gj* InitializeComparer(std.gj* a, std.an _Parg)
    {
        return a;
    }

    internal unsafe static std.gs* InitializeNodeAllocator(std.gs* a, std.gn* b)
    {
        return a;
    }

    internal unsafe static std.gc* InitializeTree(std.gc* a, std.an* _Parg, std.gn* _Al)
    {
        std.an comparer = *_Parg;
        return a;
    }

    [SpecialName]
    internal unsafe static std.gn* AssignNodeAllocator(std.gn* a, std.gn* b)
    {
        return a;
    }

    internal unsafe static std.gn* Identity(std.gn* a)
    {
        return a;
    }

    /// <summary>
    /// Frees the pointer held at offset 4 of a; the slot still holds the old value afterwards.
    /// </summary>
    internal unsafe static void DeleteListNode(std.gk* a)
    {
        delete((void*)(*(int*)((IntPtr)(void*)a + 4)));
    }

    internal unsafe static void ClearMapStorage(std.gr* a)
    {
        cri((std.ga*)(void*)a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsIteratorEqualNode(std.aj* a, std.aj* _Right)
    {
        return *(int*)(void*)a == *(int*)(void*)_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsIteratorNotEqualNode(std.aj* a, std.aj* _Right)
    {
        return !(*(int*)(void*)a == *(int*)(void*)_Right);
    }

    internal unsafe static std.gc._Node* GetNodeLink(std.gi* a)
    {
        return (std.gc._Node*)(*(int*)(void*)a);
    }

    internal unsafe static sbyte* Identity(sbyte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchanges the two bytes through a temporary.
    /// </summary>
    internal unsafe static void SwapBytes(sbyte* _Left, sbyte* _Right)
    {
        sbyte b = default(sbyte);
        b = *_Left;
        *_Left = *_Right;
        *_Right = b;
    }

    internal unsafe static std.aj* ClearIteratorNodeLink(std.aj* a)
    {
        crt((std.gi*)(void*)a);
        return a;
    }

    internal unsafe static std.fz* GetHeadPointerFrom(std.ga* a, std.fz* b)
    {
        *(int*)(void*)b = *(int*)((IntPtr)(void*)a + 4);
        return b;
    }

    /// <summary>
    /// Stores the node address only; _Plist is ignored, as in the two iterator initializers after
    /// it.
    /// </summary>
    internal unsafe static std.gi* InitializeNodeLink(std.gi* a, std.gc._Node* _Pnode, std.gk* _Plist)
    {
        *(int*)(void*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static std.aj* InitializeIteratorNode(std.aj* a, std.gc._Node* _Pnode, std.gk* _Plist)
    {
        *(int*)(void*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static std.fz* InitializeNodeIterator(std.fz* a, std.gc._Node* _Pnode, std.gk* _Plist)
    {
        *(int*)(void*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static std.gc._Node* AllocateNodes(std.gs* a, uint _Count)
    {
        return crw(_Count, 0);
    }

    /// <summary>
    /// Placement form: returns _Where unchanged and allocates nothing; size is ignored.
    /// </summary>
    internal unsafe static void* PlacementNew(uint size, void* _Where)
    {
        return _Where;
    }

    /// <summary>
    /// The two-argument delete has an empty body. The construct helpers call it after a failed
    /// copy, so such a failure releases nothing.
    /// </summary>
    internal unsafe static void delete(void* a, void* b)
    {
    }

    internal unsafe static Dorveren.NativeElement* Identity5(Dorveren.NativeElement* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Passes the whole of _Right to cie: start 0 and length uint.MaxValue.
    /// </summary>
    internal unsafe static std.WideString* MoveStringAssign(std.WideString* a, std.WideString* _Right)
    {
        return cie(a, _Right, default(uint), uint.MaxValue);
    }

    internal unsafe static CCellProperty* Identity3(CCellProperty* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Like CopyAssignCellNode but through csb: the element at _Right and the property 36 bytes in.
    /// </summary>
    internal unsafe static std.gd* AssignCellValue(std.gd* a, std.gd* _Right)
    {
        csb((std.gq*)(void*)a, (Dorveren.NativeElement*)(void*)_Right, (CCellProperty*)((IntPtr)(void*)_Right + 36));
        return a;
    }

    /// <summary>
    /// Same guarded construction as ConstructCellNode, building through csb.
    /// </summary>
    internal unsafe static void ConstructCellValueNode(std.gn* a, std.gd* _Ptr, std.gd* _Val)
    {
        std.gd* ptr = _Ptr;
        bool flag = false;
        try
        {
            if (_Ptr == null)
            {
                flag = true;
                return;
            }

            csb((std.gq*)(void*)_Ptr, (Dorveren.NativeElement*)(void*)_Val, (CCellProperty*)((IntPtr)(void*)_Val + 36));
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }

    internal unsafe static void ConstructCellValueAtDestination(std.gn* _Alval, std.gd* _Pdest, std.gd* _Src)
    {
        std.gd* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
                return;
            }

            csb((std.gq*)(void*)_Pdest, (Dorveren.NativeElement*)(void*)_Src, (CCellProperty*)((IntPtr)(void*)_Src + 36));
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }

    internal unsafe static std.gd* Identity2(std.gd* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Offset 88 of a node; the byte after it, at 89, is the flag DestroyTreeNodes tests to stop.
    /// </summary>
    internal unsafe static sbyte* GetNodeDataPointer(std.gc._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)(void*)_Pnode + 88);
    }

    internal unsafe static void ResetCellNode(std.gd* a)
    {
        csm((std.gq*)(void*)a);
    }

    /// <summary>
    /// csm always runs first; bit 0 of b decides whether the memory is also freed. b = 1 frees it,
    /// b = 0 leaves it to the caller, and the pointer is returned either way.
    /// </summary>
    internal unsafe static void* ReleaseCellNode(std.gd* a, uint b)
    {
        csm((std.gq*)(void*)a);
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }

        return (void*)a;
    }

    /// <summary>
    /// This and the two after it run csm on the value in place and free nothing.
    /// </summary>
    internal unsafe static void ResetCellPointer(std.gd* _Ptr)
    {
        csm((std.gq*)(void*)_Ptr);
    }

    internal unsafe static void ResetCellNodeAllocated(std.gn* a, std.gd* _Ptr)
    {
        csm((std.gq*)(void*)_Ptr);
    }

    internal unsafe static void ResetCellNodeAtDestination(std.gn* _Alval, std.gd* _Pdest)
    {
        csm((std.gq*)(void*)_Pdest);
    }

    internal unsafe static std.gd* Identity3(std.gd* _Val)
    {
        return _Val;
    }

    internal unsafe static std.gd* GetNodeValue(std.gc._Node* _Pnode)
    {
        return (std.gd*)((IntPtr)(void*)_Pnode + 12);
    }

    /// <summary>
    /// count is ignored; the node block is freed from its start pointer.
    /// </summary>
    internal unsafe static void DeallocateNodes(std.gs* a, std.gc._Node* _Ptr, uint count)
    {
        delete((void*)_Ptr);
    }

    /// <summary>
    /// While the node's byte at offset 89 is zero, the walk recurses into the child at offset 8,
    /// runs csm on the value at offset 12, frees the node and goes on to the child at offset 0.
    /// Only the offset-8 side adds stack depth. A node whose byte at 89 is nonzero ends the walk
    /// and is not freed.
    /// </summary>
    internal unsafe static void DestroyTreeNodes(std.ga* a, std.gc._Node* _Rootnode)
    {
        std.gc._Node* _Left = _Rootnode;
        if (*(sbyte*)((IntPtr)(void*)_Rootnode + 89) == 0)
        {
            do
            {
                DestroyTreeNodes(a, (std.gc._Node*)(*(int*)((IntPtr)(void*)_Left + 8)));
                // The next child is read before delete, since the node's fields cannot be read
                // once it is freed.
                _Left = (std.gc._Node*)(*(int*)(void*)_Left);
                std.gd* ptr = (std.gd*)((IntPtr)(void*)_Rootnode + 12);
                csm((std.gq*)(void*)ptr);
                delete((void*)_Rootnode);
                _Rootnode = _Left;
            }
            while (*(sbyte*)((IntPtr)(void*)_Left + 89) == 0);
        }
    }

    /// <summary>
    /// The element count stored at offset 8 of the map.
    /// </summary>
    internal unsafe static uint GetMapSize(std.ga* a)
    {
        return (uint)(*(int*)((IntPtr)(void*)a + 8));
    }

    internal unsafe static sbyte* GetNodeIsNilPointer(std.gc._Node* _Pnode)
    {
        return (sbyte*)((IntPtr)(void*)_Pnode + 89);
    }

    /// <summary>
    /// Node link fields sit at offsets 0, 4 and 8. The root-prefixed helpers apply the same offsets
    /// to the node address held at offset 4 of the map.
    /// </summary>
    internal unsafe static std.gc._Node** GetNodeRightLink(std.gc._Node* _Pnode)
    {
        return (std.gc._Node**)((IntPtr)(void*)_Pnode + 4);
    }

    internal unsafe static std.gc._Node** GetRootRightLink(std.ga* a)
    {
        return (std.gc._Node**)(*(int*)((IntPtr)(void*)a + 4) + 4);
    }

    internal unsafe static std.gc._Node** CastToNodePointer(std.gc._Node* _Pnode)
    {
        return (std.gc._Node**)(void*)_Pnode;
    }

    internal unsafe static std.gc._Node** GetRootNode(std.ga* a)
    {
        return (std.gc._Node**)(*(int*)((IntPtr)(void*)a + 4));
    }

    internal unsafe static std.gc._Node** GetNodeLeftLink(std.gc._Node* _Pnode)
    {
        return (std.gc._Node**)((IntPtr)(void*)_Pnode + 8);
    }

    internal unsafe static std.gc._Node** GetRootLeftLink(std.ga* a)
    {
        return (std.gc._Node**)(*(int*)((IntPtr)(void*)a + 4) + 8);
    }

    /// <summary>
    /// Copies only the 4-byte field at offset 4; other fields of a keep their values.
    /// </summary>
    internal unsafe static CCellDataReader* AssignCellDataReader(CCellDataReader* a, CCellDataReader* b)
    {
        *(int*)((IntPtr)(void*)a + 4) = *(int*)((IntPtr)(void*)b + 4);
        return a;
    }

    /// <summary>
    /// Returns a without copying anything from b.
    /// </summary>
    internal unsafe static ICellDataReader* AssignCellDataReaderInterface(ICellDataReader* a, ICellDataReader* b)
    {
        return a;
    }

    internal unsafe static int GetReaderCount(CCellDataReaderContainer* a)
    {
        return *(int*)((IntPtr)(void*)a + 28);
    }

    /// <summary>
    /// Same pattern as ReleaseCellNode: ckn runs, then bit 0 of b decides whether a is freed.
    /// </summary>
    internal unsafe static void* ReleaseCellDataReaderContainer(CCellDataReaderContainer* a, uint b)
    {
        ckn((CCellDataReaderContainer*)(void*)a);
        if ((b & 1u) != 0)
        {
            delete((void*)a);
        }

        return (void*)a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ReadCellProperties(CCellDataReader* a, int cellIndex, COlapCellValue* cellValue, CCellProperties* cellProperties)
    {
        // Passes the int at offset 4 of the reader, the field AssignCellDataReader copies, to ckp
        // with the index, value and properties, and returns ckp's result.
        return ckp(*(int*)((IntPtr)(void*)a + 4), cellIndex, cellValue, cellProperties);
    }

    /// <summary>
    /// This method and the rest through CanListModelSort ignore their arguments. The bool ones
    /// return false, so every query reads as negative and the setters change nothing.
    /// </summary>
    internal unsafe static void ResetListModelAccessor(ListModelAccessors.CClientListModelAccessor* a)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SetListModelLimit(ListModelAccessors.CClientListModelAccessor* a, int limit)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsListModelReady(ListModelAccessors.CClientListModelAccessor* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GetListModelLevelNames(ListModelAccessors.CClientListModelAccessor* a, std.dy* levelNames)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsListModelEmpty(ListModelAccessors.CClientListModelAccessor* a)
    {
        return false;
    }

    internal unsafe static void SetListModelInverted(ListModelAccessors.CClientListModelAccessor* a, [MarshalAs(UnmanagedType.U1)] bool isInverted)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsListModelInverted(ListModelAccessors.CClientListModelAccessor* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsListModelLoaded(ListModelAccessors.CClientListModelAccessor* a)
    {
        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanListModelSort(ListModelAccessors.CClientListModelAccessor* a)
    {
        return false;
    }

    internal unsafe static void SetHierarchyUniqueName(ListModelAccessors.CClientListModelAccessor* a, ATL.AtlHandle* sHierarchy)
    {
        // The accessor keeps a GCHandle slot at offset 4. The ClientListModel it targets gets a
        // new managed string, read from iil's characters up to the first zero and cast to
        // TypedString.
        GetClientListModel((gx*)(void*)((IntPtr)(void*)a + 4)).HierarchyUName = (TypedString)new string((char*)iil((ATL.NativeCharBuffer*)(void*)sHierarchy));
    }

    internal unsafe static void InsertHierarchyItem(std.dy* a, ATL.AtlHandle* _Val)
    {
        uint num = (uint)(*(int*)((IntPtr)(void*)a + 4));
        bool flag;
        // _Val counts as inside the array only when first ≤ _Val < last, compared as unsigned
        // addresses.
        if (!((uint)(void*)_Val >= num) && !((uint)(*(int*)(void*)a) > (uint)(void*)_Val))
        {
            flag = true;
        }
        else
        {
            flag = false;
        }

        if (flag)
        {
            // The index of the aliased element is saved before cuu can run on a full array. After
            // that call the source is re-found by index, so it is read correctly even if the
            // storage moved: _Val 8 bytes past first gives index 2, read back as the new first +
            // 8.
            long num3 = ((long)(void*)_Val - *(int*)(void*)a) >> 2;
            if ((int)num == *(int*)((IntPtr)(void*)a + 8))
            {
                cuu(a, 1u);
            }

            ATL.AtlHandle* ptr2 = (ATL.AtlHandle*)(num3 * 4 + *(int*)(void*)a);
            ATL.AtlHandle* _Pdest = (ATL.AtlHandle*)(*(int*)((IntPtr)(void*)a + 4));
            ATL.AtlHandle* ptr = _Pdest;
            bool flag2 = false;
            try
            {
                if (_Pdest != null)
                {
                    // iir copies the re-found element into the slot at the old end; the end
                    // pointer then moves one 4-byte entry.
                    iir((ATL.AtlHandle*)(void*)_Pdest, (ATL.AtlHandle*)(void*)ptr2);
                }

                flag2 = true;
            }
            finally
            {
                if (!flag2)
                {
                    delete((void*)ptr, (void*)_Pdest);
                }
            }

            *(int*)((IntPtr)(void*)a + 4) = *(int*)((IntPtr)(void*)a + 4) + 4;
        }
        else
        {
            // When _Val lies outside the array it is copied directly, since growing the array's
            // storage does not move it.
            if ((int)num == *(int*)((IntPtr)(void*)a + 8))
            {
                cuu(a, 1u);
            }

            ATL.AtlHandle* _Pdest = (ATL.AtlHandle*)(*(int*)((IntPtr)(void*)a + 4));
            ATL.AtlHandle* ptr = _Pdest;
            bool flag3 = false;
            try
            {
                if (_Pdest != null)
                {
                    iir((ATL.AtlHandle*)(void*)_Pdest, (ATL.AtlHandle*)(void*)_Val);
                }

                flag3 = true;
            }
            finally
            {
                if (!flag3)
                {
                    delete((void*)ptr, (void*)_Pdest);
                }
            }

            *(int*)((IntPtr)(void*)a + 4) = *(int*)((IntPtr)(void*)a + 4) + 4;
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static gx* AllocateClientListModelHandle(gx* a)
    {
        // Allocates a normal GCHandle with no target and stores it as an int at a.
        // SetClientListModelTarget fills in the target later, and FreeClientListModelHandle
        // releases the handle.
        GCHandle gCHandle = GCHandle.Alloc(null);
        IntPtr value = (IntPtr)gCHandle;
        *(int*)(void*)a = (int)value.ToPointer();
        return a;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeClientListModelHandle(gx* a)
    {
        // Rebuilds the handle from the stored int, frees it and zeroes the slot. The slot must
        // hold a handle from AllocateClientListModelHandle, and it must be freed only once.
        IntPtr value = new IntPtr(*(int*)(void*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Free();
        *(int*)(void*)a = 0;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static gx* SetClientListModelTarget(gx* a, ClientListModel t)
    {
        // Replaces the handle's target; the handle stays the same, so the stored int is unchanged.
        IntPtr value = new IntPtr(*(int*)(void*)a);
        GCHandle gCHandle = (GCHandle)value;
        gCHandle.Target = (object)(ClientListModel)t;
        return a;
    }

    [SecuritySafeCritical]
    internal unsafe static ClientListModel GetClientListModelTarget(gx* a)
    {
        // Both getters rebuild the handle and return its target cast to ClientListModel, which is
        // null until a target has been set.
        IntPtr value = new IntPtr(*(int*)(void*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (ClientListModel)gCHandle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static ClientListModel GetClientListModel(gx* a)
    {
        IntPtr value = new IntPtr(*(int*)(void*)a);
        GCHandle gCHandle = (GCHandle)value;
        return (ClientListModel)gCHandle.Target;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsHierarchyItemValid(std.dy* a, ATL.AtlHandle* _Ptr)
    {
        int result;
        // True only when first ≤ _Ptr < last, compared as unsigned; an empty array, where first
        // equals last, always gives false.
        if (!((uint)(void*)_Ptr >= (uint)(*(int*)((IntPtr)(void*)a + 4))) && !((uint)(*(int*)(void*)a) > (uint)(void*)_Ptr))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }

    internal unsafe static void ClearHierarchyRange(std.dy* a, ATL.AtlHandle* b, ATL.AtlHandle* e)
    {
    }

    internal unsafe static uint GetHierarchyGrowCount(std.dy* a, uint _Count)
    {
        // Capacity in entries is (end − first) / 4, grown by half, so 10 becomes 15. If adding the
        // half would pass 1073741823, the growth figure is 0 instead. The larger of that figure
        // and _Count is returned: capacity 10 with _Count 20 gives 20, and capacity 0 gives
        // _Count.
        uint num = (uint)(*(int*)((IntPtr)(void*)a + 8) - *(int*)(void*)a >> 2);
        uint num2 = num >> 1;
        uint num3;
        uint num4;
        if (1073741823u - num2 < num)
        {
            num3 = 0u;
            num4 = num3;
        }
        else
        {
            num3 = num2;
            num4 = num3 + num;
        }

        uint num5 = num4;
        if (num4 < _Count)
        {
            num5 = _Count;
        }

        return num5;
    }

    internal unsafe static ATL.AtlHandle* Identity(ATL.AtlHandle* _Val)
    {
        return _Val;
    }

    internal unsafe static ATL.AtlHandle* Identity2(ATL.AtlHandle* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same guarded copy as ConstructCellAt, using iir for a 4-byte handle; _Alval is not used.
    /// </summary>
    internal unsafe static void ConstructHierarchyItem(std.es* _Alval, ATL.AtlHandle* _Pdest, ATL.AtlHandle* _Src)
    {
        ATL.AtlHandle* ptr = _Pdest;
        bool flag = false;
        try
        {
            if (_Pdest == null)
            {
                flag = true;
                return;
            }

            iir((ATL.AtlHandle*)(void*)_Pdest, (ATL.AtlHandle*)(void*)_Src);
            flag = true;
        }
        finally
        {
            if (!flag)
            {
                delete((void*)ptr, (void*)_Pdest);
            }
        }
    }
}
