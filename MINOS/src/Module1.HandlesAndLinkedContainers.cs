/*
 * Keeps managed objects reachable from native records by storing GCHandle pointers in the first
 * pointer-sized field of each record, and supplies sized allocation and release routines for
 * native node containers. Each handle family follows one order: Allocate writes a handle with a
 * null target, Set attaches an object, Get reads it back with a cast to the expected type, and
 * Free releases the handle and zeroes the field. The block allocators multiply an element count by
 * a fixed node size, saturate the size on overflow, and send sizes of 4096 bytes or more to cay
 * and smaller non-zero sizes to @new. The matching free routines pass delete that same per-node
 * size. The remaining methods are small adapters: stubs returning null, pointer reinterpretations
 * and identities, and wrappers forwarding to other Module1 routines.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Security;
using System.Runtime.InteropServices;

internal unsafe partial class Module1 {
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static JobRecord* AllocateObjectHandle(JobRecord* handle) {
        // GCHandle.Alloc(null) creates a normal, unpinned handle with no target. Its IntPtr form
        // then overwrites the record's first field, so any handle already stored there must be
        // freed first or it is lost. The same pattern repeats in each Allocate method below.
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }

    [SecuritySafeCritical]
    internal static Guid GetGuidFromHandle(KeyDescriptor* handle) {
        // The first field must hold an IntPtr written by one of the Allocate methods.
        // GCHandle.FromIntPtr throws InvalidOperationException when that field is zero, for
        // example after a Free method has cleared it.
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        // This unboxes the target to Guid. A handle whose target is still null, or holds another
        // type, throws here instead of yielding a default Guid. The reference-typed getters below
        // return null for a null target.
        return (Guid)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeGuidHandle(KeyDescriptor* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        // Free releases the handle so the target can be collected. The field is then zeroed, so a
        // later FromIntPtr on it throws rather than resolving a released handle.
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.Schema.IMetadataSchemaAida GetSchemaAidaFromHandle(FileTimeValue* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        // As a reference cast, a null target gives null and a target of another type throws
        // InvalidCastException.
        return (BellaVia.Data.Schema.IMetadataSchemaAida)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.ObjectModel.ISandboxDtoReader GetSandboxReaderFromHandle(KeyHandle* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.ObjectModel.ISandboxDtoReader)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeSandboxReaderHandle(KeyHandle* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNullHandle(boost.EmptyFlagPointer* handle) {
        // Reads the record's first 8 bytes as one long, so it reports true only when every one of
        // those bytes is zero.
        return *(long*)handle == 0L;
    }

    internal static void DestroyNodeHandle(std.NodeAllocatorBase* allocator) {
        // The allocator record's first field is read as the node block pointer and released
        // through FreeNodeBlock.
        FreeNodeBlock((std.NodeAllocator*)allocator, *(std.NodeBlock**)allocator);
    }

    /// <summary>
    /// Writes the node pointer into the iterator's first field and returns the same iterator so the
    /// call can be chained.
    /// </summary>
    internal static std.NodeIterator* InitNodeIterator(std.NodeIterator* iterator, std.NodeBlock* node, std.NodeListRef* list) {
        *(std.NodeBlock**)iterator = node;
        return iterator;
    }

    internal static std.NodeBlock* AllocateNodeBlock(std.NodeAllocator* allocator, ulong count) {
        ulong size = count * 64ul;
        // 288230376151711743 is ulong.MaxValue / 64, the largest count whose product still fits in
        // 64 bits. A larger count would wrap to a small size, so the size is forced to
        // ulong.MaxValue instead.
        if (288230376151711743ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        // A count of 100 gives 6400 bytes and takes the cay branch. A count of 3 gives 192 bytes
        // and goes to @new. A count of 0 returns null without allocating.
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.NodeBlock*)block;
    }

    internal static void FreeNodeBlock(std.NodeAllocator* allocator, std.NodeBlock* block) {
        // Passes delete the same 64-byte per-node size that AllocateNodeBlock multiplies by, and
        // the two must stay in step.
        delete((void*)block, 64ul);
    }

    /// <summary>
    /// Stubs of this shape ignore their arguments and return null. Each Resolve stub yields no
    /// object, and each TryCast stub reports no match for any type_info.
    /// </summary>
    internal static void* ResolveNullStubA(boost.detail.NullTypeInfoStubA* stub) {
        return null;
    }

    internal static void* TryCastNullStubA(boost.detail.NullTypeInfoStubA* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubB(boost.detail.NullTypeInfoStubA* stub, type_info* type) {
        return null;
    }

    internal static void FreeNodeByAllocator(std.NodeAllocatorBase* allocator, std.NodeBlock* node) {
        FreeNodeBlock((std.NodeAllocator*)allocator, node);
    }

    internal static void* ResolveNullStubB(boost.detail.NullTypeInfoStubB* stub) {
        return null;
    }

    internal static void* TryCastNullStubC(boost.detail.NullTypeInfoStubB* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubD(boost.detail.NullTypeInfoStubB* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubC(boost.detail.NullTypeInfoStubC* stub) {
        return null;
    }

    internal static void* TryCastNullStubE(boost.detail.NullTypeInfoStubC* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubF(boost.detail.NullTypeInfoStubC* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubD(boost.detail.NullTypeInfoStubD* stub) {
        return null;
    }

    internal static void* TryCastNullStubG(boost.detail.NullTypeInfoStubD* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubH(boost.detail.NullTypeInfoStubD* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubE(boost.detail.NullTypeInfoStubE* stub) {
        return null;
    }

    internal static void* TryCastNullStubI(boost.detail.NullTypeInfoStubE* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubJ(boost.detail.NullTypeInfoStubE* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubF(boost.detail.NullTypeInfoStubF* stub) {
        return null;
    }

    internal static void* TryCastNullStubK(boost.detail.NullTypeInfoStubF* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubL(boost.detail.NullTypeInfoStubF* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubG(boost.detail.NullTypeInfoStubG* stub) {
        return null;
    }

    internal static void* TryCastNullStubM(boost.detail.NullTypeInfoStubG* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubN(boost.detail.NullTypeInfoStubG* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubH(boost.detail.NullTypeInfoStubH* stub) {
        return null;
    }

    internal static void* TryCastNullStubO(boost.detail.NullTypeInfoStubH* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubP(boost.detail.NullTypeInfoStubH* stub, type_info* type) {
        return null;
    }

    /// <summary>
    /// Empty body, so calling it changes neither the parameter nor the device.
    /// </summary>
    internal static void NoOpFlushSpectrumParameter(BELLAVIA.AIDA.MINOS.MSSpectrumParameter* parameter, BELLAVIA.AIDA.WRITE.FlushDevice* device) {
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.Transfer.ObjectModel.ParameterIdValuePool GetParameterPoolFromHandle2(GatewayRef* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.Transfer.ObjectModel.ParameterIdValuePool)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.Transfer.DtoBase GetDtoFromHandle(LayerFlags* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.Transfer.DtoBase)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static LayerFlags* SetDtoInHandle(LayerFlags* handle, BellaVia.Data.Transfer.DtoBase value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeDtoHandle(LayerFlags* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static LayerFlags* AllocateDtoHandle(LayerFlags* handle) {
        // Same allocation as AllocateObjectHandle. Call FreeDtoHandle on any earlier handle in
        // this field first, because its IntPtr is overwritten here.
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }

    internal static void ClearLinkedSet(std.NativeRecord23* set) {
        dcs(set);
    }

    internal static void ClearLinkedMap(std.NativeRecord21* map) {
        dct(map);
    }

    internal static void ClearLinkedList(std.NativeRecord22* list) {
        dcu(list);
    }

    internal static void InsertLinkedSetRange(std.NativeRecord23* set, std.LinkedNodeBlock* first, std.LinkedNodeBlock* last) {
        // The set record is reinterpreted as the node allocator and passed after the two range
        // bounds.
        ddh(first, last, (std.LinkedNodeAllocator*)set);
    }

    internal static void InsertLinkedMapRange(std.NativeRecord21* map, std.LinkedNodeRef* first, std.LinkedNodeRef* last) {
    }

    internal static void InsertLinkedListRange(std.NativeRecord22* list, std.LinkedNodeRefBlock* first, std.LinkedNodeRefBlock* last) {
    }

    internal static std.LinkedNodeBlock* AllocateLinkedNodeBlock(std.LinkedNodeAllocator* allocator, ulong count) {
        // Linked nodes are 40 bytes each. A count of 102 gives 4080 bytes, still under 4096, so
        // @new is used; a count of 103 gives 4120 bytes, so cay is used.
        ulong size = count * 40ul;
        // 461168601842738790 is ulong.MaxValue / 40, so any larger count saturates the size
        // instead of wrapping.
        if (461168601842738790ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.LinkedNodeBlock*)block;
    }

    internal static std.LinkedNodeRef* AllocateLinkedNodeRefs(std.LinkedNodeRefAllocator* allocator, ulong count) {
        // References are 16 bytes each, and 1152921504606846975 is ulong.MaxValue / 16. A count of
        // 256 gives exactly 4096 bytes, which already takes the cay branch because the test is >=
        // 4096.
        ulong size = count * 16ul;
        if (1152921504606846975ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.LinkedNodeRef*)block;
    }

    internal static std.LinkedNodeRefBlock* AllocateLinkedNodeRefBlock(std.LinkedNodeRefAllocatorBase* allocator, ulong count) {
        // Same 16-byte sizing, saturation and thresholds as AllocateLinkedNodeRefs; only the
        // returned pointer type differs.
        ulong size = count * 16ul;
        if (1152921504606846975ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.LinkedNodeRefBlock*)block;
    }

    /// <summary>
    /// Empty body; the iterator is left as it was.
    /// </summary>
    internal static void NoOpLinkedSetIterator(std.LinkedSetIteratorTag* iterator) {
    }

    internal static void NoOpLinkedListIterator(std.LinkedListIteratorTag* iterator) {
    }

    internal static void ReleaseGuidStorage(std.GuidStorage* storage) {
        epr((BELLAVIA.BFL.GENERIC.Guid*)storage);
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.ObjectModel.ISandboxDtoReader GetSandboxReaderFromHandle2(KeyHandle* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.ObjectModel.ISandboxDtoReader)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static KeyHandle* SetSandboxReaderInHandle(KeyHandle* handle, BellaVia.Data.ObjectModel.ISandboxDtoReader value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static KeyHandle* AllocateSandboxReaderHandle(KeyHandle* handle) {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }

    internal static void ClearMapNodes(std.MapBase* map) {
        // The map's first field is read as its node block pointer and released through
        // FreeMapNodeBlock with the 72-byte map node size.
        FreeMapNodeBlock((std.MapNodeAllocatorBase*)map, *(std.MapNodeBlock**)map);
    }

    internal static std.CopyableSetBase* CopyAssignSet(std.CopyableSetBase* set, std.CopyableSetBase* right) {
        // When both pointers refer to the same set, neither dgi nor dhb runs and the set is
        // returned untouched.
        if (set != right) {
            // dgi is applied to the destination first. dhb then receives the destination, the
            // source and a default _Copy_tag.
            dgi(set);
            std.CopyableSetBase._Copy_tag tag = default(std.CopyableSetBase._Copy_tag);
            dhb(set, right, tag);
        }
        return set;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Storage.ISandbox GetSandboxFromHandle(MailLink* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Storage.ISandbox)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static MailLink* SetSandboxInHandle(MailLink* handle, BellaVia.Storage.ISandbox value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeSandboxHandle(MailLink* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    /// <summary>
    /// Remaps four mode bits into a new flag word. For example, mode 0 gives 4|2 = 6, mode 3 gives
    /// 0, and mode 13 (1|4|8) gives 2|8|16 = 26.
    /// </summary>
    internal static int ComputeOpenModeFlags(int mode) {
        // Bit 1 chooses the starting value: 0 when it is set, 4 when it is clear.
        int flags = (mode & 1) != 0 ? 0 : 4;
        // A clear bit 2 adds 2, bit 8 carries over unchanged as 8, and bit 4 is moved up to 16.
        if ((mode & 2) == 0) {
            flags |= 2;
        }
        if ((mode & 8) != 0) {
            flags |= 8;
        }
        if ((mode & 4) != 0) {
            flags |= 16;
        }
        return flags;
    }

    internal static std.MapNodeBlock* AllocateMapNodeBlock(std.MapNodeAllocatorBase* allocator, ulong count) {
        // Map nodes are 72 bytes, and 256204778801521550 is ulong.MaxValue / 72. A count of 56
        // gives 4032 bytes and uses @new; a count of 57 gives 4104 bytes and uses cay.
        ulong size = count * 72ul;
        if (256204778801521550ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.MapNodeBlock*)block;
    }

    /// <summary>
    /// Like InitNodeIterator, this writes the map node pointer into the record's first field and
    /// returns the record.
    /// </summary>
    internal static std.TreeRootBase* InitMapNodeList(std.TreeRootBase* iterator, std.MapNodeBlock* node, std.MapNodeList* list) {
        *(std.MapNodeBlock**)iterator = node;
        return iterator;
    }

    internal static void FreeMapNodeBlock(std.MapNodeAllocatorBase* allocator, std.MapNodeBlock* block) {
        delete((void*)block, 72ul);
    }

    internal static void InsertMapNodeRange(std.NativeRecord13* map, boost.NodeRefBlock* first, boost.NodeRefBlock* last) {
        // The map record is reinterpreted as the reference allocator and passed last, the same
        // argument order as InsertLinkedSetRange.
        dhn(first, last, (std.MapNodeRefAllocator*)map);
    }

    internal static boost.NodeRefBlock* AllocateMapNodeRefs(std.MapNodeRefAllocator* allocator, ulong count) {
        // Same 16-byte sizing and ulong.MaxValue / 16 limit as AllocateLinkedNodeRefs.
        ulong size = count * 16ul;
        if (1152921504606846975ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (boost.NodeRefBlock*)block;
    }

    /// <summary>
    /// Same null-returning stub pattern as above, for NullTypeInfoStubI and NullTypeInfoStubJ.
    /// </summary>
    internal static void* ResolveNullStubI(boost.detail.NullTypeInfoStubI* stub) {
        return null;
    }

    internal static void* TryCastNullStubQ(boost.detail.NullTypeInfoStubI* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubR(boost.detail.NullTypeInfoStubI* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubJ(boost.detail.NullTypeInfoStubJ* stub) {
        return null;
    }

    internal static void* TryCastNullStubS(boost.detail.NullTypeInfoStubJ* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubT(boost.detail.NullTypeInfoStubJ* stub, type_info* type) {
        return null;
    }

    /// <summary>
    /// Frees one node through FreeTreeNodeBlock, which uses 48 bytes. FreeTreeRefNode goes through
    /// FreeTreeNodeRefBlock, which uses 64 bytes.
    /// </summary>
    internal static void FreeTreeNode(std.TreeBase* tree, std.TreeNodeBlock* node) {
        FreeTreeNodeBlock((std.TreeNodeAllocator*)tree, node);
    }

    internal static void FreeTreeRefNode(std.TreeRefBase* tree, std.TreeNodeRefBlock* node) {
        FreeTreeNodeRefBlock((std.TreeNodeRefAllocator*)tree, node);
    }

    internal static std.TreeNodeBlock* AllocateTreeNodeBlock(std.TreeNodeAllocator* allocator, ulong count) {
        // Tree nodes are 48 bytes, and 384307168202282325 is ulong.MaxValue / 48. A count of 85
        // gives 4080 bytes (@new); a count of 86 gives 4128 bytes (cay).
        ulong size = count * 48ul;
        if (384307168202282325ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.TreeNodeBlock*)block;
    }

    internal static std.TreeNodeRefBlock* AllocateTreeNodeRefBlock(std.TreeNodeRefAllocator* allocator, ulong count) {
        // Same 64-byte size and limit as AllocateNodeBlock. Exactly 64 nodes make 4096 bytes and
        // take the cay branch.
        ulong size = count * 64ul;
        if (288230376151711743ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.TreeNodeRefBlock*)block;
    }

    internal static std.TreeIteratorBase* InitTreeIterator(std.TreeIteratorBase* iterator, std.TreeNodeBlock* node, std.mn* list) {
        *(std.TreeNodeBlock**)iterator = node;
        return iterator;
    }

    internal static std.TreeIteratorRef* InitTreeIteratorRef(std.TreeIteratorRef* iterator, std.TreeNodeRefBlock* node, std.mp* list) {
        *(std.TreeNodeRefBlock**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// The delete size mirrors the per-node size used when allocating: 48 here, matching
    /// AllocateTreeNodeBlock, and 64 in FreeTreeNodeRefBlock.
    /// </summary>
    internal static void FreeTreeNodeBlock(std.TreeNodeAllocator* allocator, std.TreeNodeBlock* block) {
        delete((void*)block, 48ul);
    }

    internal static void FreeTreeNodeRefBlock(std.TreeNodeRefAllocator* allocator, std.TreeNodeRefBlock* block) {
        delete((void*)block, 64ul);
    }

    /// <summary>
    /// More null-returning stubs, for NullTypeInfoStubK and NullTypeInfoStubL.
    /// </summary>
    internal static void* ResolveNullStubK(boost.detail.NullTypeInfoStubK* stub) {
        return null;
    }

    internal static void* TryCastNullStubU(boost.detail.NullTypeInfoStubK* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubV(boost.detail.NullTypeInfoStubK* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubL(boost.detail.NullTypeInfoStubL* stub) {
        return null;
    }

    internal static void* TryCastNullStubW(boost.detail.NullTypeInfoStubL* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubX(boost.detail.NullTypeInfoStubL* stub, type_info* type) {
        return null;
    }

    internal static void FreeMapNodeList(std.MapBase* map, std.MapNodeBlock* node) {
        FreeMapNodeBlock((std.MapNodeAllocatorBase*)map, node);
    }

    internal static void DisposeSpectraMetadataHandler(BELLAVIA.AIDA.MINOS.SpectraMetadataHandler* handler) {
        // A null handler is ignored. Otherwise dtw runs while the handler's memory is still valid,
        // and only afterwards is the 96-byte block released. Swapping the two steps would let dtw
        // reach freed memory.
        if (handler != null) {
            dtw(handler);
            delete((void*)handler, 96ul);
        }
    }

    internal static BELLAVIA.AIDA.Available FlushMsProcDataWrite(BELLAVIA.AIDA.MINOS.MsProcDataWrite* writer) {
        // Once dln returns, the result is Available.Yes whatever happened inside it. Exceptions
        // from dln reach the caller unchanged.
        dln(writer, true);
        return BELLAVIA.AIDA.Available.Yes;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.ObjectModel.ISandboxDtoWriter GetWriterFromHandle(NodeRef* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.ObjectModel.ISandboxDtoWriter)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.ObjectModel.ISandboxDtoWriter GetWriterFromHandle2(NodeRef* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.ObjectModel.ISandboxDtoWriter)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static NodeRef* SetWriterInHandle(NodeRef* handle, BellaVia.Data.ObjectModel.ISandboxDtoWriter value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeWriterHandle(NodeRef* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static NodeRef* AllocateWriterHandle(NodeRef* handle) {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.Schema.IMetadataSchemaCalibration GetCalibrationSchemaFromHandle(NodeToken* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.Schema.IMetadataSchemaCalibration)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeCalibrationSchemaHandle(NodeToken* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    /// <summary>
    /// Null-returning stubs again, for NullTypeInfoStubM through NullTypeInfoStubP.
    /// </summary>
    internal static void* ResolveNullStubM(boost.detail.NullTypeInfoStubM* stub) {
        return null;
    }

    internal static void* TryCastNullStubY(boost.detail.NullTypeInfoStubM* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubZ(boost.detail.NullTypeInfoStubM* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubN(boost.detail.NullTypeInfoStubN* stub) {
        return null;
    }

    internal static void* TryCastNullStubAA(boost.detail.NullTypeInfoStubN* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubAB(boost.detail.NullTypeInfoStubN* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubO(boost.detail.NullTypeInfoStubO* stub) {
        return null;
    }

    internal static void* TryCastNullStubAC(boost.detail.NullTypeInfoStubO* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubAD(boost.detail.NullTypeInfoStubO* stub, type_info* type) {
        return null;
    }

    internal static void* ResolveNullStubP(boost.detail.NullTypeInfoStubP* stub) {
        return null;
    }

    internal static void* TryCastNullStubAE(boost.detail.NullTypeInfoStubP* stub, type_info* type) {
        return null;
    }

    internal static void* TryCastNullStubAF(boost.detail.NullTypeInfoStubP* stub, type_info* type) {
        return null;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.Transfer.ObjectModel.VariableDeclarationPool GetVariableDeclarationPoolFromHandle(OutputLink* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.Transfer.ObjectModel.VariableDeclarationPool)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.Transfer.ObjectModel.VariableDeclarationPool GetVariableDeclarationPoolFromHandle2(OutputLink* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.Transfer.ObjectModel.VariableDeclarationPool)gcHandle.Target;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeVariableDeclarationPoolHandle(OutputLink* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    internal static void FreeListNodeBlock(std.ListAllocatorBase* allocator, std.ListNodeBlock* block) {
        // List nodes are 72 bytes, the same size AllocateListNodeBlock multiplies by.
        delete((void*)block, 72ul);
    }

    internal static void FreeListNode(std.ListBase* list, std.ListNodeBlock* node) {
        FreeListNodeBlock((std.ListAllocatorBase*)list, node);
    }

    internal static std.ListNodeBlock* AllocateListNodeBlock(std.ListAllocatorBase* allocator, ulong count) {
        // Identical sizing to AllocateMapNodeBlock: 72 bytes per node, with the count limit
        // ulong.MaxValue / 72.
        ulong size = count * 72ul;
        if (256204778801521550ul < count) {
            size = ulong.MaxValue;
        }
        void* block;
        if (size >= 4096ul) {
            block = cay(size);
        } else if (size != 0ul) {
            block = @new(size);
        } else {
            block = null;
        }
        return (std.ListNodeBlock*)block;
    }

    internal static std.ListIteratorBase* InitListIterator(std.ListIteratorBase* iterator, std.ListNodeBlock* node, std.ListNodeList* list) {
        *(std.ListNodeBlock**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Empty body; neither the writer nor the device is changed.
    /// </summary>
    internal static void NoOpProcDataMetaInfoFlush(BELLAVIA.AIDA.MINOS.ProcDataMetaInfoWrite* writer, BELLAVIA.AIDA.WRITE.FlushDevice* device) {
    }

    [SecuritySafeCritical]
    internal static BellaVia.Data.IMetadata GetMetadataFromHandle2(FileStamp* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        return (BellaVia.Data.IMetadata)gcHandle.Target;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static OutputLink* SetVariableDeclarationPoolInHandle(OutputLink* handle, BellaVia.Data.Transfer.ObjectModel.VariableDeclarationPool value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static OutputLink* AllocateVariableDeclarationPoolHandle(OutputLink* handle) {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }

    internal static void CopyDtoFieldsToTrafo(boost.EmptyFlagPointer* trafo, BellaVia.Data.Transfer.DtoBase dtoobj) {
        // The five copy steps run in a fixed sequence on the same trafo and DTO. An exception in
        // one step stops the later ones and leaves the earlier copies in place.
        dre(trafo, dtoobj);
        drf(trafo, dtoobj);
        dri(trafo, dtoobj);
        drj(trafo, dtoobj);
        drk(trafo, dtoobj);
    }

    internal static std.ListNodeBase* AsListNodeBase(std.VectorBase* vector) {
        // Pure pointer reinterpretation with no check, so the vector record must really begin with
        // the ListNodeBase layout.
        return (std.ListNodeBase*)vector;
    }

    internal static std.ListNodeBase* AsListNodeBaseFromVector(std.VectorBase* vector) {
        return (std.ListNodeBase*)vector;
    }

    internal static std.VectorNodeRef* AsVectorNodeRef(std.VectorBase* vector) {
        return (std.VectorNodeRef*)vector;
    }

    internal static ulong MaxVectorSize(std.VectorNodeRef* vector) {
        // Returns ulong.MaxValue / 16 for every vector, the same count limit the 16-byte
        // allocators use.
        return 1152921504606846975ul;
    }

    internal static std.VectorNodeRef* AsVectorNodeRefFromVector(std.VectorBase* vector) {
        return (std.VectorNodeRef*)vector;
    }

    internal static double[] CopyCalibrationArrayToManaged(std.NativeRecord15* vecIn) {
        double[] values = new double[(int)cmb(vecIn)];
        // When dzq reports true, nothing is copied and the array keeps its zero-filled default.
        // Otherwise Marshal.Copy reads values.Length doubles from element 0 onward; three
        // elements, for example, copy 24 bytes.
        if (!dzq(vecIn)) {
            IntPtr source = new IntPtr((void*)GetDoubleVectorElementPointer(vecIn, 0ul));
            Marshal.Copy(source, values, 0, values.Length);
        }
        return values;
    }

    internal static void SwapCalibrationPointers(bellavia.calibration.ICalibrationPolynomialSimple** left, bellavia.calibration.ICalibrationPolynomialSimple** right) {
        // Swaps the two native pointers through a temporary. The calibration objects they point to
        // are not touched.
        bellavia.calibration.ICalibrationPolynomialSimple* temp = *left;
        *left = *right;
        *right = temp;
    }

    /// <summary>
    /// Returns its argument unchanged, as do the other Identity methods.
    /// </summary>
    internal static boost.IdentityTypeA* IdentityPointerA(boost.IdentityTypeA* arg) {
        return arg;
    }

    internal static boost.IdentityTypeB* IdentityPointerB(boost.IdentityTypeB* arg) {
        return arg;
    }

    internal static boost.IdentityTypeC* IdentityPointerC(boost.IdentityTypeC* arg) {
        return arg;
    }

    internal static boost.IdentityTypeD* IdentityPointerD(boost.IdentityTypeD* arg) {
        return arg;
    }

    internal static std.VectorNodeRef* IdentityNodeRef(std.VectorNodeRef* arg) {
        return arg;
    }

    internal static std.VectorBase* ConstructVectorFromValue(std.VectorBase* vector, std._One_then_variadic_args_t tag, std.VectorNodeRef* value) {
        // Only the vector, viewed as ListNodeBase, is passed to eua; tag and value are not passed
        // on. The same vector pointer is returned so construction can be chained.
        eua((std.ListNodeBase*)vector);
        return vector;
    }

    internal static std.PairFirstRef* IdentityPairRef(std.PairFirstRef* arg) {
        return arg;
    }

    internal static std.PairBase* ConstructPairFromValue(std.PairBase* pair, std._One_then_variadic_args_t tag, std.PairFirstRef* value) {
        // Same shape as ConstructVectorFromValue: ckj receives the pair viewed as PairStorage, and
        // the pair pointer is returned.
        ckj((std.PairStorage*)pair);
        return pair;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryGetMetadataDoubleList(BELLAVIA.AIDA.MINOS.SpectraMetadataHandler* handler, ref IList<int?> outList, long metadataId) {
        // outList always receives what duu returned, even null, so the caller's previous list is
        // replaced in every case. The bool only reports whether that list is non-null.
        IList<int?> list = duu(handler, metadataId);
        outList = list;
        return list != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryGetMetadataDoubleList(BELLAVIA.AIDA.MINOS.SpectraMetadataHandler* handler, ref IList<double?> outList, long metadataId) {
        // Same contract as the int? overload, using duv for double? lists.
        IList<double?> list = duv(handler, metadataId);
        outList = list;
        return list != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryGetMetadataDoubleList(BELLAVIA.AIDA.MINOS.SpectraMetadataHandler* handler, ref IList<string> outList, long metadataId) {
        // Same contract again, using duw for string lists.
        IList<string> list = duw(handler, metadataId);
        outList = list;
        return list != null;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static RingGuard* SetDoubleListInHandle(RingGuard* handle, IList<double> value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void FreeDoubleListHandle(RingGuard* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static RingGuard* AllocateDoubleListHandle(RingGuard* handle) {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }

    /// <summary>
    /// Follows the same Allocate, Set and Free order as the other handle families, for a
    /// nullable-int list stored on a RingHead record.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static RingHead* SetNullableIntListInHandle(RingHead* handle, IList<int?> value) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Target = value;
        return handle;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void FreeNullableIntListHandle(RingHead* handle) {
        GCHandle gcHandle = GCHandle.FromIntPtr(*(IntPtr*)handle);
        gcHandle.Free();
        *(IntPtr*)handle = IntPtr.Zero;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static RingHead* AllocateNullableIntListHandle(RingHead* handle) {
        IntPtr pointer = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        *(IntPtr*)handle = pointer;
        return handle;
    }
}
