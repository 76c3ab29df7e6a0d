/*
 * Provides pointer-level helpers for several linked node trees, two uint lists, GUID comparison, a
 * hosted WinForms control, a web member browser wrapper and module startup and shutdown. The trees
 * share one node layout: links at +0, +4 and +8, the value from +12, and two flag bytes after the
 * value. Each tree reaches its head node through the int at +4. Managed objects are reached from
 * native memory through GCHandles stored as ints. A browser handle must be allocated, then given a
 * target, then read, and freed last. Startup calls pass 1 and the matching shutdown calls pass 0.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal partial class Module1
{
	// Tree iterators and nodes

	internal static unsafe std.air._Node* ContextIdTreeIteratorNode(std.ajd* iterator)
	{
		// The iterator's first int is the node pointer, so this cast returns the current node
		// without moving the iterator.
		return (std.air._Node*)(*(int*)iterator);
	}

	/// <summary>
	/// Frees every node reachable from _Rootnode until the head is reached. Each node's value at
	/// +12 is passed through fqd to fqe, and the node is then passed to fpf with a count of 1.
	/// </summary>
	internal static unsafe void EraseStringIdSubtree(std.ahb* tree, std.aiu._Node* _Rootnode)
	{
		// Both pointers are plain offsets into the tree object. The names come from how they are
		// used below, not from any field read here.
		std.ahb* valueAllocator = (std.ahb*)((byte*)tree + 13);
		std.ahb* nodeAllocator = (std.ahb*)((byte*)tree + 12);
		std.aiu._Node* current = _Rootnode;
		// The loop stops at a node whose byte at +93 is nonzero. That is the end-marker byte
		// LinkHeadNode sets on a head for this node kind (92 + 1). Recursion follows the link
		// at +8 and the loop follows the link at +0, so stack depth grows only with the links at
		// +8.
		while (*(sbyte*)((byte*)current + 93) == 0)
		{
			EraseStringIdSubtree(tree, (std.aiu._Node*)(*(int*)((byte*)current + 8)));
			// The +0 link is saved before fpf runs on the node, because the node is not read again
			// after that call.
			std.aiu._Node* next = (std.aiu._Node*)(*(int*)current);
			fqe((std.ahz*)valueAllocator, fqd((std.agh*)((byte*)current + 12)));
			fpf((std.ait*)nodeAllocator, current, 1u);
			current = next;
		}
	}

	internal static unsafe std.aiu._Node** StringIdRightmost(std.ahb* tree)
	{
		// Reads the head pointer at +4 and returns the address of the head's +8 link. On a fresh
		// head that link points at the head itself.
		return (std.aiu._Node**)(*(int*)((byte*)tree + 4) + 8);
	}

	internal static unsafe std.aiu._Node** StringIdRoot(std.ahb* tree)
	{
		// Same as the rightmost lookup, but returns the head's +4 link. For a tree whose head was
		// just built by LinkHeadNode, this also yields the head.
		return (std.aiu._Node**)(*(int*)((byte*)tree + 4) + 4);
	}

	internal static unsafe std.agh* StringIdNodeValueStorage(std.aiu._Node* _Pnode)
	{
		// The value starts right after the three 4-byte links. For this node kind the flag byte is
		// at +92, which leaves 80 bytes for the value.
		return (std.agh*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.aje* CopyStringIdAllocator(std.aje* allocator, std.agd _Parg)
	{
		// Returns the destination pointer without reading _Parg.
		return allocator;
	}

	internal static unsafe std.afz* ConstructStringIdIterator(std.afz* iterator, std.aiu._Node* _Pnode, std.aic* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		// The container pointer is handed to fbk on the iterator's base part, after the node is
		// stored.
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.afz* DecrementStringIdIterator(std.afz* iterator)
	{
		// Stepping backward is left to eoy. The same pointer is returned so calls can be chained.
		eoy((std.ajf*)iterator);
		return iterator;
	}

	internal static unsafe std.aiu._Node* StringIdIteratorNode(std.ajf* iterator)
	{
		return (std.aiu._Node*)(*(int*)iterator);
	}

	internal static unsafe void EraseContextIdMapSubtree(std.ahd* tree, std.aix._Node* _Rootnode)
	{
		std.ahd* valueAllocator = (std.ahd*)((byte*)tree + 13);
		std.ahd* nodeAllocator = (std.ahd*)((byte*)tree + 12);
		std.aix._Node* current = _Rootnode;
		// Same walk as the string-id erase. Here the end marker is at +41, which is 40 + 1,
		// matching the colorOffset passed by BuyContextIdMapHead.
		while (*(sbyte*)((byte*)current + 41) == 0)
		{
			EraseContextIdMapSubtree(tree, (std.aix._Node*)(*(int*)((byte*)current + 8)));
			std.aix._Node* next = (std.aix._Node*)(*(int*)current);
			// fqg gets the value at +12 and fqh gets the +13 pointer. The node itself is passed to
			// fpg with a count of 1 afterwards.
			fqh((std.aid*)valueAllocator, fqg((std.agj*)((byte*)current + 12)));
			fpg((std.aiw*)nodeAllocator, current, 1u);
			current = next;
		}
	}

	internal static unsafe std.aix._Node** ContextIdMapRightmost(std.ahd* tree)
	{
		// Head pointer at tree +4, then the head's +8 link.
		return (std.aix._Node**)(*(int*)((byte*)tree + 4) + 8);
	}

	internal static unsafe std.aix._Node** ContextIdMapRoot(std.ahd* tree)
	{
		// Head pointer at tree +4, then the head's +4 link.
		return (std.aix._Node**)(*(int*)((byte*)tree + 4) + 4);
	}

	internal static unsafe std.agj* ContextIdMapNodeValueStorage(std.aix._Node* _Pnode)
	{
		// For this node kind the value spans +12 up to the flag byte at +40, which is 28 bytes.
		return (std.agj*)((byte*)_Pnode + 12);
	}

	/// <summary>
	/// Returns the destination unchanged.
	/// </summary>
	internal static unsafe std.ajg* CopyContextIdMapAllocator(std.ajg* allocator, std.agc _Parg)
	{
		return allocator;
	}

	internal static unsafe std.aga* ConstructContextIdMapIterator(std.aga* iterator, std.aix._Node* _Pnode, std.aig* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.aga* DecrementContextIdMapIterator(std.aga* iterator)
	{
		epa((std.ajh*)iterator);
		return iterator;
	}

	internal static unsafe std.aix._Node* ContextIdMapIteratorNode(std.ajh* iterator)
	{
		return (std.aix._Node*)(*(int*)iterator);
	}

	internal static unsafe std.afx* DecrementStringTreeIterator(std.afx* iterator)
	{
		epb((std.aji*)iterator);
		return iterator;
	}

	internal static unsafe std.aji* ConstructStringTreeIterator(std.aji* iterator, std.aim._Node* _Pnode, std.ahp* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.aim._Node* StringTreeIteratorNode(std.aji* iterator)
	{
		return (std.aim._Node*)(*(int*)iterator);
	}

	internal static unsafe void EraseStringMapSubtree(std.ahe* tree, std.aja._Node* _Rootnode)
	{
		std.ahe* valueAllocator = (std.ahe*)((byte*)tree + 13);
		std.ahe* nodeAllocator = (std.ahe*)((byte*)tree + 12);
		std.aja._Node* current = _Rootnode;
		// The end marker is at +93, which is 92 + 1, the offset BuyStringMapHead uses.
		while (*(sbyte*)((byte*)current + 93) == 0)
		{
			// Recursion covers the +8 side. The loop then continues along the +0 link saved on the
			// next line.
			EraseStringMapSubtree(tree, (std.aja._Node*)(*(int*)((byte*)current + 8)));
			std.aja._Node* next = (std.aja._Node*)(*(int*)current);
			// The value at +12 goes through fqj into fqk, and the node goes to fph.
			fqk((std.aih*)valueAllocator, fqj((std.agp*)((byte*)current + 12)));
			fph((std.aiz*)nodeAllocator, current, 1u);
			current = next;
		}
	}

	internal static unsafe std.aja._Node** StringMapRightmost(std.ahe* tree)
	{
		// Head pointer at tree +4, then the head's +8 link.
		return (std.aja._Node**)(*(int*)((byte*)tree + 4) + 8);
	}

	internal static unsafe std.aja._Node** StringMapRoot(std.ahe* tree)
	{
		// Head pointer at tree +4, then the head's +4 link.
		return (std.aja._Node**)(*(int*)((byte*)tree + 4) + 4);
	}

	internal static unsafe std.agp* StringMapNodeValueStorage(std.aja._Node* _Pnode)
	{
		return (std.agp*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.ajj* CopyStringMapAllocator(std.ajj* allocator, std.cr _Parg)
	{
		return allocator;
	}

	internal static unsafe std.agb* ConstructStringMapIterator(std.agb* iterator, std.aja._Node* _Pnode, std.aik* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.agb* DecrementStringMapIterator(std.agb* iterator)
	{
		epd((std.ajk*)iterator);
		return iterator;
	}

	internal static unsafe std.aja._Node* StringMapIteratorNode(std.ajk* iterator)
	{
		return (std.aja._Node*)(*(int*)iterator);
	}

	internal static unsafe void EraseShortTreeSubtree(std.rm* tree, std.ro._Node* _Rootnode)
	{
		std.rm* valueAllocator = (std.rm*)((byte*)tree + 13);
		std.rm* nodeAllocator = (std.rm*)((byte*)tree + 12);
		std.ro._Node* current = _Rootnode;
		// This node kind stops at the byte at +21. That leaves 8 bytes between +12 and the flag
		// byte at +20.
		while (*(sbyte*)((byte*)current + 21) == 0)
		{
			EraseShortTreeSubtree(tree, (std.ro._Node*)(*(int*)((byte*)current + 8)));
			// Read before fjy is called on the node, for the same reason as in the other erase
			// helpers.
			std.ro._Node* next = (std.ro._Node*)(*(int*)current);
			fkd((std.rv*)valueAllocator, fkc((std.rk*)((byte*)current + 12)));
			fjy((std.rr*)nodeAllocator, current, 1u);
			current = next;
		}
	}

	/// <summary>
	/// Returns the destination unchanged.
	/// </summary>
	internal static unsafe std.ry* CopyShortTreeAllocator(std.ry* allocator, std.cr _Parg)
	{
		return allocator;
	}

	internal static unsafe std.rs* DecrementShortTreeIterator(std.rs* iterator)
	{
		epe((std.rt*)iterator);
		return iterator;
	}

	internal static unsafe std.ajd* ConstructContextIdTreeConstIterator(std.ajd* iterator, std.air._Node* _Pnode, std.ahy* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.ajf* ConstructStringIdConstIterator(std.ajf* iterator, std.aiu._Node* _Pnode, std.aic* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.ajh* ConstructContextIdMapConstIterator(std.ajh* iterator, std.aix._Node* _Pnode, std.aig* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	internal static unsafe std.ajk* ConstructStringMapConstIterator(std.ajk* iterator, std.aja._Node* _Pnode, std.aik* _Plist)
	{
		*(int*)iterator = (int)_Pnode;
		fbk((std._Iterator_base0*)iterator, (void*)_Plist);
		return iterator;
	}

	// Insertion

	internal static unsafe std.ajl* InsertIntoContextIdTree(std.aha* tree, std.ajl* result, std.agf* _Val)
	{
		// frc is applied to the value, and erj builds a node on the tree from it. epr receives
		// that node, the result pointer and false. The result pointer is returned as given.
		epr(tree, result, erj((std.ahy*)tree, frc(_Val)), false);
		return result;
	}

	internal static unsafe std.ajm* InsertIntoStringIdSet(std.ahb* tree, std.ajm* result, std.agh* _Val)
	{
		// Same sequence as the context-id tree insert, using frd, erk and eps.
		eps(tree, result, erk((std.aic*)tree, frd(_Val)), false);
		return result;
	}

	internal static unsafe std.ajn* InsertIntoContextIdMap(std.ahd* tree, std.ajn* result, std.agj* _Val)
	{
		// Same sequence using fre, erl and ept.
		ept(tree, result, erl((std.aig*)tree, fre(_Val)), false);
		return result;
	}

	internal static unsafe std.ajo* InsertIntoStringTree(std.ags* tree, std.ajo* result, ATL.cu* _Val)
	{
		// Same sequence using fps, erm and epo.
		epo(tree, result, erm((std.ahp*)tree, fps(_Val)), false);
		return result;
	}

	internal static unsafe std.ajp* InsertIntoStringMap(std.ahe* tree, std.ajp* result, std.agp* _Val)
	{
		// Same sequence using frf, ern and epu.
		epu(tree, result, ern((std.aik*)tree, frf(_Val)), false);
		return result;
	}

	internal static unsafe std.ln* InsertIntoFirstUIntList(std.kr* list, std.ln* result, std.kg _Where, std.lu* _Val)
	{
		// List insert. The position _Where is passed to epp together with the node made by ero
		// from frg(_Val).
		epp(list, result, _Where, ero((std.ld*)list, frg(_Val)));
		return result;
	}

	internal static unsafe std.lr* InsertIntoSecondUIntList(std.ks* list, std.lr* result, std.kh _Where, std.lw* _Val)
	{
		// Same as the first list, using frh, erp and epq.
		epq(list, result, _Where, erp((std.le*)list, frh(_Val)));
		return result;
	}

	internal static unsafe uint* FirstUIntListValue(std.lu* _Val)
	{
		// The list value is a single uint at the start of _Val.
		return (uint*)_Val;
	}

	internal static unsafe uint* SecondUIntListValue(std.lw* _Val)
	{
		return (uint*)_Val;
	}

	// Node values and iterator steps

	internal static unsafe ATL.cu* StringTreeNodeValue(std.aim._Node* _Pnode)
	{
		// Node values start at +12. For this tree the flag byte is at +16, leaving 4 bytes for the
		// value.
		return (ATL.cu*)((byte*)_Pnode + 12);
	}

	internal static unsafe ATL.cu* ForwardString(ATL.cu* _Val)
	{
		// Returns its argument unchanged.
		return _Val;
	}

	internal static unsafe OBJECTCONTEXT_ID* ContextIdTreeNodeValue(std.air._Node* _Pnode)
	{
		// For this tree the flag byte is at +60, leaving 48 bytes from +12 for the value.
		return (OBJECTCONTEXT_ID*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.aip* IncrementContextIdTreeConstIterator(std.aip* iterator)
	{
		// The const and non-const iterators for this tree both step through erf.
		erf((std.ajd*)iterator);
		return iterator;
	}

	internal static unsafe CStringID* StringIdNodeValue(std.aiu._Node* _Pnode)
	{
		return (CStringID*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.ais* IncrementStringIdConstIterator(std.ais* iterator)
	{
		// Shared with IncrementStringIdIterator through erg.
		erg((std.ajf*)iterator);
		return iterator;
	}

	internal static unsafe OBJECTCONTEXT_ID* ContextIdMapNodeValue(std.aix._Node* _Pnode)
	{
		return (OBJECTCONTEXT_ID*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.aiv* IncrementContextIdMapConstIterator(std.aiv* iterator)
	{
		// Shared with IncrementContextIdMapIterator through erh.
		erh((std.ajh*)iterator);
		return iterator;
	}

	internal static unsafe std.afx* IncrementStringTreeIterator(std.afx* iterator)
	{
		// Forward step for the string tree. The backward step uses epb.
		eqy((std.aji*)iterator);
		return iterator;
	}

	internal static unsafe ATL.cu* StringMapNodeValue(std.aja._Node* _Pnode)
	{
		// Same +12 value offset as the other string-map helpers.
		return (ATL.cu*)((byte*)_Pnode + 12);
	}

	internal static unsafe std.aiy* IncrementStringMapConstIterator(std.aiy* iterator)
	{
		// Shared with IncrementStringMapIterator through eri.
		eri((std.ajk*)iterator);
		return iterator;
	}

	internal static unsafe std.kh* ResetSecondUIntListPosition(std.kh* position)
	{
		*(int*)position = 0;
		return position;
	}

	internal static unsafe std.kh* IncrementSecondUIntListPosition(std.kh* position)
	{
		// erc is the same step used by IncrementSecondUIntListIterator.
		erc((std.lz*)position);
		return position;
	}

	internal static unsafe std.kg* ResetFirstUIntListPosition(std.kg* position)
	{
		*(int*)position = 0;
		return position;
	}

	internal static unsafe std.kg* IncrementFirstUIntListPosition(std.kg* position)
	{
		// ere is the same step used by IncrementFirstUIntListIterator.
		ere((std.ly*)position);
		return position;
	}

	// Maximum sizes

	internal static unsafe uint StringTreeMaxSize(std.ags* tree)
	{
		// Each max-size helper passes the address tree +13 to its own function and returns that
		// function's result.
		return fpc((std.eg*)((byte*)tree + 13));
	}

	internal static unsafe uint FirstUIntListMaxSize(std.kr* list)
	{
		// Same pattern as the other max-size helpers, for the first list.
		return fqw((std.lg*)((byte*)list + 13));
	}

	internal static unsafe uint SecondUIntListMaxSize(std.ks* list)
	{
		return fqx((std.lj*)((byte*)list + 13));
	}

	internal static unsafe uint ContextIdTreeMaxSize(std.aha* tree)
	{
		return fqy((std.ahv*)((byte*)tree + 13));
	}

	internal static unsafe std.afy* IncrementContextIdTreeIterator(std.afy* iterator)
	{
		// Same call as IncrementContextIdTreeConstIterator.
		erf((std.ajd*)iterator);
		return iterator;
	}

	internal static unsafe uint StringIdSetMaxSize(std.ahb* tree)
	{
		// Passes tree +13 to fqz.
		return fqz((std.ahz*)((byte*)tree + 13));
	}

	internal static unsafe std.afz* IncrementStringIdIterator(std.afz* iterator)
	{
		// Same call as IncrementStringIdConstIterator.
		erg((std.ajf*)iterator);
		return iterator;
	}

	internal static unsafe uint ContextIdMapMaxSize(std.ahd* tree)
	{
		// Passes tree +13 to fra.
		return fra((std.aid*)((byte*)tree + 13));
	}

	internal static unsafe std.aga* IncrementContextIdMapIterator(std.aga* iterator)
	{
		// Same call as IncrementContextIdMapConstIterator.
		erh((std.ajh*)iterator);
		return iterator;
	}

	internal static unsafe uint StringMapMaxSize(std.ahe* tree)
	{
		// Passes tree +13 to frb.
		return frb((std.aih*)((byte*)tree + 13));
	}

	internal static unsafe std.agb* IncrementStringMapIterator(std.agb* iterator)
	{
		// Same call as IncrementStringMapConstIterator.
		eri((std.ajk*)iterator);
		return iterator;
	}

	internal static unsafe std.lr* IncrementSecondUIntListIterator(std.lr* iterator)
	{
		// Shares erc with IncrementSecondUIntListPosition.
		erc((std.lz*)iterator);
		return iterator;
	}

	internal static unsafe std.lz* ResetSecondUIntListCursor(std.lz* cursor)
	{
		*(int*)cursor = 0;
		return cursor;
	}

	internal static unsafe std.ln* IncrementFirstUIntListIterator(std.ln* iterator)
	{
		// Shares ere with IncrementFirstUIntListPosition.
		ere((std.ly*)iterator);
		return iterator;
	}

	internal static unsafe std.ly* ResetFirstUIntListCursor(std.ly* cursor)
	{
		*(int*)cursor = 0;
		return cursor;
	}

	// Key access

	internal static unsafe OBJECTCONTEXT_ID* ToContextIdTreeKey(std.agf* _Val)
	{
		// The key sits at the start of the stored value, so a plain cast yields it.
		return (OBJECTCONTEXT_ID*)_Val;
	}

	internal static unsafe CStringID* ToStringIdKey(std.agh* _Val)
	{
		// Plain cast: the key is at offset 0 of the value.
		return (CStringID*)_Val;
	}

	internal static unsafe OBJECTCONTEXT_ID* ToContextIdMapKey(std.agj* _Val)
	{
		// Plain cast: the key is at offset 0 of the value.
		return (OBJECTCONTEXT_ID*)_Val;
	}

	internal static unsafe ATL.cu* ToStringMapKey(std.agp* _Val)
	{
		// Plain cast: the key is at offset 0 of the value.
		return (ATL.cu*)_Val;
	}

	internal static unsafe std.agn* AssignStringTree(std.agn* tree, std.agn* _Right)
	{
		// Both trees are passed to eia. The left-hand tree is returned so assignments can be
		// chained.
		eia((std.ags*)tree, (std.ags*)_Right);
		return tree;
	}

	// Head nodes

	private static unsafe void LinkHeadNode(byte* node, byte* tree, int colorOffset)
	{
		// Every tree keeps its head node pointer at +4. A new head has all three links (+0, +4,
		// +8) pointing at the head itself, the flag byte at colorOffset set to zero and the
		// end-marker byte at colorOffset + 1 set to one. colorOffset differs per node kind because
		// the value at +12 has a different size.
		int head = (int)node;
		*(int*)node = head;
		*(int*)(node + 4) = head;
		*(int*)(node + 8) = head;
		*(sbyte*)(node + colorOffset) = 0;
		*(sbyte*)(node + colorOffset + 1) = 1;
	}

	internal static unsafe std.aim._Node* BuyStringTreeHead(std.ahp* tree)
	{
		// The head is obtained from fpi with a count of 1, using the address tree +12.
		// LinkHeadNode then makes it self-linked.
		std.aim._Node* node = fpi((std.ail*)((byte*)tree + 12), 1u);
		LinkHeadNode((byte*)node, (byte*)tree, 16);
		return node;
	}

	internal static unsafe std.air._Node* BuyContextIdTreeHead(std.ahy* tree)
	{
		std.air._Node* node = fpj((std.aiq*)((byte*)tree + 12), 1u);
		// colorOffset 60 puts the end marker at +61 for this node kind.
		LinkHeadNode((byte*)node, (byte*)tree, 60);
		return node;
	}

	internal static unsafe std.aiu._Node* BuyStringIdSetHead(std.aic* tree)
	{
		std.aiu._Node* node = fpk((std.ait*)((byte*)tree + 12), 1u);
		// colorOffset 92 puts the end marker at +93. EraseStringIdSubtree tests that byte.
		LinkHeadNode((byte*)node, (byte*)tree, 92);
		return node;
	}

	internal static unsafe std.aix._Node* BuyContextIdMapHead(std.aig* tree)
	{
		std.aix._Node* node = fpl((std.aiw*)((byte*)tree + 12), 1u);
		// colorOffset 40 puts the end marker at +41. EraseContextIdMapSubtree tests that byte.
		LinkHeadNode((byte*)node, (byte*)tree, 40);
		return node;
	}

	internal static unsafe std.aja._Node* BuyStringMapHead(std.aik* tree)
	{
		std.aja._Node* node = fpm((std.aiz*)((byte*)tree + 12), 1u);
		// colorOffset 92 puts the end marker at +93. EraseStringMapSubtree tests that byte.
		LinkHeadNode((byte*)node, (byte*)tree, 92);
		return node;
	}

	internal static unsafe std.lr* InitializeSecondUIntListIterator(std.lr* iterator)
	{
		// The iterator is set up by crh and returned.
		crh((std.lz*)iterator);
		return iterator;
	}

	internal static unsafe std.ln* InitializeFirstUIntListIterator(std.ln* iterator)
	{
		// The iterator is set up by crf and returned.
		crf((std.ly*)iterator);
		return iterator;
	}

	internal static unsafe std.cr* GetStringTreeAllocator(std.ags* tree, std.cr* result)
	{
		// Returns result without writing to it and without reading tree.
		return result;
	}

	internal static unsafe uint StringTreeSize(std.ags* tree)
	{
		// Reads the stored int at +8 directly, so the size costs no walk over the nodes.
		return (uint)(*(int*)((byte*)tree + 8));
	}

	// Objects and identifiers

	internal static unsafe void* DeleteStringId(CStringID* stringId, uint flags)
	{
		// fcq always runs on the object. The memory is released only when bit 0 of flags is set:
		// flags 0 leaves the memory in place, while flags 1 also calls delete. The pointer is
		// returned in both cases.
		fcq((Dorveren.ct*)stringId);
		if ((flags & 1u) != 0u)
		{
			delete((void*)stringId);
		}
		return (void*)stringId;
	}

	internal static unsafe int DispatchMessage(tagMSG* lpMsg)
	{
		// Forwards to the Win32 DispatchMessageW and returns its result.
		return DispatchMessageW(lpMsg);
	}

	internal static unsafe void DestroyObject(CObject* instance)
	{
	}

	/// <summary>
	/// Returns the instance without touching it.
	/// </summary>
	internal static unsafe CObject* ConstructObject(CObject* instance)
	{
		return instance;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GuidLess(CGuid* guid, CGuid* other)
	{
		// Compares four uint words starting at +4. The first differing word decides the result; if
		// all four are equal the result is false. Example: {1,2,3,4} against {1,2,5,0} stops at
		// the third word, and 3 < 5 gives true.
		uint* left = (uint*)((byte*)guid + 4);
		uint* right = (uint*)((byte*)other + 4);
		// After three equal words the loop breaks, so the fourth word is compared whatever its
		// value.
		int remaining = 3;
		while (*left == *right)
		{
			left++;
			right++;
			remaining--;
			if (remaining == 0)
			{
				break;
			}
		}
		return *left < *right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GuidDiffers(CGuid* guid, CGuid* other)
	{
		// Compares the same 16 bytes that GuidLess reads, one byte at a time, and returns true on
		// the first mismatch.
		byte* left = (byte*)guid + 4;
		byte* right = (byte*)other + 4;
		for (int index = 0; index < 16; index++)
		{
			if (left[index] != right[index])
			{
				return true;
			}
		}
		return false;
	}

	// Hosted unused lists control

	internal static unsafe Control GetHostedControl(Microsoft.VisualC.MFC.CWinFormsControlSite* host)
	{
		// The control site sits at +240 inside the host. Its first int is a GCHandle to the events
		// helper.
		Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)((byte*)host + 240);
		Control control = GetEventsHelperConst((pz*)site).m_pControl;
		// If the control read from the helper is null, AfxThrowInvalidArgException is called
		// before the return.
		if (GetEventsHelper((pz*)site) == null || control == null)
		{
			AfxThrowInvalidArgException();
		}
		return control;
	}

	internal static unsafe void ReleaseUnusedListsHost(Microsoft.VisualC.MFC.akb* host)
	{
		// The host is passed to fjd as a CWnd.
		fjd((CWnd*)host);
	}

	internal static unsafe void MoveUnusedListsControl(CUnusedListsControlWrapper* wrapper, CRect* r)
	{
		// The rect holds left, top, right and bottom as ints at +0, +4, +8 and +12. ddj receives
		// position and size, so {10,20,110,70} becomes 10, 20, 100, 50. The window used is at
		// wrapper +116.
		int top = *(int*)((byte*)r + 4);
		int left = *(int*)r;
		ddj((CWnd*)((byte*)wrapper + 116), left, top, *(int*)((byte*)r + 8) - left, *(int*)((byte*)r + 12) - top, 1);
	}

	[SecuritySafeCritical]
	internal static unsafe Microsoft.VisualC.MFC.CWinFormsEventsHelper GetEventsHelper(pz* helper)
	{
		// The stored int is turned back into a GCHandle. A target of another type makes the cast
		// throw InvalidCastException.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)helper));
		return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)handle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe Microsoft.VisualC.MFC.CWinFormsEventsHelper GetEventsHelperConst(pz* helper)
	{
		// Reads the same handle as GetEventsHelper in the same way.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)helper));
		return (Microsoft.VisualC.MFC.CWinFormsEventsHelper)handle.Target;
	}

	internal static unsafe EltaNor.Controls.UnusedListsControl GetUnusedListsControl(Microsoft.VisualC.MFC.akb* host)
	{
		// Returns null when the host has no control site.
		return FindUnusedListsControl(host);
	}

	internal static unsafe int CreateUnusedListsControl(Microsoft.VisualC.MFC.akb* host, uint dwStyle, tagRECT* rect, CWnd* pParentWnd, int nID)
	{
		// Passes the UnusedListsControl type to etm with the style, rect, parent and id, and
		// returns etm's int.
		return etm(host, typeof(EltaNor.Controls.UnusedListsControl), dwStyle, rect, pParentWnd, nID);
	}

	internal static unsafe EltaNor.Controls.UnusedListsControl FindUnusedListsControl(Microsoft.VisualC.MFC.akb* host)
	{
		// The int at host +108 is the control site pointer. Zero means no site, and the result
		// stays null.
		Microsoft.VisualC.MFC.CWinFormsControlSite* controlSite = (Microsoft.VisualC.MFC.CWinFormsControlSite*)(*(int*)((byte*)host + 108));
		EltaNor.Controls.UnusedListsControl result = null;
		if (controlSite != null)
		{
			Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)((byte*)controlSite + 240);
			Control control = GetEventsHelperConst((pz*)site).m_pControl;
			if (GetEventsHelper((pz*)site) == null || control == null)
			{
				AfxThrowInvalidArgException();
			}
			// This cast throws InvalidCastException if the hosted control is not an
			// UnusedListsControl.
			result = (EltaNor.Controls.UnusedListsControl)control;
		}
		return result;
	}

	// Web member browser

	internal static unsafe EltaNor.Forms.BrowserType ToBrowserType(WebMemberBrowserWrapper.CWebMemberBrowserContainer* container, WebMemberBrowserWrapper.WebBrowserType.WebBrowserType type)
	{
		int value = (int)type;
		// Values 0 to 13 pass through unchanged. Anything else, such as -1 or 20, becomes 7.
		if (value >= 0 && value <= 13)
		{
			return (EltaNor.Forms.BrowserType)value;
		}
		return (EltaNor.Forms.BrowserType)7;
	}

	internal static unsafe EvroLix.Forms.WebMemberBrowser GetWebMemberBrowser(WebMemberBrowserWrapper.CWebMemberBrowserContainer* container)
	{
		return GetBrowser((akc*)container);
	}

	internal static unsafe WebMemberBrowserWrapper.CWebMemberBrowserWrapper* ConstructWebMemberBrowserWrapper(WebMemberBrowserWrapper.CWebMemberBrowserWrapper* wrapper, COVSession* pSession, int type)
	{
		// Casts the int to the enum and forwards to the typed overload.
		return ConstructWebMemberBrowserWrapper(wrapper, pSession, (WebMemberBrowserWrapper.WebBrowserType.WebBrowserType)type);
	}

	internal static unsafe WebMemberBrowserWrapper.CWebMemberBrowserWrapper* ConstructWebMemberBrowserWrapper(WebMemberBrowserWrapper.CWebMemberBrowserWrapper* wrapper, COVSession* pSession, WebMemberBrowserWrapper.WebBrowserType.WebBrowserType type)
	{
		*(int*)((byte*)wrapper + 4) = (int)pSession;
		// The container takes 4 bytes, which the browser calls below read as a GCHandle.
		WebMemberBrowserWrapper.CWebMemberBrowserContainer* allocated = (WebMemberBrowserWrapper.CWebMemberBrowserContainer*)@new(4u);
		bool constructed = false;
		WebMemberBrowserWrapper.CWebMemberBrowserContainer* container;
		try
		{
			// A null allocation skips etv and leaves the container null.
			container = allocated != null ? etv(allocated, pSession, type) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				// Runs only when etv threw. The allocation is released and the exception carries
				// on, so the wrapper's +0 slot is never written.
				delete((void*)allocated);
			}
		}
		*(int*)wrapper = (int)container;
		return wrapper;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CalculationErrorOccurred(WebMemberBrowserWrapper.CWebMemberBrowserWrapper* wrapper)
	{
		// The wrapper's first int is the container pointer, whose first int holds the browser's
		// GCHandle.
		return GetBrowser((akc*)(*(int*)wrapper)).CalculationErrorOccurred;
	}

	internal static unsafe void CloseBranch(WebMemberBrowserWrapper.CWebMemberBrowserWrapper* wrapper, ATL.cu* member)
	{
		// The native string is turned into a managed string through fcw, then loaded into a Member
		// object that is passed to the browser.
		EvroLix.WSDataProvider.PropertyBags.ElementBrowser.Member branch = EvroLix.WSDataProvider.XmlObject.Load<EvroLix.WSDataProvider.PropertyBags.ElementBrowser.Member>(new string(fcw((ATL.iy*)member)));
		GetBrowser((akc*)(*(int*)wrapper)).CloseBranch(branch);
	}

	internal static unsafe void RefreshBrowser(WebMemberBrowserWrapper.CWebMemberBrowserWrapper* wrapper)
	{
		// Reaches the browser the same way as CalculationErrorOccurred.
		GetBrowser((akc*)(*(int*)wrapper)).Refresh();
	}

	// Managed handles

	[DebuggerStepThrough]
	[SecuritySafeCritical]
	internal static unsafe akc* AllocateBrowserHandle(akc* handle)
	{
		*(int*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(null)).ToInt32();
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeBrowserHandle(akc* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static unsafe akc* SetBrowserHandle(akc* handle, EvroLix.Forms.WebMemberBrowser t)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
		// Replaces the target in place, so the stored int does not change.
		gcHandle.Target = t;
		return handle;
	}

	[SecuritySafeCritical]
	internal static unsafe EvroLix.Forms.WebMemberBrowser GetBrowser(akc* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
		// Returns null until SetBrowserHandle has run.
		return (EvroLix.Forms.WebMemberBrowser)gcHandle.Target;
	}

	[SecuritySafeCritical]
	internal static unsafe EvroLix.Forms.WebMemberBrowser GetBrowserConst(akc* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
		// Reads the handle exactly as GetBrowser does.
		return (EvroLix.Forms.WebMemberBrowser)gcHandle.Target;
	}

	internal static unsafe akd* AllocateFormatHelperHandle(akd* handle, EltaNor.Forms.ElementsDisplayFormatHelper t)
	{
		*(int*)handle = GCHandle.ToIntPtr(GCHandle.Alloc(t)).ToInt32();
		return handle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void FreeFormatHelperHandle(akd* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
		gcHandle.Free();
		*(int*)handle = 0;
	}

	[SecuritySafeCritical]
	internal static unsafe EltaNor.Forms.ElementsDisplayFormatHelper GetFormatHelper(akd* handle)
	{
		GCHandle gcHandle = GCHandle.FromIntPtr(new IntPtr(*(int*)handle));
		// Throws InvalidCastException if the target is of another type.
		return (EltaNor.Forms.ElementsDisplayFormatHelper)gcHandle.Target;
	}

	// Helpers

	internal static unsafe CSelectMemberHelper* CopySelectMemberHelper(CSelectMemberHelper* helper, CSelectMemberHelper* source)
	{
		// Returns the destination without reading source.
		return helper;
	}

	internal static unsafe ActionHelper* CopyActionHelper(ActionHelper* helper, ActionHelper* source)
	{
		// Returns the destination without reading source.
		return helper;
	}

	internal static unsafe CExportReportHelper* CopyExportReportHelper(CExportReportHelper* helper, CExportReportHelper* source)
	{
		// Returns the destination without reading source.
		return helper;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ShowExportReportDialog(Actions.ExportType.Enum type, ATL.cu* sDocumentName, ATL.cu* sFileExtension, ATL.cu* sData)
	{
		EvroLix.SpreadsheetDialogs.Actions.ExportType exportType = default(EvroLix.SpreadsheetDialogs.Actions.ExportType);
		// Maps 1 to 4, 2 to 3, 3 to 1 and 4 to 2. Any other value keeps the default of 0.
		switch ((int)type)
		{
			case 1:
				exportType = (EvroLix.SpreadsheetDialogs.Actions.ExportType)4;
				break;
			case 2:
				exportType = (EvroLix.SpreadsheetDialogs.Actions.ExportType)3;
				break;
			case 3:
				exportType = (EvroLix.SpreadsheetDialogs.Actions.ExportType)1;
				break;
			case 4:
				exportType = (EvroLix.SpreadsheetDialogs.Actions.ExportType)2;
				break;
		}
		// All three native strings are converted through fcw. The dialog's ShowDialog result is
		// returned.
		return new EvroLix.SpreadsheetDialogs.Actions.ExportReportSaveOpen(new string(fcw((ATL.iy*)sDocumentName)), exportType, new string(fcw((ATL.iy*)sFileExtension)), new string(fcw((ATL.iy*)sData))).ShowDialog();
	}

	// Module startup and shutdown

	internal static unsafe PostDllMain* ConstructPostDllMain(PostDllMain* state)
	{
		*(int*)state = AfxIsModuleDll();
		HINSTANCE__* instance = AfxGetInstanceHandleHelper();
		*(int*)((byte*)state + 4) = (int)instance;
		if (*(int*)state != 0)
		{
			// Called with 1 only when the module flag is nonzero.
			InternalDllMain(instance, 1u, null);
		}
		return state;
	}

	internal static unsafe void DestroyPostDllMain(PostDllMain* state)
	{
		if (*(int*)state != 0)
		{
			// Uses the instance saved at construction and passes 0. It runs under the same flag
			// test, so a skipped startup call has no matching shutdown call.
			InternalDllMain((HINSTANCE__*)(*(int*)((byte*)state + 4)), 0u, null);
		}
	}

	internal static unsafe PostRawDllMain* ConstructPostRawDllMain(PostRawDllMain* state)
	{
		// Calls RawDllMain with 1. DestroyPostRawDllMain makes the matching call with 0.
		RawDllMain(null, 1u, null);
		return state;
	}

	internal static unsafe void DestroyPostRawDllMain(PostRawDllMain* state)
	{
		RawDllMain(null, 0u, null);
	}

	internal static unsafe void InitializeRawDllMain()
	{
		RawDllMain(null, 1u, null);
		// Registers TerminateRawDllMain so the matching 0 call runs at exit.
		_atexit_m((delegate*<void>)(&TerminateRawDllMain));
	}

	internal static unsafe void TerminateRawDllMain()
	{
		// Counterpart of the 1 call in InitializeRawDllMain.
		RawDllMain(null, 0u, null);
	}
}
