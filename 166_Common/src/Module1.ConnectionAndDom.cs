/*
 * Supplies low-level helpers for a 32-bit native object model, which read and write fixed byte
 * offsets inside structures addressed by raw pointers. A vector of 36-byte elements and a wide
 * string are handled as begin/last/end pointers and as a buffer/size/capacity layout. Connection
 * helpers turn managed repository permissions into native permission bits, build a DOM document on
 * first request and release subsystems in a set order. Small holder, shared-pointer and callback
 * accessors wrap COM node, document and writer pointers. Checked getters raise a COM error instead
 * of returning a zero pointer.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Ignores the vector and hands back the allocator it was given.
	/// </summary>
	internal static unsafe ElementAllocator* SelectAllocator(ElementVector* self, ElementAllocator* allocator)
	{
		return allocator;
	}

	/// <summary>
	/// Moves the iterator one element forward by adding 36 bytes, the element size used everywhere
	/// in this vector code.
	/// </summary>
	internal static unsafe ElementIterator* AdvanceElementIterator(ElementIterator* self)
	{
		*(int*)self = *(int*)self + 36;
		return self;
	}

	internal static unsafe NativeElement* IdentityElement(NativeElement* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Appends a copy of _Val at the vector's last slot. The vector holds first at offset 0, last
	/// at offset 4 and end of storage at offset 8. When last equals end, capacity is grown by one
	/// before the copy is built.
	/// </summary>
	internal static unsafe void InsertElementAt(ElementVector* self, NativeElement* _Val)
	{
		uint last = (uint)(*(int*)((nint)self + 4));
		int inside;
		// Checks whether _Val lies in the half-open range [first, last), meaning it points into
		// this same vector.
		if ((nuint)_Val < last && (uint)(*(int*)self) <= (nuint)_Val)
		{
			inside = 1;
		}
		else
		{
			inside = 0;
		}
		if ((byte)inside != 0)
		{
			// The index is saved before the reserve because growing may reallocate, which would
			// leave _Val pointing at freed storage. For example, with _Val = first + 72 the index
			// is 2, and the source is rebuilt below from the new first.
			nint index = ((nint)_Val - *(int*)self) / 36;
			if ((int)last == *(int*)((nint)self + 8))
			{
				ReserveElementCapacity(self, 1u);
			}
			// Rebuilds the source pointer from the saved index and the first pointer as it stands
			// after any reallocation.
			NativeElement* source = (NativeElement*)(index * 36 + *(int*)self);
			NativeElement* destination = (NativeElement*)*(int*)((nint)self + 4);
			NativeElement* allocated = destination;
			bool constructed = false;
			// If CopyConstructElement throws, constructed stays false and the finally block
			// deletes the slot before the exception propagates, so last is not advanced.
			try
			{
				if (destination != null)
				{
					CopyConstructElement(destination, source);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(allocated, destination);
				}
			}
			*(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 36;
		}
		else
		{
			// _Val is outside the vector here, so it stays valid across a reallocation and can be
			// copied directly.
			if ((int)last == *(int*)((nint)self + 8))
			{
				ReserveElementCapacity(self, 1u);
			}
			NativeElement* destination = (NativeElement*)*(int*)((nint)self + 4);
			NativeElement* allocated = destination;
			bool constructed = false;
			try
			{
				if (destination != null)
				{
					CopyConstructElement(destination, _Val);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(allocated, destination);
				}
			}
			*(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 36;
		}
	}

	/// <summary>
	/// Move-assigns the vector. Self's storage is destroyed, then its three pointers are taken from
	/// _Right. _Right's pointers are zeroed so that its later destruction releases nothing.
	/// </summary>
	internal static unsafe void MoveAssignElementVector(ElementVector* self, ElementVector* _Right)
	{
		// This guard is needed for self-assignment: without it, DestroyElementVector would free
		// the storage that is about to be read back.
		if ((nint)self != (nint)_Right)
		{
			DestroyElementVector(self);
			SwapContainerProxy((std._Container_base0*)self, (std._Container_base0*)_Right);
			*(int*)self = *(int*)_Right;
			*(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
			*(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
			*(int*)_Right = 0;
			*(int*)((nint)_Right + 4) = 0;
			*(int*)((nint)_Right + 8) = 0;
		}
	}

	internal static unsafe ElementVector* IdentityElementVector(ElementVector* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Behaves like the move assignment above, but first zeros self's three pointers.
	/// DestroyElementVector therefore sees an empty vector and does not touch whatever bytes were
	/// in self before. Returns self.
	/// </summary>
	internal static unsafe ElementVector* ResetAndMoveAssignVector(ElementVector* self, ElementVector* _Right)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		if (self != _Right)
		{
			DestroyElementVector(self);
			SwapContainerProxy((std._Container_base0*)self, (std._Container_base0*)_Right);
			*(int*)self = *(int*)_Right;
			*(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
			*(int*)((nint)self + 8) = *(int*)((nint)_Right + 8);
			*(int*)_Right = 0;
			*(int*)((nint)_Right + 4) = 0;
			*(int*)((nint)_Right + 8) = 0;
		}
		return self;
	}

	/// <summary>
	/// The wide string stores its character count at offset 16 and its capacity at offset 20.
	/// </summary>
	internal static unsafe uint GetWideStringSize(WideString* self)
	{
		return (uint)(*(int*)((nint)self + 16));
	}

	/// <summary>
	/// Scans at most _N 16-bit characters from _S and returns a pointer to the first one equal to
	/// _C. Returns null when there is no match or when _N is 0.
	/// </summary>
	internal static unsafe char* wmemchr(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
	{
		if (0u < _N)
		{
			do
			{
				if (*(ushort*)_S == _C)
				{
					return _S;
				}
				_S = (char*)((nint)_S + 2);
				_N--;
			}
			while (0u < _N);
		}
		return null;
	}

	/// <summary>
	/// Works like wmemchr, but reads the wanted character through _Ch once before the loop starts.
	/// </summary>
	internal static unsafe char* FindWideCharInRange(char* _First, uint _Count, char* _Ch)
	{
		uint remaining = _Count;
		char* current = _First;
		if (0u < _Count)
		{
			ushort wanted = *(ushort*)_Ch;
			do
			{
				if (*(ushort*)current == wanted)
				{
					return current;
				}
				current = (char*)((nint)current + 2);
				remaining--;
			}
			while (0u < remaining);
		}
		return null;
	}

	/// <summary>
	/// Returns the index of the first occurrence of the _Count characters at _Ptr, searching from
	/// position _Off. Returns uint.MaxValue when nothing is found.
	/// </summary>
	internal static unsafe uint FindWideSubstring(WideString* self, char* _Ptr, uint _Off, uint _Count)
	{
		// An empty needle matches at _Off, as long as _Off does not go past the end of the string.
		if (_Count == 0 && _Off <= (uint)(*(int*)((nint)self + 16)))
		{
			return _Off;
		}
		uint size = (uint)(*(int*)((nint)self + 16));
		if (_Off < size)
		{
			uint remaining = size - _Off;
			if (_Count <= remaining)
			{
				// Turns the remaining length into the number of start positions a match could use.
				// For example, size 10, _Off 2 and _Count 3 give remaining 8, then 1 - 3 + 8 = 6
				// candidates, at positions 2 to 7.
				remaining = 1u - _Count + remaining;
				uint capacity = (uint)(*(int*)((nint)self + 20));
				char* data;
				// When capacity is 8 or more, the characters live in a heap buffer whose pointer
				// is at offset 0. Otherwise they sit inline in the structure itself.
				if (8u <= capacity)
				{
					data = (char*)*(int*)self;
				}
				else
				{
					data = (char*)(void*)self;
				}
				char* start = (char*)((nint)(int)(_Off * 2u) + (nint)data);
				while (true)
				{
					uint left = remaining;
					char* match = start;
					if (0u >= remaining)
					{
						return uint.MaxValue;
					}
					ushort first = *(ushort*)_Ptr;
					// Jumps to the next position holding the needle's first character and gives up
					// if the candidates run out.
					while (*(ushort*)match != first)
					{
						match = (char*)((nint)match + 2);
						left--;
						if (0u >= left)
						{
							return uint.MaxValue;
						}
					}
					if (match == null)
					{
						return uint.MaxValue;
					}
					if (CompareWideRange(match, _Ptr, _Count) == 0)
					{
						char* begin;
						if (8u <= capacity)
						{
							begin = (char*)*(int*)self;
						}
						else
						{
							begin = (char*)(void*)self;
						}
						// Converts the byte distance from the buffer start into a character index.
						return (uint)(int)((nint)match - (nint)begin >> 1);
					}
					// Removes the skipped positions plus the failed one from the candidate count,
					// and the search resumes one character past the failed match.
					remaining = (uint)(int)(-1 - ((nint)match - (nint)start >> 1) + (int)remaining);
					start = (char*)((nint)match + 2);
				}
			}
		}
		return uint.MaxValue;
	}

	internal static unsafe NativeElement* GetIteratorElement(ElementIterator* self)
	{
		return (NativeElement*)*(int*)self;
	}

	/// <summary>
	/// Sets the variant's type tag to 8 and stores a string copied by SysAllocString at offset 8. A
	/// null result for a non-null source is raised as a COM error; a null source simply leaves a
	/// null string.
	/// </summary>
	internal static unsafe _variant_t* CreateVariantFromString(_variant_t* self, char* pSrc)
	{
		*(short*)self = 8;
		char* buffer = SysAllocString(pSrc);
		*(int*)((nint)self + 8) = (int)buffer;
		if (buffer == null && pSrc != null)
		{
			_com_issue_error(-2147024882);
		}
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsPointerInVector(ElementVector* self, NativeElement* _Ptr)
	{
		int inside;
		// The range is half-open: a pointer equal to last is outside the vector.
		if ((nuint)_Ptr < (uint)(*(int*)((nint)self + 4)) && (uint)(*(int*)self) <= (nuint)_Ptr)
		{
			inside = 1;
		}
		else
		{
			inside = 0;
		}
		return (byte)inside != 0;
	}

	internal static unsafe NativeElement* IdentityElementPointer(NativeElement* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Copy-constructs _Val into _Ptr and does nothing for a null slot. If the copy throws, the
	/// slot is deleted before the exception continues. The allocator argument is not read.
	/// </summary>
	internal static unsafe void ConstructElementAt(ElementAllocator* allocator, NativeElement* _Ptr, NativeElement* _Val)
	{
		NativeElement* allocated = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
			}
			CopyConstructElement(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated, _Ptr);
			}
		}
	}

	internal static unsafe void ConstructElementWithAllocator(ElementAllocator* _Alval, NativeElement* _Pdest, NativeElement* _Src)
	{
		NativeElement* allocated = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
				return;
			}
			CopyConstructElement(_Pdest, _Src);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated, _Pdest);
			}
		}
	}

	internal static unsafe NativeElement* NullElementPointer(NativeElement* element)
	{
		return null;
	}

	/// <summary>
	/// Passes a default iterator tag so that UninitializedCopyNonscalar copies the elements one at
	/// a time into uninitialized memory.
	/// </summary>
	internal static unsafe NativeElement* UninitializedCopyElements(NativeElement* _First, NativeElement* _Last, NativeElement* _Dest, ElementAllocator* _Al)
	{
		std._Nonscalar_ptr_iterator_tag iteratorTag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag iteratorTagCopy = iteratorTag;
		return UninitializedCopyNonscalar(_First, _Last, _Dest, _Al, null, iteratorTagCopy);
	}

	internal static unsafe NativeElement* UninitializedCopyToVector(ElementVector* self, NativeElement* _First, NativeElement* _Last, NativeElement* _Ptr)
	{
		std._Nonscalar_ptr_iterator_tag iteratorTag = default(std._Nonscalar_ptr_iterator_tag);
		std._Nonscalar_ptr_iterator_tag iteratorTagCopy = iteratorTag;
		// The vector's allocator is stored inline at offset 12, after the three pointers.
		return UninitializedCopyNonscalar(_First, _Last, _Ptr, (ElementAllocator*)((nint)self + 12), null, iteratorTagCopy);
	}

	/// <summary>
	/// Picks a new capacity: grow the current capacity by half, or use _Count if that is larger.
	/// For example, capacity 10 gives 15; a request for 20 gives 20.
	/// </summary>
	internal static unsafe uint CalculateVectorGrowth(ElementVector* self, uint _Count)
	{
		// Capacity is measured in elements: the byte span from first to end of storage, divided by
		// 36.
		uint capacity = (uint)(((*(int*)((nint)self + 8) - *(int*)self) / 36));
		uint half = capacity >> 1;
		uint grown;
		// If adding half would go beyond 119304647 elements, grown becomes 0, so the result falls
		// back to _Count.
		if (119304647u - half < capacity)
		{
			grown = 0u;
		}
		else
		{
			grown = half + capacity;
		}
		uint result = grown;
		if (grown < _Count)
		{
			result = _Count;
		}
		return result;
	}

	internal static unsafe void NoOpElementRange(ElementVector* self, NativeElement* first, NativeElement* last)
	{
	}

	internal static unsafe void ConstructElementInPlace(NativeElement* _Ptr, NativeElement* _Val)
	{
		void* target = _Ptr;
		NativeElement* allocated = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
			}
			CopyConstructElement(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated, target);
			}
		}
	}

	internal static unsafe void ConstructElementInPlaceWithAllocator(ElementAllocator* allocator, NativeElement* _Ptr, NativeElement* _Val)
	{
		void* target = _Ptr;
		NativeElement* allocated = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr == null)
			{
				constructed = true;
				return;
			}
			CopyConstructElement(_Ptr, _Val);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated, target);
			}
		}
	}

	internal static unsafe void ConstructElementAtDestination(ElementAllocator* _Alval, NativeElement* _Pdest, NativeElement* _Src)
	{
		void* target = _Pdest;
		NativeElement* allocated = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest == null)
			{
				constructed = true;
				return;
			}
			CopyConstructElement(_Pdest, _Src);
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(allocated, target);
			}
		}
	}

	/// <summary>
	/// Has the same steps as InsertElementAt, including saving the index before reserving so that
	/// an argument which points into the vector survives a reallocation.
	/// </summary>
	internal static unsafe void EmplaceElementAt(ElementVector* self, NativeElement* _Val)
	{
		uint last = (uint)(*(int*)((nint)self + 4));
		int inside;
		if ((nuint)_Val < last && (uint)(*(int*)self) <= (nuint)_Val)
		{
			inside = 1;
		}
		else
		{
			inside = 0;
		}
		if ((byte)inside != 0)
		{
			nint index = ((nint)_Val - *(int*)self) / 36;
			if ((int)last == *(int*)((nint)self + 8))
			{
				ReserveElementCapacity(self, 1u);
			}
			NativeElement* source = (NativeElement*)(index * 36 + *(int*)self);
			NativeElement* destination = (NativeElement*)*(int*)((nint)self + 4);
			NativeElement* allocated = destination;
			bool constructed = false;
			try
			{
				if (destination != null)
				{
					CopyConstructElement(destination, source);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(allocated, destination);
				}
			}
			*(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 36;
		}
		else
		{
			if ((int)last == *(int*)((nint)self + 8))
			{
				ReserveElementCapacity(self, 1u);
			}
			void* destination = (void*)*(int*)((nint)self + 4);
			NativeElement* allocated = (NativeElement*)destination;
			bool constructed = false;
			try
			{
				if (destination != null)
				{
					CopyConstructElement((NativeElement*)destination, _Val);
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(allocated, destination);
				}
			}
			*(int*)((nint)self + 4) = *(int*)((nint)self + 4) + 36;
		}
	}

	/// <summary>
	/// Starts the string in its inline form, with capacity 7, size 0 and a zero terminator. It then
	/// measures _Ptr up to its zero character and copies that many characters in. An empty _Ptr
	/// gives length 0.
	/// </summary>
	internal static unsafe WideString* InitWideStringFromPointer(WideString* self, char* _Ptr)
	{
		*(int*)((nint)self + 20) = 7;
		*(int*)((nint)self + 16) = 0;
		*(short*)self = 0;
		char* end = _Ptr;
		if (*(short*)_Ptr != 0)
		{
			do
			{
				end = (char*)((nint)end + 2);
			}
			while (*(short*)end != 0);
		}
		// Halves the byte distance to get a count of 16-bit characters, not bytes.
		uint length = (uint)((int)((nint)end - (nint)_Ptr) >> 1);
		AssignCStringBuffer(self, _Ptr, length);
		return self;
	}

	internal static unsafe void ClearVariant(_variant_t* self)
	{
		VariantClear((tagVARIANT*)self);
	}

	internal static unsafe int GetChildMemberValue(CAPChildMember* self)
	{
		return *(int*)((nint)self + 4);
	}

	internal static unsafe int GetSiblingMemberValue(CAPSiblingMember* self)
	{
		return *(int*)((nint)self + 4);
	}

	/// <summary>
	/// Copies the vector's last pointer into the holder, which gives the end position.
	/// </summary>
	internal static unsafe IndexHolder* CopyEndIndex(ElementVector* self, IndexHolder* result)
	{
		*(int*)result = *(int*)((nint)self + 4);
		return result;
	}

	internal static unsafe IndexHolder* CopyBeginIndex(ElementVector* self, IndexHolder* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	internal static unsafe ElementVector* GetNamedLevelsVector(CAPDescendantsOnNamedLevels* self)
	{
		// The named-levels vector is embedded at offset 4 of its owner.
		return (ElementVector*)((nint)self + 4);
	}

	internal static unsafe NativeElement* GetLevelsElement(CAPDescendantsOnLevels* self)
	{
		return (NativeElement*)((nint)self + 20);
	}

	internal static unsafe int* GetIntIteratorPointer(IntIterator* self)
	{
		return (int*)*(int*)self;
	}

	internal static unsafe IntIterator* CopyIteratorLast(IteratorBase* self, IntIterator* result)
	{
		*(int*)result = *(int*)((nint)self + 4);
		return result;
	}

	internal static unsafe void NoOpIteratorAssign(IntIterator* self, IntIterator* other)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsEqual(IntIterator* self, IntIterator* _Right)
	{
		// Iterators compare equal when they hold the same address.
		return (byte)((*(int*)self == *(int*)_Right) ? 1 : 0) != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AreIteratorsNotEqual(IntIterator* self, IntIterator* _Right)
	{
		return (byte)((*(int*)self == *(int*)_Right) ? 0 : 1) != 0;
	}

	/// <summary>
	/// Advances by one 4-byte int.
	/// </summary>
	internal static unsafe IntIterator* IncrementIntIterator(IntIterator* self)
	{
		*(int*)self = *(int*)self + 4;
		return self;
	}

	/// <summary>
	/// Stores only the element address; the container pointer is not kept.
	/// </summary>
	internal static unsafe IntIterator* ConstructIntIterator(IntIterator* self, int* _Parg, std._Container_base0* _Pvector)
	{
		*(int*)self = (int)_Parg;
		return self;
	}

	internal static unsafe IntIterator* CopyIteratorValue(IteratorBase* self, IntIterator* result)
	{
		*(int*)result = *(int*)self;
		return result;
	}

	internal static unsafe IteratorBase* GetIteratorEndView(CAPDescendantsOnLevels* self)
	{
		return (IteratorBase*)((nint)self + 4);
	}

	internal static unsafe CMemberGetAdditionalParams* GetSharedPointerTarget(SharedPointerBase* self)
	{
		return (CMemberGetAdditionalParams*)*(int*)self;
	}

	internal static unsafe CMemberGetAdditionalParams* GetSharedMemberTarget(SharedMemberBase* self)
	{
		return (CMemberGetAdditionalParams*)*(int*)self;
	}

	/// <summary>
	/// Release is passed on to the shared-pointer base, which shares the same layout.
	/// </summary>
	internal static unsafe void ReleaseSharedMember(SharedMemberBase* self)
	{
		ReleaseSharedPointer((SharedPointerBase*)self);
	}

	/// <summary>
	/// Maps a runtime error code onto an exception path. Codes 0 and 80 are returned unchanged.
	/// Code 12 calls AfxThrowMemoryException and then AfxThrowInvalidArgException. Codes 22 and 34
	/// call AfxThrowInvalidArgException and return the code. Any other code also calls
	/// AfxThrowInvalidArgException, and 0 is returned if that call comes back.
	/// </summary>
	internal static int AfxCrtErrorCheck(int error)
	{
		switch (error)
		{
		case 0:
		case 80:
			return error;
		case 12:
			AfxThrowMemoryException();
			AfxThrowInvalidArgException();
			return error;
		case 22:
		case 34:
			AfxThrowInvalidArgException();
			return error;
		default:
			AfxThrowInvalidArgException();
			return 0;
		}
	}

	/// <summary>
	/// Reads the managed connection object that the container wraps.
	/// </summary>
	internal static unsafe EltaNor.Common.IApplicationConnection GetApplicationConnection(COVConnectionContainer* self)
	{
		return GetManagedConnection((ConnectionWrapper*)self).Connection;
	}

	/// <summary>
	/// The bridge callbacks keep one interface pointer per slot: list executor at offset 4, common
	/// at 8, OLAP at 12, formula calculation at 16 and database driver at 20. Each SetCallback
	/// overload picks its slot from the parameter type.
	/// </summary>
	internal static unsafe void SetCallback(CMTBridgeCallbacks* self, IListExecutorCallback* pICallback)
	{
		*(int*)((nint)self + 4) = (int)pICallback;
	}

	internal static unsafe IListExecutorCallback* GetListExecutorCallback(CMTBridgeCallbacks* self)
	{
		return (IListExecutorCallback*)*(int*)((nint)self + 4);
	}

	internal static unsafe void SetCallback(CMTBridgeCallbacks* self, ICommonSSCallback* pICallback)
	{
		*(int*)((nint)self + 8) = (int)pICallback;
	}

	internal static unsafe void SetCallback(CMTBridgeCallbacks* self, IOlapSSCallback* pICallback)
	{
		*(int*)((nint)self + 12) = (int)pICallback;
	}

	internal static unsafe void SetCallback(CMTBridgeCallbacks* self, IFormulaCalculationCallback* pICallback)
	{
		*(int*)((nint)self + 16) = (int)pICallback;
	}

	internal static unsafe IFormulaCalculationCallback* GetFormulaCalculationCallback(CMTBridgeCallbacks* self)
	{
		return (IFormulaCalculationCallback*)*(int*)((nint)self + 16);
	}

	internal static unsafe void SetCallback(CMTBridgeCallbacks* self, IDatabaseDriverBridgeCallback* pICallback)
	{
		*(int*)((nint)self + 20) = (int)pICallback;
	}

	/// <summary>
	/// Runs the destructor, and frees the memory only when bit 1 of flags is set. Self is returned
	/// in both cases, so a caller can destroy in place without freeing.
	/// </summary>
	internal static unsafe void* DeleteCommonSubSystem(CCommonSubSystem* self, uint flags)
	{
		DestroyCommonSubSystem(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteOlapSubSystem(COlapSubSystem* self, uint flags)
	{
		DestroyOlapSubSystem(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteReportingSubSystem(CReportingSubSystem* self, uint flags)
	{
		DestroyReportingSubSystem(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteBridgeCallbacks(CMTBridgeCallbacks* self, uint flags)
	{
		DestroyBridgeCallbacks(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	internal static unsafe void* DeleteDomDocument(DomDocumentWrapper* self, uint flags)
	{
		DestroyDomDocument(self);
		if ((flags & 1u) != 0)
		{
			delete((void*)self);
		}
		return (void*)self;
	}

	/// <summary>
	/// Releases the owned objects in a fixed order: common subsystem (offset 20), OLAP subsystem
	/// (24), reporting subsystem (28), and last the bridge callbacks (16).
	/// </summary>
	internal static unsafe void ReleaseConnectionResources(COVConnection* self)
	{
		DetachCommonSubSystem((CCommonSubSystem*)*(int*)((nint)self + 20));
		DetachOlapSubSystem((COlapSubSystem*)*(int*)((nint)self + 24));
		ReleaseSubSystemContainer((CReportingSubSystem*)*(int*)((nint)self + 28));
		DetachBridgeCallbacks((CMTBridgeCallbacks*)*(int*)((nint)self + 16));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSsoAuthentication(COVConnection* self)
	{
		// Returns true only when the connection's authentication type is Windows single sign-on.
		return GetConnectionHolder((ConnectionWrapper*)*(int*)((nint)self + 8)).Connection.Connection.Authentication.Type == AlnoLix.ObjectModel.SsoType.Windows;
	}

	/// <summary>
	/// Builds native permission bits from managed access flags. The result always includes 1. Flag
	/// 1 adds 2 (giving 3), flag 2 adds 4 and flag 4 adds 8. For example, flags 5 give 3 | 8 = 11,
	/// and flags 0 give 1.
	/// </summary>
	internal static COVConnection.EPermission ConvertPermission(AlnoLix.ObjectModel.ObjectPermissionAccess permissions)
	{
		int permission = 1;
		if (((int)permissions & 1) == 1)
		{
			permission = 3;
		}
		if (((int)permissions & 2) == 2)
		{
			permission |= 4;
		}
		if (((int)permissions & 4) == 4)
		{
			permission |= 8;
		}
		return (COVConnection.EPermission)permission;
	}

	/// <summary>
	/// Works out the native permission for a kind of object. Both the project and the report
	/// catalog are fetched from the managed connection before the switch. Kinds not listed, and the
	/// financial sort scripts kind, yield 0.
	/// </summary>
	internal static unsafe COVConnection.EPermission GetEffectivePermission(COVConnection* self, COVConnection.EPermissionObject @object)
	{
		int permission = 0;
		AlnoLix.ObjectModel.IProject project = GetManagedConnection((ConnectionWrapper*)*(int*)((nint)self + 8)).Connection.Project;
		EltaNor.ObjectModel.IReportCatalog reportCatalog = GetManagedConnection((ConnectionWrapper*)*(int*)((nint)self + 8)).Connection.ReportCatalog;
		switch (@object)
		{
		case COVConnection.EPermissionObject.eSPObjectProjects:
			permission = (int)ConvertPermission(((AlnoLix.ObjectModel.IRepositoryObject)project).Permission);
			break;
		case COVConnection.EPermissionObject.eSPObjectReportCatalog:
			permission = (int)ConvertPermission(((AlnoLix.ObjectModel.IRepositoryObject)reportCatalog).Permission);
			break;
		case COVConnection.EPermissionObject.eSPObjectVariables:
			permission = (int)ConvertPermission(((AlnoLix.ObjectModel.IRepositoryObject)project).Permission);
			// Variables start from the project's permission and gain 0x10 when the common
			// subsystem's Variables collection has access flag 1. The alias and list cases below
			// follow the same rule, using OLAP subsystem collections.
			if (((int)((AlnoLix.ObjectModel.IRepositoryObjects)((project.SubSystems[AlnoLix.ObjectModel.SubSystemType.Common] as QuateTo.ObjectModel.ICommonSubSystem).Variables)).Permission & 1) == 1)
			{
				permission |= 0x10;
			}
			break;
		case COVConnection.EPermissionObject.eSPObjectDatabaseAliases:
			permission = (int)ConvertPermission(((AlnoLix.ObjectModel.IRepositoryObject)project).Permission);
			if (((int)((AlnoLix.ObjectModel.IRepositoryObjects)((project.SubSystems[AlnoLix.ObjectModel.SubSystemType.Olap] as Torvodex.Olap.ObjectModel.IOlapSubSystem).DatabaseAliases)).Permission & 1) == 1)
			{
				permission |= 0x10;
			}
			break;
		case COVConnection.EPermissionObject.eSPObjectManagedLists:
			permission = (int)ConvertPermission(((AlnoLix.ObjectModel.IRepositoryObject)project).Permission);
			if (((int)((AlnoLix.ObjectModel.IRepositoryObjects)((project.SubSystems[AlnoLix.ObjectModel.SubSystemType.Olap] as Torvodex.Olap.ObjectModel.IOlapSubSystem).Lists)).Permission & 1) == 1)
			{
				permission |= 0x10;
			}
			break;
		case COVConnection.EPermissionObject.eSPObjectFinancialSortScripts:
			break;
		case COVConnection.EPermissionObject.eSPObjectAxisFormattingScripts:
			// Axis formatting scripts yield only 2, and only when the scripts collection has
			// access flag 1. Otherwise they yield 0.
			if (((int)reportCatalog.RealReporting.Scripts.Permission & 1) == 1)
			{
				permission = 2;
			}
			break;
		case COVConnection.EPermissionObject.eSPObjectSpecialReports:
			// Special reports yield 1 when the special permission has flag 1, and 0 otherwise.
			if (((int)reportCatalog.RealReporting.SpecialPermission & 1) == 1)
			{
				permission = 1;
			}
			break;
		}
		return (COVConnection.EPermission)permission;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasPermission(COVConnection* self, COVConnection.EPermissionObject @object, COVConnection.EPermission permission)
	{
		int granted;
		// Grants access if any requested bit is present. For example, effective 3 with a request
		// of 4 gives false, and with a request of 6 gives true.
		if ((GetEffectivePermission(self, @object) & permission) == 0)
		{
			granted = 0;
		}
		else
		{
			granted = 1;
		}
		return (byte)granted != 0;
	}

	/// <summary>
	/// Creates the DOM document the first time it is needed and caches it at offset 32, so later
	/// calls return the same object.
	/// </summary>
	internal static unsafe DorverenDOM.IXMLDOM* GetOrCreateDomDocument(COVConnection* self)
	{
		if (*(int*)((nint)self + 32) == 0)
		{
			// Allocates the 4-byte wrapper and constructs it. If construction throws, the raw
			// memory is deleted, and the slot stays 0 so the next call tries again.
			DomDocumentWrapper* memory = (DomDocumentWrapper*)(void*)@new(4u);
			DomDocumentWrapper* allocated = memory;
			bool constructed = false;
			DomDocumentWrapper* document;
			try
			{
				if (memory != null)
				{
					document = ConstructDomDocument(memory);
				}
				else
				{
					// A null allocation is stored as null, so the slot stays empty and the next
					// call tries again.
					document = null;
				}
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					delete(allocated);
				}
			}
			*(int*)((nint)self + 32) = (int)document;
		}
		return (DorverenDOM.IXMLDOM*)*(int*)((nint)self + 32);
	}

	/// <summary>
	/// Each holder is a single interface pointer at offset 0. Reset writes 0 to that pointer
	/// without releasing it.
	/// </summary>
	internal static unsafe XmlNodeHolder* ResetNodeHolder(XmlNodeHolder* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe MISXML.IXMLDOMNode* GetNodePointer(XmlNodeHolder* self)
	{
		return (MISXML.IXMLDOMNode*)*(int*)self;
	}

	internal static unsafe MISXML.IXMLDOMNode* GetNodePointerChecked(XmlNodeHolder* self)
	{
		// A zero pointer is turned into a COM error instead of being returned. The other checked
		// getters below follow the same pattern.
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MISXML.IXMLDOMNode*)pointer;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNodeHolderSet(XmlNodeHolder* self)
	{
		int isSet;
		if (*(int*)self == 0)
		{
			isSet = 0;
		}
		else
		{
			isSet = 1;
		}
		return (byte)isSet != 0;
	}

	/// <summary>
	/// Returns the address of the stored pointer so that an out-parameter call can fill the holder
	/// directly.
	/// </summary>
	internal static unsafe MISXML.IXMLDOMNode** GetNodeHandlePointer(XmlNodeHolder* self)
	{
		return (MISXML.IXMLDOMNode**)(void*)self;
	}

	internal static unsafe XmlNodeListHolder* ResetNodeListHolder(XmlNodeListHolder* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe MISXML.IXMLDOMNodeList* GetNodeListChecked(XmlNodeListHolder* self)
	{
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MISXML.IXMLDOMNodeList*)pointer;
	}

	internal static unsafe MISXML.IXMLDOMDocument* GetDocumentChecked(XmlDocumentHolder* self)
	{
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MISXML.IXMLDOMDocument*)pointer;
	}

	internal static unsafe MISXML.IXMLDOMText* GetTextNode(XmlTextHolder* self)
	{
		return (MISXML.IXMLDOMText*)*(int*)self;
	}

	internal static unsafe MISXML.IXMLDOMElement* GetElementNode(XmlElementHolder* self)
	{
		return (MISXML.IXMLDOMElement*)*(int*)self;
	}

	internal static unsafe MISXML.IXMLDOMElement* GetElementNodeChecked(XmlElementHolder* self)
	{
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MISXML.IXMLDOMElement*)pointer;
	}

	internal static unsafe XmlDocument3Holder* ResetDocument3Holder(XmlDocument3Holder* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe MISXML.IXMLDOMDocument3* GetDocument3Checked(XmlDocument3Holder* self)
	{
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MISXML.IXMLDOMDocument3*)pointer;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDocument3Set(XmlDocument3Holder* self)
	{
		int isSet;
		if (*(int*)self == 0)
		{
			isSet = 0;
		}
		else
		{
			isSet = 1;
		}
		return (byte)isSet != 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDocument3Null(XmlDocument3Holder* self, int @null)
	{
		if (@null != 0)
		{
			_com_issue_error(-2147467261);
		}
		return (byte)((*(int*)self == 0) ? 1 : 0) != 0;
	}

	internal static unsafe MISXML.IXMLDOMDocument3** GetDocument3HandlePointer(XmlDocument3Holder* self)
	{
		return (MISXML.IXMLDOMDocument3**)(void*)self;
	}

	/// <summary>
	/// A shared pointer is two words: the object at offset 0 and its reference-count block at
	/// offset 4. Both start at 0.
	/// </summary>
	internal static unsafe SharedDocument* InitSharedDocument(SharedDocument* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	[SpecialName]
	internal static unsafe SharedDocument* CopySharedDocument(SharedDocument* self, SharedDocument* _Other)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		// Shares _Other's document only when it has a count block and TryIncrementRefCount
		// succeeds. Otherwise self stays empty rather than pointing at an object that may already
		// be gone.
		std.tr1._Ref_count_base* refCount = (std.tr1._Ref_count_base*)*(int*)((nint)_Other + 4);
		DorverenDOM.IDOMDocument* document = (DorverenDOM.IDOMDocument*)*(int*)_Other;
		if (refCount != null && TryIncrementRefCount(refCount))
		{
			ResetSharedDocumentBase((SharedDocumentBase*)(void*)self, document, refCount);
		}
		return self;
	}

	internal static unsafe void ReleaseSharedDocument(SharedDocument* self)
	{
		DecrementSharedDocumentRef((SharedDocumentBase*)(void*)self);
	}

	internal static unsafe DorverenDOM.IDOMDocument* GetSharedDocumentPointer(SharedDocument* self)
	{
		return (DorverenDOM.IDOMDocument*)*(int*)self;
	}

	internal static unsafe SharedNode* InitSharedNode(SharedNode* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	[SpecialName]
	internal static unsafe SharedNode* CopySharedNode(SharedNode* self, SharedNode* _Other)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		std.tr1._Ref_count_base* refCount = (std.tr1._Ref_count_base*)*(int*)((nint)_Other + 4);
		DorverenDOM.IDOMNode* node = (DorverenDOM.IDOMNode*)*(int*)_Other;
		if (refCount != null && TryIncrementRefCount(refCount))
		{
			ResetSharedNodeBase((SharedNodeBase*)(void*)self, node, refCount);
		}
		return self;
	}

	/// <summary>
	/// Self is cleared first, so the exchange below leaves self holding _Right's pointers and
	/// _Right holding zeros.
	/// </summary>
	internal static unsafe SharedNode* SwapSharedNode(SharedNode* self, SharedNode* _Right)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		if ((nint)self != (nint)_Right)
		{
			std.tr1._Ref_count_base* refCount = (std.tr1._Ref_count_base*)*(int*)((nint)self + 4);
			*(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
			*(int*)((nint)_Right + 4) = (int)refCount;
			DorverenDOM.IDOMNode* node = (DorverenDOM.IDOMNode*)*(int*)self;
			*(int*)self = *(int*)_Right;
			*(int*)_Right = (int)node;
		}
		return self;
	}

	internal static unsafe void ReleaseSharedNode(SharedNode* self)
	{
		DecrementSharedNodeRef((SharedNodeBase*)(void*)self);
	}

	internal static unsafe DorverenDOM.IDOMNode* GetSharedNodePointer(SharedNode* self)
	{
		return (DorverenDOM.IDOMNode*)*(int*)self;
	}

	internal static unsafe DorverenDOM.IDOMNode* GetSharedNodeHandle(SharedNode* self)
	{
		return (DorverenDOM.IDOMNode*)*(int*)self;
	}

	internal static unsafe SharedSelectResult* InitSharedSelectResult(SharedSelectResult* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		return self;
	}

	/// <summary>
	/// Behaves like SwapSharedNode: self ends up with _Right's result and count block, and _Right
	/// ends up empty.
	/// </summary>
	internal static unsafe SharedSelectResult* MoveSharedSelectResult(SharedSelectResult* self, SharedSelectResult* _Right)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		if ((nint)self != (nint)_Right)
		{
			std.tr1._Ref_count_base* refCount = (std.tr1._Ref_count_base*)*(int*)((nint)self + 4);
			*(int*)((nint)self + 4) = *(int*)((nint)_Right + 4);
			*(int*)((nint)_Right + 4) = (int)refCount;
			DorverenDOM.IXMLSelectResult* result = (DorverenDOM.IXMLSelectResult*)*(int*)self;
			*(int*)self = *(int*)_Right;
			*(int*)_Right = (int)result;
		}
		return self;
	}

	/// <summary>
	/// Hands the decrement to the shared base, which releases the result when its count drops to
	/// zero.
	/// </summary>
	internal static unsafe void ReleaseSharedSelectResult(SharedSelectResult* self)
	{
		DecrementSharedSelectResultRef((SharedSelectResultBase*)(void*)self);
	}

	internal static unsafe DorverenDOM.IXMLSelectResult* GetSharedSelectResultPointer(SharedSelectResult* self)
	{
		return (DorverenDOM.IXMLSelectResult*)*(int*)self;
	}

	internal static unsafe XmlWriterHolder* ResetWriterHolder(XmlWriterHolder* self)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe MISXML.IMXWriter* GetWriterChecked(XmlWriterHolder* self)
	{
		uint pointer = (uint)(*(int*)self);
		if (pointer == 0)
		{
			_com_issue_error(-2147467261);
		}
		return (MISXML.IMXWriter*)pointer;
	}

	/// <summary>
	/// Adds _Pos bytes to the buffer's base pointer at offset 0.
	/// </summary>
	internal static unsafe byte* GetBytePointerAtOffset(ByteBuffer* self, uint _Pos)
	{
		return (byte*)(*(int*)self + (int)_Pos);
	}
}
