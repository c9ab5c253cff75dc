/*
 * Pointer-level helpers for native memory blocks of fixed layout, reached only through raw
 * pointers. Most helpers treat the first 8 bytes of a block as a stored address: they compare two
 * of them, copy one into a caller-supplied slot, step one forward by a fixed element size, or add
 * 32 to it. Indexed getters turn a base address and a position into an element address. A few
 * helpers pass a pointer to lyd, delete or another native routine with a fixed byte size. No state
 * is shared between the methods; every result comes from the arguments and the memory they point
 * to.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using LibraryVisitor;
using LBIM.GeometryPrimitiveResource;
using TordaTra;
using RVTMappingPDS;

internal unsafe partial class Module1
{
    /// <summary>
    /// Has an empty body, so calling it reads and changes none of its four arguments.
    /// </summary>
    internal static void ConstructBillItemRange(SBillItemCharacter** A_0, SBillItemCharacter** A_1, NativeLayouts.aoz* A_2, NativeLayouts.co A_3)
    {
    }

    internal static void ReleaseNodeArray(NativeLayouts.rw* _Al, NativeLayouts.jc** _Ptr)
    {
    }

    /// <summary>
    /// Returns its argument unchanged, with no dereference, so a null pointer passes through as
    /// null.
    /// </summary>
    internal static NativeLayouts.aox** PassThroughPointer(NativeLayouts.aox** _Arg) => _Arg;

    /// <summary>
    /// Writes through _Ptr only when _Ptr is non-null; a null target makes the call do nothing. d
    /// is not checked and must point to a readable 8-byte slot whenever _Ptr is non-null.
    /// </summary>
    internal static void AssignPointerValue(NativeLayouts.apk* _Al, NativeLayouts.aox** _Ptr, NativeLayouts.aox** d)
    {
        if ((long)_Ptr != 0L)
        { 
             *_Ptr = *d; 
        }
    }

    internal static NativeLayouts.ape* PassThroughIterator(NativeLayouts.ape* d) => d;

    internal static NativeLayouts.apk* PassThroughContainer(NativeLayouts.apk* d) => d;

    internal static void ReleaseContainerStorage(NativeLayouts.apk* d, NativeLayouts.apg* _Ptr)
    {
    }

    internal static void ReleaseIteratorSlot(NativeLayouts.apk* d, NativeLayouts.aox** _Ptr)
    {
    }

    internal static void ReleaseTreeNodes(NativeLayouts.rw* d, NativeLayouts.jc** _Ptr)
    {
    }

    /// <summary>
    /// Behaves the same as AssignPointerValue: a null _Ptr is skipped; otherwise the address stored
    /// at p is copied into _Ptr. The first argument is never read.
    /// </summary>
    internal static void AssignIteratorValue(NativeLayouts.apk* d, NativeLayouts.aox** _Ptr, NativeLayouts.aox** p)
    {
        if ((long)_Ptr != 0L)
        { 
             *_Ptr = *p; 
        }
    }

    /// <summary>
    /// Returns the negation of rtt for the same two pointers, so its result depends entirely on
    /// what rtt returns.
    /// </summary>
    internal static bool ColorNotEqual(LbgColor* d, LbgColor* sClr) => !rtt(d, sClr);

    /// <summary>
    /// Orders by the first byte of each flag, read as unsigned; for example, first bytes 0x05 and
    /// 0x0A give true, and equal bytes give false.
    /// </summary>
    internal static bool GeoTriangleFlagLess(SLBLGLbgGeoTrangleFlag* d, SLBLGLbgGeoTrangleFlag* sFlag) => *(Byte*) d < *(Byte*) sFlag;

    /// <summary>
    /// Compares only the first two bytes of each flag as one UInt16; bytes after those two do not
    /// affect the result.
    /// </summary>
    internal static bool AttrFlagEqual(SLBLGLbgAttrFlag* d, SLBLGLbgAttrFlag* sFlag) => *(UInt16*) d == *(UInt16*) sFlag;

    internal static bool AttrFlagNotEqual(SLBLGLbgAttrFlag* d, SLBLGLbgAttrFlag* sFlag) => !(*(UInt16*) d == *(UInt16*) sFlag);

    /// <summary>
    /// Computes the same test as AttrFlagEqual.
    /// </summary>
    internal static bool AttrFlagMatches(SLBLGLbgAttrFlag* d, SLBLGLbgAttrFlag* sFlag) => *(UInt16*) d == *(UInt16*) sFlag;

    /// <summary>
    /// Ordering uses the same two bytes as AttrFlagEqual, read as unsigned, so 0x8000 sorts above
    /// 0x0001.
    /// </summary>
    internal static bool AttrFlagLess(SLBLGLbgAttrFlag* d, SLBLGLbgAttrFlag* sFlag) => *(UInt16*) d < *(UInt16*) sFlag;

    internal static bool MatFlagNotEqual(SLBLGLbgMatFlag* d, SLBLGLbgMatFlag* sFlag) => !(*(Int32*) d == *(Int32*) sFlag);

    /// <summary>
    /// Equality reads four bytes as Int32, while MatFlagLess reads them as UInt32. Equality is the
    /// same under either reading, but the ordering is unsigned: 0x80000000 sorts above 1.
    /// </summary>
    internal static bool MatFlagEqual(SLBLGLbgMatFlag* d, SLBLGLbgMatFlag* sFlag) => *(Int32*) d == *(Int32*) sFlag;

    internal static bool MatFlagLess(SLBLGLbgMatFlag* d, SLBLGLbgMatFlag* sFlag) => *(UInt32*) d < *(UInt32*) sFlag;

    /// <summary>
    /// Always calls nij on d first. The block is passed to delete with size 1768 only when bit 0 of
    /// A_0 is set: A_0 = 1 or 3 deletes, while A_0 = 0 or 2 does not. d is returned in both cases,
    /// so after deletion the returned address must not be dereferenced.
    /// </summary>
    internal static void* DestroyGeoComposite(SLBLGLbgComp* d, UInt32 A_0)
    {
        nij(d);
        if ((A_0 & 1u) != 0u)
        { 
             delete(d, 1768ul); 
        }
        return d;
    }

    /// <summary>
    /// Follows the same pattern as DestroyGeoComposite: nhb always runs, then delete with size 400
    /// runs only when bit 0 of A_0 is set, and d is returned either way.
    /// </summary>
    internal static void* DestroyAttribute(SLBLGLbgAttr* d, UInt32 A_0)
    {
        nhb(d);
        if ((A_0 & 1u) != 0u)
        { 
             delete(d, 400ul); 
        }
        return d;
    }

    /// <summary>
    /// Reinterprets the face pointer as the bt layout and hands it to mav; no other work is done
    /// here.
    /// </summary>
    internal static void DestroyRevolvedFaceOrigin(SLBRVOriginRevolvedFace* d) => mav((NativeLayouts.bt*) d);

    /// <summary>
    /// Passes the list to sdu as the ase layout and returns the same pointer, so the call can be
    /// chained.
    /// </summary>
    internal static NativeLayouts.aqd* ResetNodeList(NativeLayouts.aqd* d)
    {
        sdu((NativeLayouts.ase*) d);
        return d;
    }

    /// <summary>
    /// Reads the address held in the first 8 bytes of d and adds 32 without dereferencing it. For
    /// example, a stored 0x1000 yields 0x1020. The stored address must be valid for the result to
    /// be usable.
    /// </summary>
    internal static NativeLayouts.aqe* GetEndSentinel(NativeLayouts.aqd* d) => (NativeLayouts.aqe*) (*(long*) d + 32L);

    /// <summary>
    /// Computes exactly the same address as GetEndSentinel: the stored address plus 32.
    /// </summary>
    internal static NativeLayouts.aqe* GetBeginSentinel(NativeLayouts.aqd* d) => (NativeLayouts.aqe*) (*(long*) d + 32L);

    /// <summary>
    /// Compares the stored 8-byte addresses, not the data they point to, so two slots holding the
    /// same address compare equal.
    /// </summary>
    internal static bool IteratorNotEqual(NativeLayouts.aps* d, NativeLayouts.aps* _Right) => !(*(long*) d == *(long*) _Right);

    /// <summary>
    /// Overwrites the first 8 bytes of p with those of d and returns p. Any earlier value in p is
    /// lost.
    /// </summary>
    internal static NativeLayouts.aqd* CopyIteratorTo(NativeLayouts.aqf* d, NativeLayouts.aqd* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    /// <summary>
    /// Uses the same stored-address-plus-32 rule as GetEndSentinel, applied to the aqg layout.
    /// </summary>
    internal static NativeLayouts.aqh* GetRootNode(NativeLayouts.aqg* d) => (NativeLayouts.aqh*) (*(long*) d + 32L);

    internal static bool ContainerNotEqual(NativeLayouts.apt* d, NativeLayouts.apt* _Right) => !(*(long*) d == *(long*) _Right);

    /// <summary>
    /// Same 8-byte copy as CopyIteratorTo, for the aqi and aqg layouts; p is returned for chaining.
    /// </summary>
    internal static NativeLayouts.aqg* CopyNodeTo(NativeLayouts.aqi* d, NativeLayouts.aqg* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    internal static NativeLayouts.aqk* GetHeadLink(NativeLayouts.aqj* d) => (NativeLayouts.aqk*) (*(long*) d + 32L);

    internal static bool NodeIteratorNotEqual(NativeLayouts.apu* d, NativeLayouts.apu* _Right) => !(*(long*) d == *(long*) _Right);

    internal static NativeLayouts.aqj* CopyLinkTo(NativeLayouts.aql* d, NativeLayouts.aqj* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    internal static NativeLayouts.aqn* GetTailLink(NativeLayouts.aqm* d) => (NativeLayouts.aqn*) (*(long*) d + 32L);

    internal static bool LinkNotEqual(NativeLayouts.apv* d, NativeLayouts.apv* _Right) => !(*(long*) d == *(long*) _Right);

    internal static NativeLayouts.aqm* CopyTailTo(NativeLayouts.aqo* d, NativeLayouts.aqm* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    internal static NativeLayouts.aqq* GetFrontSlot(NativeLayouts.aqp* d) => (NativeLayouts.aqq*) (*(long*) d + 32L);

    /// <summary>
    /// Unlike most comparisons here, this one returns true on equality of the stored addresses.
    /// </summary>
    internal static bool SlotEqual(NativeLayouts.apw* d, NativeLayouts.apw* _Right) => *(long*) d == *(long*) _Right;

    internal static NativeLayouts.aqp* CopyFrontTo(NativeLayouts.aqr* d, NativeLayouts.aqp* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    /// <summary>
    /// Passes d to sed as the arn layout and returns d unchanged, in the same way that
    /// ResetNodeList uses sdu.
    /// </summary>
    internal static NativeLayouts.aqs* ClearBackSlot(NativeLayouts.aqs* d)
    {
        sed((NativeLayouts.arn*) d);
        return d;
    }

    /// <summary>
    /// Uses the stored-address-plus-32 rule; GetBackSentinel below computes the same result for the
    /// same input.
    /// </summary>
    internal static NativeLayouts.aqt* GetBackSlot(NativeLayouts.aqs* d) => (NativeLayouts.aqt*) (*(long*) d + 32L);

    internal static NativeLayouts.aqt* GetBackSentinel(NativeLayouts.aqs* d) => (NativeLayouts.aqt*) (*(long*) d + 32L);

    internal static bool BackIteratorNotEqual(NativeLayouts.apx* d, NativeLayouts.apx* _Right) => !(*(long*) d == *(long*) _Right);

    internal static bool BackIteratorEqual(NativeLayouts.apx* d, NativeLayouts.apx* _Right) => *(long*) d == *(long*) _Right;

    internal static NativeLayouts.aqs* CopyBackTo(NativeLayouts.aqu* d, NativeLayouts.aqs* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    /// <summary>
    /// Indexes an array of 416-byte elements whose base address is stored at d. For example, _Pos =
    /// 3 gives base + 1248. The product is unsigned, and no count is read, so the caller must keep
    /// _Pos within the array.
    /// </summary>
    internal static SLBLGLbgCompGeo* GetCompGeoAt(NativeLayouts.fv* d, UInt64 _Pos) => (SLBLGLbgCompGeo*) (_Pos * 416u + *(ulong*) d);

    internal static bool GeoNotEqual(NativeLayouts.Native8Block34* d, NativeLayouts.Native8Block34* _Right) => !(*(long*) d == *(long*) _Right);

    /// <summary>
    /// Moves the stored address forward by one 144-byte element in place and returns d. After two
    /// calls, a stored 0x2000 becomes 0x2120.
    /// </summary>
    internal static NativeLayouts.Native8Block55* AdvanceGeoRel(NativeLayouts.Native8Block55* d)
    {
        *(long*) d += 144L;
        return d;
    }

    /// <summary>
    /// Returns the stored address typed as an include record without reading the record itself;
    /// pair this with AdvanceGeoRel to walk 144-byte elements.
    /// </summary>
    internal static SLBLGLbgGeoRelInclude* GetGeoRelInclude(NativeLayouts.Native8Block55* d) => (SLBLGLbgGeoRelInclude*) *(long*) d;

    internal static NativeLayouts.Native8Block55* CopyGeoRelTo(NativeLayouts.ga* d, NativeLayouts.Native8Block55* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    internal static NativeLayouts.Native8Block54* CopyGeoPipeTo(NativeLayouts.gc* d, NativeLayouts.Native8Block54* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    internal static bool TriangleNotEqual(NativeLayouts.Native8Block36* d, NativeLayouts.Native8Block36* _Right) => !(*(long*) d == *(long*) _Right);

    /// <summary>
    /// Steps by 168 bytes, the element size that GetGeoTriangle reads at. Mixing this stride with
    /// another layout would land the address mid-element.
    /// </summary>
    internal static NativeLayouts.Native8Block56* AdvanceGeoTriangle(NativeLayouts.Native8Block56* d)
    {
        *(long*) d += 168L;
        return d;
    }

    internal static SLBLGLbgGeoTrangle* GetGeoTriangle(NativeLayouts.Native8Block56* d) => (SLBLGLbgGeoTrangle*) *(long*) d;

    internal static NativeLayouts.Native8Block56* CopyGeoTriangleTo(NativeLayouts.gj* d, NativeLayouts.Native8Block56* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    internal static NativeLayouts.gl* GetPrimitiveHead(NativeLayouts.cl* d) => (NativeLayouts.gl*) (*(long*) d + 32L);

    internal static NativeLayouts.cl* CopyPrimitiveHeadTo(NativeLayouts.gm* d, NativeLayouts.cl* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    /// <summary>
    /// Compares stored addresses only; with the 24-byte stride of AdvanceVectorIterator, this is
    /// the end test for walking CLBIMVector elements.
    /// </summary>
    internal static bool VectorNotEqual(NativeLayouts.Native8Block26* d, NativeLayouts.Native8Block26* _Right) => !(*(long*) d == *(long*) _Right);

    /// <summary>
    /// Adds 24 bytes in place, so a stored 0x3000 becomes 0x3018 after one call.
    /// </summary>
    internal static NativeLayouts.Native8Block51* AdvanceVectorIterator(NativeLayouts.Native8Block51* d)
    {
        *(long*) d += 24L;
        return d;
    }

    internal static CLBIMVector* GetVector(NativeLayouts.Native8Block51* d) => (CLBIMVector*) *(long*) d;

    internal static bool PositionNotEqual(NativeLayouts.Native8Block25* d, NativeLayouts.Native8Block25* _Right) => !(*(long*) d == *(long*) _Right);

    internal static NativeLayouts.Native8Block50* AdvancePositionIterator(NativeLayouts.Native8Block50* d)
    {
        *(long*) d += 24L;
        return d;
    }

    internal static CLBIMPosition* GetPosition(NativeLayouts.Native8Block50* d) => (CLBIMPosition*) *(long*) d;

    /// <summary>
    /// Indexes 4-byte Int32 elements from the stored base: _Pos = 5 gives base + 20. No bound is
    /// checked.
    /// </summary>
    internal static Int32* GetIntAt(NativeLayouts.NativeCursorBlock* d, UInt64 _Pos) => (Int32*) (_Pos * 4u + *(ulong*) d);

    internal static NativeLayouts.Native8Block51* CopyVectorIteratorTo(NativeLayouts.gx* d, NativeLayouts.Native8Block51* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    /// <summary>
    /// Indexes 16-byte elements from the base address held at d: _Pos = 2 gives base + 32.
    /// </summary>
    internal static NativeLayouts.bu* GetSlotAt16(NativeLayouts.NativeFileBlock* d, UInt64 _Pos) => (NativeLayouts.bu*) (_Pos * 16u + *(ulong*) d);

    /// <summary>
    /// Uses the same 24-byte stride as AdvancePositionIterator, so the element reached by advancing
    /// k times from the base equals GetPositionAt(k).
    /// </summary>
    internal static CLBIMPosition* GetPositionAt(NativeLayouts.bt* d, UInt64 _Pos) => (CLBIMPosition*) (_Pos * 24u + *(ulong*) d);

    internal static NativeLayouts.Native8Block50* CopyPositionIteratorTo(NativeLayouts.bt* d, NativeLayouts.Native8Block50* p)
    {
        *(long*) p = *(long*) d;
        return p;
    }

    /// <summary>
    /// Forwards both ranges to scx reinterpreted as the gm layout and returns the destination d for
    /// chaining.
    /// </summary>
    internal static NativeLayouts.dy* AssignRangeDirect(NativeLayouts.dy* d, NativeLayouts.dy* _Right)
    {
        scx((NativeLayouts.gm*) d, (NativeLayouts.gm*) _Right);
        return d;
    }

    /// <summary>
    /// These seven pass-through helpers return their argument unchanged and do not dereference it.
    /// </summary>
    internal static NativeLayouts.gl* PassThroughHead(NativeLayouts.gl* _Val) => _Val;

    internal static NativeLayouts.aqt* PassThroughBackSentinel(NativeLayouts.aqt* _Val) => _Val;

    internal static NativeLayouts.aqq* PassThroughFrontSlot(NativeLayouts.aqq* _Val) => _Val;

    internal static NativeLayouts.aqn* PassThroughTailLink(NativeLayouts.aqn* _Val) => _Val;

    internal static NativeLayouts.aqk* PassThroughHeadLink(NativeLayouts.aqk* _Val) => _Val;

    internal static NativeLayouts.aqh* PassThroughRootNode(NativeLayouts.aqh* _Val) => _Val;

    internal static NativeLayouts.aqe* PassThroughEndSentinel(NativeLayouts.aqe* _Val) => _Val;

    /// <summary>
    /// Stores the node address in the first 8 bytes of d. _Plist is accepted but never read.
    /// </summary>
    internal static NativeLayouts.aqd* SetNodeLink(NativeLayouts.aqd* d, NativeLayouts.arb* _Pnode, NativeLayouts.Native16Block05* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static bool IteratorEqual(NativeLayouts.aps* d, NativeLayouts.aps* _Right) => *(long*) d == *(long*) _Right;

    /// <summary>
    /// Runs the same sdu call as ResetNodeList, here on the aps layout.
    /// </summary>
    internal static NativeLayouts.aps* ResetIteratorList(NativeLayouts.aps* d)
    {
        sdu((NativeLayouts.ase*) d);
        return d;
    }

    internal static NativeLayouts.aqe* GetIteratorEnd(NativeLayouts.aps* d) => (NativeLayouts.aqe*) (*(long*) d + 32L);

    /// <summary>
    /// Reinterprets the address without changing it; CastToListPointer below returns the same
    /// address under a different type.
    /// </summary>
    internal static NativeLayouts.arb** CastToNodePointer(NativeLayouts.ard* d) => (NativeLayouts.arb**)d;

    internal static NativeLayouts.Native16Block05* CastToListPointer(NativeLayouts.ard* d) => (NativeLayouts.Native16Block05*)d;

    /// <summary>
    /// Passes the address stored at d to lyd with 1 and 208. FreeNodeAt passes the same size but
    /// takes the node address directly rather than reading it from d.
    /// </summary>
    internal static void FreeNodeBlock(NativeLayouts.ard* d) => lyd((void*) *(long*) d, 1ul, 208ul);

    /// <summary>
    /// Reads the stored 8-byte address and returns it as a pointer to a node pointer; nothing at
    /// that address is read.
    /// </summary>
    internal static NativeLayouts.arb** GetNodeLinkPointer(NativeLayouts.aqf* d) => (NativeLayouts.arb**)*(long*) d;

    internal static NativeLayouts.arg* GetNodeValue(NativeLayouts.arf* d) => (NativeLayouts.arg*)*(long*) d;

    internal static NativeLayouts.ari* GetNodeRef(NativeLayouts.arh* d) => (NativeLayouts.ari*)*(long*) d;

    internal static NativeLayouts.ark* GetNodeHandle(NativeLayouts.arj* d) => (NativeLayouts.ark*)*(long*) d;

    internal static NativeLayouts.arm* GetNodeKey(NativeLayouts.Native8Block04* d) => (NativeLayouts.arm*)*(long*) d;

    internal static NativeLayouts.aro* GetNodeNext(NativeLayouts.arn* d) => (NativeLayouts.aro*)*(long*) d;

    internal static NativeLayouts.aqh* GetNodeSentinel(NativeLayouts.aqg* d) => (NativeLayouts.aqh*) (*(long*) d + 32L);

    /// <summary>
    /// Same store as SetNodeLink: _Pnode goes into the first 8 bytes and _Plist is ignored.
    /// </summary>
    internal static NativeLayouts.aqg* SetRootNodeLink(NativeLayouts.aqg* d, NativeLayouts.arg* _Pnode, NativeLayouts.Native16Block08* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static bool ContainerEqual(NativeLayouts.apt* d, NativeLayouts.apt* _Right) => *(long*) d == *(long*) _Right;

    internal static NativeLayouts.arg** CastToSlotPointer(NativeLayouts.arq* d) => (NativeLayouts.arg**)d;

    internal static NativeLayouts.Native16Block08* CastToSlotList(NativeLayouts.arq* d) => (NativeLayouts.Native16Block08*)d;

    internal static NativeLayouts.arr* CastToSlotNode(NativeLayouts.arq* d) => (NativeLayouts.arr*)d;

    /// <summary>
    /// Calls lyd with the address stored at d and the size 112, the same size FreeSlotNode uses.
    /// </summary>
    internal static void FreeSlotBlock(NativeLayouts.arq* d) => lyd((void*) *(long*) d, 1ul, 112ul);

    /// <summary>
    /// Stores whatever sqk returns for d and the ruled-face key into p and returns p; p's earlier
    /// contents are overwritten.
    /// </summary>
    internal static NativeLayouts.aqg* BuildRootFromRuledFace(NativeLayouts.aqi* d, NativeLayouts.aqg* p, SLBRVOriginRuledFace* _Keyval)
    {
        *(long*) p = (long) sqk(d, _Keyval);
        return p;
    }

    internal static NativeLayouts.aqk* GetHeadSentinel(NativeLayouts.aqj* d) => (NativeLayouts.aqk*) (*(long*) d + 32L);

    internal static NativeLayouts.aqj* SetHeadLink(NativeLayouts.aqj* d, NativeLayouts.ari* _Pnode, NativeLayouts.Native16Block07* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static bool NodeIteratorEqual(NativeLayouts.apu* d, NativeLayouts.apu* _Right) => *(long*) d == *(long*) _Right;

    internal static NativeLayouts.ari** CastToIteratorNode(NativeLayouts.art* d) => (NativeLayouts.ari**)d;

    internal static NativeLayouts.Native16Block07* CastToIteratorList(NativeLayouts.art* d) => (NativeLayouts.Native16Block07*)d;

    internal static NativeLayouts.aru* CastToIteratorEntry(NativeLayouts.art* d) => (NativeLayouts.aru*)d;

    /// <summary>
    /// Uses the size 104 in the lyd call, matching FreeIteratorNode.
    /// </summary>
    internal static void FreeIteratorBlock(NativeLayouts.art* d) => lyd((void*) *(long*) d, 1ul, 104ul);

    /// <summary>
    /// Same pattern as BuildRootFromRuledFace, with sql and a revolved-face key; the result address
    /// is written into p.
    /// </summary>
    internal static NativeLayouts.aqj* BuildHeadFromRevolvedFace(NativeLayouts.aql* d, NativeLayouts.aqj* p, SLBRVOriginRevolvedFace* _Keyval)
    {
        *(long*) p = (long) sql(d, _Keyval);
        return p;
    }

    internal static NativeLayouts.aqn* GetTailSentinel(NativeLayouts.aqm* d) => (NativeLayouts.aqn*) (*(long*) d + 32L);

    internal static NativeLayouts.aqm* SetTailLink(NativeLayouts.aqm* d, NativeLayouts.ark* _Pnode, NativeLayouts.Native16Block06* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static bool LinkEqual(NativeLayouts.apv* d, NativeLayouts.apv* _Right) => *(long*) d == *(long*) _Right;

    internal static NativeLayouts.ark** CastToTailNode(NativeLayouts.arw* d) => (NativeLayouts.ark**)d;

    internal static NativeLayouts.Native16Block06* CastToTailList(NativeLayouts.arw* d) => (NativeLayouts.Native16Block06*)d;

    internal static NativeLayouts.arx* CastToTailEntry(NativeLayouts.arw* d) => (NativeLayouts.arx*)d;

    /// <summary>
    /// Uses the size 88 in the lyd call, matching FreeTailNode.
    /// </summary>
    internal static void FreeTailBlock(NativeLayouts.arw* d) => lyd((void*) *(long*) d, 1ul, 88ul);

    /// <summary>
    /// Writes the address returned by sqm for the cylinder-face key into p.
    /// </summary>
    internal static NativeLayouts.aqm* BuildTailFromCylinderFace(NativeLayouts.aqo* d, NativeLayouts.aqm* p, SLBRVOriginCylinderFace* _Keyval)
    {
        *(long*) p = (long) sqm(d, _Keyval);
        return p;
    }

    internal static NativeLayouts.aqq* GetFrontSentinel(NativeLayouts.aqp* d) => (NativeLayouts.aqq*) (*(long*) d + 32L);

    internal static NativeLayouts.aqp* SetFrontLink(NativeLayouts.aqp* d, NativeLayouts.arm* _Pnode, NativeLayouts.Native16Block20* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static NativeLayouts.arm** CastToFrontNode(NativeLayouts.arz* d) => (NativeLayouts.arm**)d;

    internal static NativeLayouts.Native16Block20* CastToFrontList(NativeLayouts.arz* d) => (NativeLayouts.Native16Block20*)d;

    internal static NativeLayouts.jf* CastToFrontEntry(NativeLayouts.arz* d) => (NativeLayouts.jf*)d;

    /// <summary>
    /// Uses the size 464 in the lyd call for this family.
    /// </summary>
    internal static void FreeFrontBlock(NativeLayouts.arz* d) => lyd((void*) *(long*) d, 1ul, 464ul);

    /// <summary>
    /// Writes the address returned by sqn for the string key into p.
    /// </summary>
    internal static NativeLayouts.aqp* BuildFrontFromKey(NativeLayouts.aqr* d, NativeLayouts.aqp* p, NativeLayouts.NativeLbimString *_Keyval)
    {
        *(long*) p = (long) sqn(d, _Keyval);
        return p;
    }

    internal static NativeLayouts.aqs* SetBackLink(NativeLayouts.aqs* d, NativeLayouts.aro* _Pnode, NativeLayouts.Native16Block03* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static NativeLayouts.apx* ResetBackIterator(NativeLayouts.apx* d)
    {
        sed((NativeLayouts.arn*) d);
        return d;
    }

    internal static NativeLayouts.aqt* GetBackIteratorEnd(NativeLayouts.apx* d) => (NativeLayouts.aqt*) (*(long*) d + 32L);

    internal static NativeLayouts.aro** CastToBackNode(NativeLayouts.asb* d) => (NativeLayouts.aro**)d;

    internal static NativeLayouts.Native16Block03* CastToBackList(NativeLayouts.asb* d) => (NativeLayouts.Native16Block03*)d;

    internal static NativeLayouts.asc* CastToBackEntry(NativeLayouts.asb* d) => (NativeLayouts.asc*)d;

    /// <summary>
    /// Uses the size 792 in the lyd call for this family.
    /// </summary>
    internal static void FreeBackBlock(NativeLayouts.asb* d) => lyd((void*) *(long*) d, 1ul, 792ul);

    /// <summary>
    /// Takes the address stored at d and offsets it by 8. If d holds 0x4000, the result is 0x4008,
    /// GetBackNodeAt16 gives 0x4010, and GetBackNode gives 0x4000.
    /// </summary>
    internal static NativeLayouts.aro** GetBackNodeAt8(NativeLayouts.aqu* d) => (NativeLayouts.aro**) (*(long*) d + 8L);

    internal static NativeLayouts.aro** GetBackNodeAt16(NativeLayouts.aqu* d) => (NativeLayouts.aro**) (*(long*) d + 16L);

    internal static NativeLayouts.aro** GetBackNode(NativeLayouts.aqu* d) => (NativeLayouts.aro**)*(long*) d;

    /// <summary>
    /// Writes the address returned by sqp for the attribute key into p.
    /// </summary>
    internal static NativeLayouts.aqs* BuildBackFromAttribute(NativeLayouts.aqu* d, NativeLayouts.aqs* p, SLBLGLbgAttr* _Keyval)
    {
        *(long*) p = (long) sqp(d, _Keyval);
        return p;
    }

    /// <summary>
    /// The first argument is ignored; the ordering comes entirely from rur on the two keys. The
    /// three comparisons that follow likewise delegate to ruq, ruo and rum.
    /// </summary>
    internal unsafe static bool RuledFaceOriginLess(NativeLayouts.arr* d, SLBRVOriginRuledFace* _Left, SLBRVOriginRuledFace* _Right) => rur(_Left, _Right);

    internal unsafe static bool RevolvedFaceOriginLess(NativeLayouts.aru* d, SLBRVOriginRevolvedFace* _Left, SLBRVOriginRevolvedFace* _Right) => ruq(_Left, _Right);

    internal unsafe static bool CylinderFaceOriginLess(NativeLayouts.arx* d, SLBRVOriginCylinderFace* _Left, SLBRVOriginCylinderFace* _Right) => ruo(_Left, _Right);

    internal static bool AttributeLess(NativeLayouts.asc* d, SLBLGLbgAttr* _Left, SLBLGLbgAttr* _Right) => rum(_Left, _Right);

    /// <summary>
    /// Has an empty body; neither argument is read or changed.
    /// </summary>
    internal static void ReleaseKeyBlock(NativeLayouts.Native24Block20* d, NativeLayouts.oh *_Al)
    {
    }

    internal static void ReleaseKeyPairBlock(NativeLayouts.Native24Block19* d, NativeLayouts.oj *_Al)
    {
    }

    internal static bool GeoEqual(NativeLayouts.Native8Block34* d, NativeLayouts.Native8Block34* _Right) => *(long*) d == *(long*) _Right;

    /// <summary>
    /// Uses the same 144-byte stride as AdvanceGeoRel, so both cursor layouts step over elements of
    /// the same size.
    /// </summary>
    internal static NativeLayouts.Native8Block34* AdvanceGeoIterator(NativeLayouts.Native8Block34* d)
    {
        *(long*) d += 144L;
        return d;
    }

    internal static SLBLGLbgGeoRelInclude* GetGeoRelIncludeNode(NativeLayouts.Native8Block34* d) => (SLBLGLbgGeoRelInclude*) *(long*) d;

    /// <summary>
    /// Stores _Parg as the cursor address; the container pointer _Pvector is never read.
    /// </summary>
    internal static NativeLayouts.Native8Block55* BuildGeoRelFromInclude(NativeLayouts.Native8Block55* d, SLBLGLbgGeoRelInclude* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    /// <summary>
    /// Returns void and has an empty body, so it yields no comparison result and touches neither
    /// record.
    /// </summary>
    internal static void GeoRelIncludeLess(NativeLayouts.ga* d, SLBLGLbgGeoRelInclude* A_0, SLBLGLbgGeoRelInclude* A_1)
    {
    }

    internal static NativeLayouts.Native8Block54* BuildGeoPipe(NativeLayouts.Native8Block54* d, SLBLGLbgGeoPipe* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    internal static void GeoPipeLess(NativeLayouts.gc* d, SLBLGLbgGeoPipe* A_0, SLBLGLbgGeoPipe* A_1)
    {
    }

    internal static void Polyline3DLess(NativeLayouts.gg* d, CLBIMPolyline3D* A_0, CLBIMPolyline3D* A_1)
    {
    }

    internal static bool TriangleEqual(NativeLayouts.Native8Block36* d, NativeLayouts.Native8Block36* _Right) => *(long*) d == *(long*) _Right;

    /// <summary>
    /// Uses the same 168-byte step as AdvanceGeoTriangle.
    /// </summary>
    internal static NativeLayouts.Native8Block36* AdvanceTriangleIterator(NativeLayouts.Native8Block36* d)
    {
        *(long*) d += 168L;
        return d;
    }

    internal static SLBLGLbgGeoTrangle* GetTriangleNode(NativeLayouts.Native8Block36* d) => (SLBLGLbgGeoTrangle*) *(long*) d;

    internal static NativeLayouts.Native8Block56* BuildGeoTriangle(NativeLayouts.Native8Block56* d, SLBLGLbgGeoTrangle* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    /// <summary>
    /// Uses the stored-address-plus-32 rule on the qg layout and returns it typed as gl, like
    /// GetPrimitiveHead.
    /// </summary>
    internal static NativeLayouts.gl* GetQgHead(NativeLayouts.qg* d) => (NativeLayouts.gl*) (*(long*) d + 32L);

    /// <summary>
    /// Stores _Parg as the cursor address; _Pvector is ignored, as in the other Build methods that
    /// take it.
    /// </summary>
    internal static NativeLayouts.Native8Block57* BuildVertexJoint(NativeLayouts.Native8Block57* d, SLBLGLbgGeoVertexJoint* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    internal static void ReleaseLeBlock(NativeLayouts.Native24Block28* d, NativeLayouts.qi *_Al)
    {
    }

    internal static bool VectorEqual(NativeLayouts.Native8Block26* d, NativeLayouts.Native8Block26* _Right) => *(long*) d == *(long*) _Right;

    internal static NativeLayouts.Native8Block26* AdvanceVectorCursor(NativeLayouts.Native8Block26* d)
    {
        *(long*) d += 24L;
        return d;
    }

    internal static CLBIMVector* GetVectorNode(NativeLayouts.Native8Block26* d) => (CLBIMVector*) *(long*) d;

    internal static NativeLayouts.Native8Block51* BuildVectorNode(NativeLayouts.Native8Block51* d, CLBIMVector* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    internal static NativeLayouts.gz* BuildSlotNode(NativeLayouts.gz* d, NativeLayouts.bu* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    /// <summary>
    /// Stores the Int32 address, which makes the cursor compatible with the 4-byte indexing in
    /// GetIntAt.
    /// </summary>
    internal static NativeLayouts.hb* BuildIntNode(NativeLayouts.hb* d, Int32* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    internal static void ReleaseLkBlock(NativeLayouts.Native24Block39* d, NativeLayouts.lm* _Al)
    {
    }

    internal static bool PositionEqual(NativeLayouts.Native8Block25* d, NativeLayouts.Native8Block25* _Right) => *(long*) d == *(long*) _Right;

    /// <summary>
    /// Steps by 24 bytes in place, matching both GetPositionAt and AdvancePositionIterator.
    /// </summary>
    internal static NativeLayouts.Native8Block25* AdvancePositionCursor(NativeLayouts.Native8Block25* d)
    {
        *(long*) d += 24L;
        return d;
    }

    internal static CLBIMPosition* GetPositionNode(NativeLayouts.Native8Block25* d) => (CLBIMPosition*) *(long*) d;

    internal static NativeLayouts.Native8Block50* BuildPositionNode(NativeLayouts.Native8Block50* d, CLBIMPosition* _Parg, NativeLayouts._Container_base0* _Pvector)
    {
        *(long*) d = (long) _Parg;
        return d;
    }

    /// <summary>
    /// Has an empty body; neither slot nor d is read.
    /// </summary>
    internal static void SlotRangeLess(NativeLayouts.NativeFileBlock* d, NativeLayouts.bu *A_0, NativeLayouts.bu *A_1)
    {
    }

    internal static NativeLayouts.gl* PassThroughHeadNode(NativeLayouts.gl* _Val) => _Val;

    internal static NativeLayouts.StdSlot52* CastToAsgNode(NativeLayouts.asf* d) => (NativeLayouts.StdSlot52*)d;

    /// <summary>
    /// Reinterprets the address without changing it, so the StdSlot52 and Native16Block05 views
    /// share one address.
    /// </summary>
    internal static NativeLayouts.Native16Block05* CastToArcNode(NativeLayouts.StdSlot52* d) => (NativeLayouts.Native16Block05*)d;

    internal static NativeLayouts.aps* SetIteratorLink(NativeLayouts.aps* d, NativeLayouts.arb* _Pnode, NativeLayouts.Native16Block05* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    internal static NativeLayouts.arb** CastToNodeHandle(NativeLayouts.ard* d) => (NativeLayouts.arb**)d;

    /// <summary>
    /// Unlike FreeNodeBlock, this passes _Pnode itself to lyd with size 208; d is ignored.
    /// </summary>
    internal static void FreeNodeAt(NativeLayouts.ard* d, NativeLayouts.arb* _Pnode) => lyd((void*) _Pnode, 1ul, 208ul);

    internal static NativeLayouts.arb** CastNodeToPointer(NativeLayouts.arb* _Pnode) => (NativeLayouts.arb**)_Pnode;

    internal static NativeLayouts.StdSlot55* CastToAsiNode(NativeLayouts.ash* d) => (NativeLayouts.StdSlot55*)d;

    internal static NativeLayouts.arr* CastToArrList(NativeLayouts.ash* d) => (NativeLayouts.arr*)d;

    internal static NativeLayouts.Native16Block08* CastToArpNode(NativeLayouts.StdSlot55* d) => (NativeLayouts.Native16Block08*)d;

    internal static NativeLayouts.aqh* GetContainerEnd(NativeLayouts.apt* d) => (NativeLayouts.aqh*) (*(long*) d + 32L);

    internal static NativeLayouts.apt* SetContainerLink(NativeLayouts.apt* d, NativeLayouts.arg* _Pnode, NativeLayouts.Native16Block08* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    /// <summary>
    /// Passes _Pnode directly to lyd with size 112; the allocator-like first argument is ignored.
    /// </summary>
    internal static void FreeSlotNode(NativeLayouts.arq* d, NativeLayouts.arg* _Pnode) => lyd((void*) _Pnode, 1ul, 112ul);

    /// <summary>
    /// Returns _Val retyped as the key type. The address is unchanged and d is unused, so the key
    /// is read from the same address the +32 getters return.
    /// </summary>
    internal static SLBRVOriginRuledFace* CastToRuledFaceOrigin(NativeLayouts.aqi* d, NativeLayouts.aqh *_Val) => (SLBRVOriginRuledFace*) _Val;

    internal static NativeLayouts.StdSlot54* CastToAskNode(NativeLayouts.asj* d) => (NativeLayouts.StdSlot54*)d;

    internal static NativeLayouts.aru* CastToAruNode(NativeLayouts.asj* d) => (NativeLayouts.aru*)d;

    internal static NativeLayouts.Native16Block07* CastToArsNode(NativeLayouts.StdSlot54* d) => (NativeLayouts.Native16Block07*)d;

    internal static NativeLayouts.aqk* GetNodeIteratorEnd(NativeLayouts.apu* d) => (NativeLayouts.aqk*) (*(long*) d + 32L);

    internal static NativeLayouts.apu* SetNodeIteratorLink(NativeLayouts.apu* d, NativeLayouts.ari* _Pnode, NativeLayouts.Native16Block07* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    /// <summary>
    /// Passes _Pnode directly to lyd with size 104; d is ignored.
    /// </summary>
    internal static void FreeIteratorNode(NativeLayouts.art* d, NativeLayouts.ari* _Pnode) => lyd((void*) _Pnode, 1ul, 104ul);

    internal static SLBRVOriginRevolvedFace* CastToRevolvedFaceOrigin(NativeLayouts.aql* d, NativeLayouts.aqk *_Val) => (SLBRVOriginRevolvedFace*) _Val;

    internal static NativeLayouts.StdSlot53* CastToAsmNode(NativeLayouts.asl* d) => (NativeLayouts.StdSlot53*)d;

    internal static NativeLayouts.arx* CastToArxNode(NativeLayouts.asl* d) => (NativeLayouts.arx*)d;

    internal static NativeLayouts.Native16Block06* CastToArvNode(NativeLayouts.StdSlot53* d) => (NativeLayouts.Native16Block06*)d;

    internal static NativeLayouts.aqn* GetLinkEnd(NativeLayouts.apv* d) => (NativeLayouts.aqn*) (*(long*) d + 32L);

    /// <summary>
    /// Stores _Pnode into the first 8 bytes of d; _Plist is accepted but unused.
    /// </summary>
    internal static NativeLayouts.apv* SetLinkChain(NativeLayouts.apv* d, NativeLayouts.ark* _Pnode, NativeLayouts.Native16Block06* _Plist)
    {
        *(long*) d = (long) _Pnode;
        return d;
    }

    /// <summary>
    /// Passes _Pnode directly to lyd with size 88; d is ignored.
    /// </summary>
    internal static void FreeTailNode(NativeLayouts.arw* d, NativeLayouts.ark* _Pnode) => lyd((void*) _Pnode, 1ul, 88ul);

    /// <summary>
    /// Retypes the +32 address as a cylinder-face key without reading it; d is unused.
    /// </summary>
    internal unsafe static SLBRVOriginCylinderFace* CastToCylinderFaceOrigin(NativeLayouts.aqo* d, NativeLayouts.aqn *_Val) => (SLBRVOriginCylinderFace*) _Val;
}
