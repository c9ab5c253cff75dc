/*
 * Static helpers on the partial Module1 class that work on raw native memory through pointers.
 * Most of them do one of four things: reinterpret a pointer as another pointer type, read or write
 * the 8-byte value at the start of a block, offset from the address stored there, or index an
 * array of 8-byte slots whose base address is stored there. Allocation, release and node set-up
 * are handed to fvp, fvq and other short-named routines, and several fixed maximum counts are
 * reported as constants. The helpers keep no state of their own and act only on the pointers
 * passed in, so callers own every block and must keep it alive while a returned slot address is in
 * use. The one managed method, GetLongestEdgeArray, picks from a Revit EdgeArrayArray the
 * EdgeArray whose edges add up to the greatest approximate length.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Collections;

internal partial class Module1
{
    /// <summary>
    /// Reads the first 8 bytes of each argument as a 64-bit integer and compares them. Two handles
    /// are therefore equal exactly when they store the same pointer value, whatever else their
    /// blocks hold. The bool is marshalled as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsSameAddress(NativeStd.amc* self, NativeStd.amc* _Right) {
        return (*((System.Int64*)(void*)(self)) == *((System.Int64*)(void*)(_Right)));
    }
    /// <summary>
    /// Passes self, viewed as amg, to hlw and then returns the same pointer so the call can be
    /// chained. The helper changes nothing itself.
    /// </summary>
    internal static unsafe NativeStd.amc* ResetNodeHead(NativeStd.amc* self) {
        hlw(((NativeStd.amg*)(void*)(self)));
        return self;
    }
    /// <summary>
    /// Dereferences self to get the stored base address and returns the address 32 bytes past it.
    /// For example, a stored value of 4096 gives 4128. The stored value is not checked, so a zero
    /// base yields address 32.
    /// </summary>
    internal static unsafe NativeStd.amd* GetValueSlot(NativeStd.amc* self) {
        return ((NativeStd.amd*)(*((System.Int64*)(void*)(self)) + 32L));
    }
    /// <summary>
    /// Overwrites the first 8 bytes of self with the address of _Pnode and returns self. _Plist is
    /// accepted but never read.
    /// </summary>
    internal static unsafe NativeStd.amc* AssignNode(NativeStd.amc* self, NativeStd.amh* _Pnode, NativeStd.ami* _Plist) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(_Pnode));
        return self;
    }
    /// <summary>
    /// A pure reinterpretation: no memory is read or written, so self must already start with a
    /// node pointer for the result to be meaningful.
    /// </summary>
    internal static unsafe NativeStd.amh** AsNodeArray(NativeStd.amj* self) {
        return ((NativeStd.amh**)(void*)(self));
    }
    /// <summary>
    /// Same address as self, now typed as ami. Nothing is dereferenced.
    /// </summary>
    internal static unsafe NativeStd.ami* AsListHandle(NativeStd.amj* self) {
        return ((NativeStd.ami*)(void*)(self));
    }
    /// <summary>
    /// Unlike AsNodeArray, this dereferences self and returns the pointer value stored in its first
    /// 8 bytes, not self's own address.
    /// </summary>
    internal static unsafe NativeStd.amh** ReadNodeArray(NativeStd.ame* self) {
        return ((NativeStd.amh**)(*((System.Int64*)(void*)(self))));
    }
    /// <summary>
    /// Reinterprets self so that its first field can be read as a pointer to an array of
    /// CLBIMPosition pointers. No read happens here.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPosition*** AsPositionArray(NativeStd.mv* self) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPosition***)(void*)(self));
    }
    /// <summary>
    /// Same store as AssignNode, but on an amg holder: the first 8 bytes become the address of
    /// _Pnode, and _Plist is ignored.
    /// </summary>
    internal static unsafe NativeStd.amg* AssignNodeHolder(NativeStd.amg* self, NativeStd.amh* _Pnode, NativeStd.ami* _Plist) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(_Pnode));
        return self;
    }
    internal static unsafe NativeStd.aml* AsAlignedRef(NativeStd.amk* self) {
        return ((NativeStd.aml*)(void*)(self));
    }
    internal static unsafe NativeStd.ami* AsListFromAligned(NativeStd.aml* self) {
        return ((NativeStd.ami*)(void*)(self));
    }
    /// <summary>
    /// Views a node's first field as a node pointer. NodeArrayView below performs the identical
    /// cast.
    /// </summary>
    internal static unsafe NativeStd.amh** NodeToArray(NativeStd.amh* _Pnode) {
        return ((NativeStd.amh**)(void*)(_Pnode));
    }
    internal static unsafe NativeStd.zg* HandleAsZg(NativeStd.mv* self) {
        return ((NativeStd.zg*)(void*)(self));
    }
    internal static unsafe NativeStd.amh** NodeArrayView(NativeStd.amh* _Pnode) {
        return ((NativeStd.amh**)(void*)(_Pnode));
    }
    /// <summary>
    /// Pointer cast only. The StdBlock20 layout is taken to begin with whatever zg expects.
    /// </summary>
    internal static unsafe NativeStd.zg* ZfToZg(NativeStd.StdBlock20* self) {
        return ((NativeStd.zg*)(void*)(self));
    }
    /// <summary>
    /// Identity helpers such as this one and IdentityAmd return their argument untouched.
    /// </summary>
    internal static unsafe NativeStd.hu* IdentityHu(NativeStd.hu* _Val) {
        return _Val;
    }
    internal static unsafe NativeStd.amd* IdentityAmd(NativeStd.amd* _Val) {
        return _Val;
    }
    /// <summary>
    /// Empty body: both container arguments are ignored and nothing is copied.
    /// </summary>
    internal static unsafe void NoOpContainerBase(NativeStd._Container_base0* self, NativeStd._Container_base0* other) {}
    /// <summary>
    /// A collection holding exactly one array returns it at once, without measuring. Otherwise each
    /// EdgeArray is scored by summing Edge.ApproximateLength over its edges, and the highest score
    /// wins. For example, arrays with edge lengths {2, 3} and {4} score 5 and 4, so the first one
    /// is returned.
    /// </summary>
    internal static Autodesk.Revit.DB.EdgeArray GetLongestEdgeArray(Autodesk.Revit.DB.EdgeArrayArray pEdgeArrArr) {
        if ((pEdgeArrArr.Size == 1)) {
            return pEdgeArrArr[0];
        }
        System.Collections.IEnumerator edgeEnumerator;
        double length;
        System.Collections.IEnumerator arrayEnumerator;
        // longest starts as null. On an empty EdgeArrayArray the loop never runs and null is
        // returned, so callers must handle a null result.
        Autodesk.Revit.DB.EdgeArray longest = null;
        System.IDisposable arrayDisposable;
        System.IDisposable edgeDisposable;
        Autodesk.Revit.DB.EdgeArray current;
        double longestLength = 0;
        arrayEnumerator = pEdgeArrArr.GetEnumerator();
        try {
            for (; arrayEnumerator.MoveNext(); ) {
                current = ((Autodesk.Revit.DB.EdgeArray)(arrayEnumerator.Current));
                // Each array's total is reset here so that scores from earlier arrays do not carry
                // over.
                length = 0;
                edgeEnumerator = current.GetEnumerator();
                try {
                    for (; edgeEnumerator.MoveNext(); ) {
                        length = (((Autodesk.Revit.DB.Edge)(edgeEnumerator.Current)).ApproximateLength + length);
                    }
                }
                finally {
                    // The edge enumerator is disposed when it implements IDisposable. Because this
                    // sits in a finally block, it still happens when an exception from an edge
                    // leaves the inner loop early.
                    System.Collections.IEnumerator edgeEnumeratorCopy = edgeEnumerator;
                    edgeDisposable = (edgeEnumeratorCopy as System.IDisposable);
                    if ((null != edgeDisposable)) {
                        edgeDisposable.Dispose();
                    }
                }
                // The null test lets the first array win even if its total is 0. After that, the
                // strict less-than means a later array must be strictly longer, so on a tie the
                // earlier array is kept.
                if (((null == ((Autodesk.Revit.DB.EdgeArray)(longest))) || (longestLength < length))) {
                    longestLength = length;
                    longest = current;
                }
            }
        }
        finally {
            // Disposes the outer enumerator in the same way. This also runs when an inner
            // exception propagates out of the whole loop.
            System.Collections.IEnumerator arrayEnumeratorCopy = arrayEnumerator;
            arrayDisposable = (arrayEnumeratorCopy as System.IDisposable);
            if ((null != arrayDisposable)) {
                arrayDisposable.Dispose();
            }
        }
        return longest;
    }
    /// <summary>
    /// First runs the one-argument ReleaseEntityList on self, then inspects flags. With the 1 bit
    /// set and the 4 bit clear, the 176-byte block goes to ZeroMemoryBlock. With both bits set, it
    /// goes to delete with size 176. With the 1 bit clear, nothing more happens. Examples: flags 1
    /// zeroes the block, 5 passes it to delete, and 4 or 0 do neither. self is returned on every
    /// path.
    /// </summary>
    internal static unsafe void* ReleaseEntityList(ENTITY_LIST* self, System.UInt32 flags) {
        ReleaseEntityList(((ENTITY_LIST*)(void*)(self)));
        if (((flags & 1L) != 0)) {
            if (((flags & 4L) == 0)) {
                ZeroMemoryBlock(((void*)(void*)(self)), ((System.UInt64)(176)));
            } else {
                delete(((void*)(void*)(self)), ((System.UInt64)(176)));
            }
        }
        return ((void*)(void*)(self));
    }
    /// <summary>
    /// Same pattern as GetValueSlot: stored base address plus 32. GetAlgSlotAlt below computes the
    /// identical address.
    /// </summary>
    internal static unsafe NativeStd.alg* GetAlgSlot(NativeStd.ali* self) {
        return ((NativeStd.alg*)(*((System.Int64*)(void*)(self)) + 32L));
    }
    /// <summary>
    /// Indexes an array of 8-byte slots whose base address is stored at the start of self. The slot
    /// is base + _Pos * 8, so _Pos 3 gives base + 24. There is no bounds check. GetPolylineSlot
    /// below returns exactly the same address.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** GetPolylineAt(NativeStd.aky* self, System.UInt64 _Pos) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(((System.Int64)(((_Pos * 8))) + (*((System.Int64*)(void*)(self))))));
    }
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** GetPolylineSlot(NativeStd.aky* self, System.UInt64 _Pos) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(((System.Int64)(((_Pos * 8))) + (*((System.Int64*)(void*)(self))))));
    }
    /// <summary>
    /// Stored base address plus 16, typed as a slot holding an EDGE pointer.
    /// </summary>
    internal static unsafe EDGE** GetEdgeSlot(NativeStd.hk* self) {
        return ((EDGE**)(*((System.Int64*)(void*)(self)) + 16L));
    }
    /// <summary>
    /// Copies only the 8-byte value at the start of self into result and returns result. Both
    /// handles then hold the same pointer, and nothing it points to is duplicated.
    /// </summary>
    internal static unsafe NativeStd.hk* CopyHkRef(NativeStd.hl* self, NativeStd.hk* result) {
        *((System.Int64*)(void*)(result)) = (*((System.Int64*)(void*)(self)));
        return result;
    }
    /// <summary>
    /// Same base + _Pos * 8 arithmetic as GetPolylineAt, typed for BODY pointers. There is no range
    /// check against any size.
    /// </summary>
    internal static unsafe BODY** GetBodyAt(NativeStd.ei* self, System.UInt64 _Pos) {
        return ((BODY**)(((System.Int64)(((_Pos * 8))) + (*((System.Int64*)(void*)(self))))));
    }
    /// <summary>
    /// Forwards self unchanged to hoy. ReleaseEdges does the same with hpj.
    /// </summary>
    internal static unsafe void ReleaseBodies(NativeStd.ei* self) {
        hoy(((NativeStd.ei*)(void*)(self)));
    }
    internal static unsafe EDGE** GetEdgeAt(NativeStd.eh* self, System.UInt64 _Pos) {
        return ((EDGE**)(((System.Int64)(((_Pos * 8))) + (*((System.Int64*)(void*)(self))))));
    }
    internal static unsafe void ReleaseEdges(NativeStd.eh* self) {
        hpj(((NativeStd.eh*)(void*)(self)));
    }
    /// <summary>
    /// Gets an address from GetSafeBaseData on self (viewed as safe_base), writes the double read
    /// from val there, and returns that address. val is read unconditionally, so it must be
    /// non-null.
    /// </summary>
    internal static unsafe double* GetDoubleSlot(hs* self, double* val) {
        double* slot = ((double*)(void*)(GetSafeBaseData(((safe_base*)(void*)(self)))));
        *((System.Double*)(void*)(slot)) = (*((System.Double*)(void*)(val)));
        return slot;
    }
    internal static unsafe NativeStd.alg* IdentityAlg(NativeStd.alg* _Val) {
        return _Val;
    }
    /// <summary>
    /// Calls hgv on self viewed as alp and returns self for chaining.
    /// </summary>
    internal static unsafe NativeStd.ali* ResetAliNode(NativeStd.ali* self) {
        hgv(((NativeStd.alp*)(void*)(self)));
        return self;
    }
    internal static unsafe NativeStd.alg* GetAlgSlotAlt(NativeStd.ali* self) {
        return ((NativeStd.alg*)(*((System.Int64*)(void*)(self)) + 32L));
    }
    /// <summary>
    /// Returns result untouched; self and nil are not used. ReturnSecondAls follows the same rule.
    /// </summary>
    internal static unsafe NativeStd.alu* ReturnSecondAlu(NativeStd.alu* self, NativeStd.alu* result, NativeStd._Nil nil) {
        return result;
    }
    internal static unsafe NativeStd.alu* AsAluRef(NativeStd.alm* self) {
        return ((NativeStd.alu*)(void*)(self));
    }
    internal static unsafe NativeStd.als* ReturnSecondAls(NativeStd.als* self, NativeStd.als* result, NativeStd._Nil nil) {
        return result;
    }
    /// <summary>
    /// Reinterprets self so that its leading field reads as the polyline pointer array.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline*** AsPolylineArrayRef(NativeStd.alo* self) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline***)(void*)(self));
    }
    internal static unsafe NativeStd.als* AsAlsRef(NativeStd.alo* self) {
        return ((NativeStd.als*)(void*)(self));
    }
    /// <summary>
    /// Empty body: the range first to last is not visited and its elements are not touched.
    /// </summary>
    internal static unsafe void NoOpPolylineRange(NativeStd.aky* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** first, LBIM.GeometryPrimitiveResource.CLBIMPolyline** last) {}
    /// <summary>
    /// Copies the first 8 bytes of self into result. CopyHlToNs below does the same for another
    /// pair of handle types.
    /// </summary>
    internal static unsafe NativeStd.amo* CopyAkyToAmo(NativeStd.aky* self, NativeStd.amo* result) {
        *((System.Int64*)(void*)(result)) = (*((System.Int64*)(void*)(self)));
        return result;
    }
    internal static unsafe NativeStd.ns* CopyHlToNs(NativeStd.hl* self, NativeStd.ns* result) {
        *((System.Int64*)(void*)(result)) = (*((System.Int64*)(void*)(self)));
        return result;
    }
    /// <summary>
    /// AsBodyArray and AsBodyArrayAlt perform the identical cast.
    /// </summary>
    internal static unsafe BODY*** AsBodyArray(NativeStd.nt* self) {
        return ((BODY***)(void*)(self));
    }
    internal static unsafe BODY*** AsBodyArrayAlt(NativeStd.nt* self) {
        return ((BODY***)(void*)(self));
    }
    internal static unsafe NativeStd.nu* AsNuRef(NativeStd.nt* self) {
        return ((NativeStd.nu*)(void*)(self));
    }
    /// <summary>
    /// These no-op helpers accept their pointers and do nothing with them.
    /// </summary>
    internal static unsafe void NoOpNt(NativeStd.nt* self) {}
    internal static unsafe void NoOpBodyRange(NativeStd.ei* self, BODY** first, BODY** last) {}
    internal static unsafe void NoOpBodyIterRange(NativeStd.ei* self, BODY** _First, BODY** _Last) {}
    /// <summary>
    /// AsEdgeArray and AsEdgeArrayAlt are the same cast for EDGE pointer arrays.
    /// </summary>
    internal static unsafe EDGE*** AsEdgeArray(NativeStd.nw* self) {
        return ((EDGE***)(void*)(self));
    }
    internal static unsafe EDGE*** AsEdgeArrayAlt(NativeStd.nw* self) {
        return ((EDGE***)(void*)(self));
    }
    internal static unsafe NativeStd.nx* AsNxRef(NativeStd.nw* self) {
        return ((NativeStd.nx*)(void*)(self));
    }
    internal static unsafe void NoOpNw(NativeStd.nw* self) {}
    internal static unsafe void NoOpEdgeRange(NativeStd.eh* self, EDGE** first, EDGE** last) {}
    internal static unsafe void NoOpEdgeIterRange(NativeStd.eh* self, EDGE** _First, EDGE** _Last) {}
    /// <summary>
    /// Same write-through as GetDoubleSlot: the double at val is stored at the address
    /// GetSafeBaseData returns, and that address is returned.
    /// </summary>
    internal static unsafe double* GetDoubleSlotHp(hp* self, double* val) {
        double* slot = ((double*)(void*)(GetSafeBaseData(((safe_base*)(void*)(self)))));
        *((System.Double*)(void*)(slot)) = (*((System.Double*)(void*)(val)));
        return slot;
    }
    internal static unsafe NativeStd.alu* AsAluFromAlr2(NativeStd.StdBlock53* self) {
        return ((NativeStd.alu*)(void*)(self));
    }
    /// <summary>
    /// Returns self; _Al is ignored, so no state is copied from it.
    /// </summary>
    internal static unsafe NativeStd.aly* IdentityAly(NativeStd.aly* self, NativeStd.aly* _Al) {
        return self;
    }
    internal static unsafe NativeStd.als* AsAlsFromAlv2(NativeStd.StdBlock17* self) {
        return ((NativeStd.als*)(void*)(self));
    }
    /// <summary>
    /// Stores the address _Parg into the first 8 bytes of self. _Pvector is accepted but unused.
    /// </summary>
    internal static unsafe NativeStd.amo* InitPolylineRef(NativeStd.amo* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Parg, NativeStd._Container_base0* _Pvector) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(_Parg));
        return self;
    }
    internal static unsafe NativeStd.alx* IdentityAlx(NativeStd.alx* self, NativeStd.alx* _Al) {
        return self;
    }
    /// <summary>
    /// Passes _Count, 8 and true to fvp and casts whatever fvp returns. The 8 matches the per-slot
    /// stride used by the indexing helpers. No comparison with MaxPolylineCount is made here.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** AllocatePolylinePtrs(NativeStd.als* self, System.UInt64 _Count) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(void*)(fvp(_Count, 8, true)));
    }
    internal static unsafe NativeStd.alw* AsAlwRef(NativeStd.alo* self) {
        return ((NativeStd.alw*)(void*)(self));
    }
    /// <summary>
    /// Returns 2^61 - 1 regardless of self. Multiplied by the 8-byte stride this gives 2^64 - 8,
    /// the largest multiple of 8 that still fits in a UInt64.
    /// </summary>
    internal static unsafe System.UInt64 MaxPolylineCount(NativeStd.aky* self) {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Stores _Pnode's address into self; _Plist is not read.
    /// </summary>
    internal static unsafe NativeStd.ns* InitNsNode(NativeStd.ns* self, NativeStd.no* _Pnode, NativeStd.np* _Plist) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(_Pnode));
        return self;
    }
    internal static unsafe NativeStd.nu* AsNuFromUp(NativeStd.StdBlock01* self) {
        return ((NativeStd.nu*)(void*)(self));
    }
    /// <summary>
    /// Passes _Ptr, _Count and 8 to fvq; self is unused. FreeEdgeBuffer, FreeBodyAae and
    /// FreeEdgeAaf make the same call for their element types.
    /// </summary>
    internal static unsafe void FreeBodyBuffer(NativeStd.nu* self, BODY** _Ptr, System.UInt64 _Count) {
        fvq(((void*)(void*)(_Ptr)), _Count, 8);
    }
    internal static unsafe NativeStd.uq* AsUqRef(NativeStd.nt* self) {
        return ((NativeStd.uq*)(void*)(self));
    }
    internal static unsafe NativeStd.uq* AsUqAlt(NativeStd.nt* self) {
        return ((NativeStd.uq*)(void*)(self));
    }
    /// <summary>
    /// Same 2^61 - 1 constant as MaxPolylineCount, for BODY pointer slots.
    /// </summary>
    internal static unsafe System.UInt64 MaxBodyCount(NativeStd.ei* self) {
        return 2305843009213693951L;
    }
    internal static unsafe NativeStd.nx* AsNxFromUr(NativeStd.StdBlock02* self) {
        return ((NativeStd.nx*)(void*)(self));
    }
    internal static unsafe void FreeEdgeBuffer(NativeStd.nx* self, EDGE** _Ptr, System.UInt64 _Count) {
        fvq(((void*)(void*)(_Ptr)), _Count, 8);
    }
    internal static unsafe NativeStd.us* AsUsRef(NativeStd.nw* self) {
        return ((NativeStd.us*)(void*)(self));
    }
    internal static unsafe NativeStd.us* AsUsAlt(NativeStd.nw* self) {
        return ((NativeStd.us*)(void*)(self));
    }
    /// <summary>
    /// Same 2^61 - 1 constant, for EDGE pointer slots.
    /// </summary>
    internal static unsafe System.UInt64 MaxEdgeCount(NativeStd.eh* self) {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Returns self without copying anything from other.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe NativeStd.aly* AssignAly(NativeStd.aly* self, NativeStd.aly* other) {
        return self;
    }
    internal static unsafe NativeStd.alw* AsAlwFromAlv2(NativeStd.StdBlock17* self) {
        return ((NativeStd.alw*)(void*)(self));
    }
    /// <summary>
    /// This and the other MaxSize helpers for 8-byte slots (Nu, Nx, Alx, Aae, Aaf and their Alt
    /// forms) return the same 2^61 - 1 and ignore every argument.
    /// </summary>
    internal static unsafe System.UInt64 MaxSizeAls(NativeStd.als* self, NativeStd._Nil nil) {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Same fvp call as AllocatePolylinePtrs; self is not used.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** AllocatePolylineArray(NativeStd.alx* self, System.UInt64 _Count) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(void*)(fvp(_Count, 8, true)));
    }
    /// <summary>
    /// Returns self; other is ignored.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe NativeStd.alx* AssignAlx(NativeStd.alx* self, NativeStd.alx* other) {
        return self;
    }
    internal static unsafe NativeStd.uq* AsUqFromUp(NativeStd.StdBlock01* self) {
        return ((NativeStd.uq*)(void*)(self));
    }
    internal static unsafe NativeStd.uq* AsUqFromUpAlt(NativeStd.StdBlock01* self) {
        return ((NativeStd.uq*)(void*)(self));
    }
    internal static unsafe System.UInt64 MaxSizeNu(NativeStd.nu* self, NativeStd._Nil nil) {
        return 2305843009213693951L;
    }
    /// <summary>
    /// Allocates through fvp with _Count, 8 and true, exactly as the polyline variant does.
    /// AllocateBodyAae, AllocateEdgeArray and AllocateEdgeAaf do the same.
    /// </summary>
    internal static unsafe BODY** AllocateBodyArray(NativeStd.nu* self, System.UInt64 _Count) {
        return ((BODY**)(void*)(fvp(_Count, 8, true)));
    }
    internal static unsafe NativeStd.nu* AsNuAlt(NativeStd.nt* self) {
        return ((NativeStd.nu*)(void*)(self));
    }
    internal static unsafe void FreeBodyAae(NativeStd.aae* self, BODY** _Ptr, System.UInt64 _Count) {
        fvq(((void*)(void*)(_Ptr)), _Count, 8);
    }
    internal static unsafe NativeStd.us* AsUsFromUr(NativeStd.StdBlock02* self) {
        return ((NativeStd.us*)(void*)(self));
    }
    internal static unsafe NativeStd.us* AsUsFromUrAlt(NativeStd.StdBlock02* self) {
        return ((NativeStd.us*)(void*)(self));
    }
    internal static unsafe System.UInt64 MaxSizeNx(NativeStd.nx* self, NativeStd._Nil nil) {
        return 2305843009213693951L;
    }
    internal static unsafe EDGE** AllocateEdgeArray(NativeStd.nx* self, System.UInt64 _Count) {
        return ((EDGE**)(void*)(fvp(_Count, 8, true)));
    }
    internal static unsafe NativeStd.nx* AsNxFromNw(NativeStd.nw* self) {
        return ((NativeStd.nx*)(void*)(self));
    }
    internal static unsafe void FreeEdgeAaf(NativeStd.aaf* self, EDGE** _Ptr, System.UInt64 _Count) {
        fvq(((void*)(void*)(_Ptr)), _Count, 8);
    }
    internal static unsafe System.UInt64 MaxSizeAlx(NativeStd.alx* _Al) {
        return 2305843009213693951L;
    }
    internal static unsafe NativeStd.nu* AsNuFromUpAlt(NativeStd.StdBlock01* self) {
        return ((NativeStd.nu*)(void*)(self));
    }
    internal static unsafe System.UInt64 MaxSizeAae(NativeStd.aae* _Al) {
        return 2305843009213693951L;
    }
    internal static unsafe BODY** AllocateBodyAae(NativeStd.aae* self, System.UInt64 _Count) {
        return ((BODY**)(void*)(fvp(_Count, 8, true)));
    }
    internal static unsafe NativeStd.nx* AsNxFromUrAlt(NativeStd.StdBlock02* self) {
        return ((NativeStd.nx*)(void*)(self));
    }
    internal static unsafe System.UInt64 MaxSizeAaf(NativeStd.aaf* _Al) {
        return 2305843009213693951L;
    }
    internal static unsafe EDGE** AllocateEdgeAaf(NativeStd.aaf* self, System.UInt64 _Count) {
        return ((EDGE**)(void*)(fvp(_Count, 8, true)));
    }
    internal static unsafe System.UInt64 MaxSizeAlxAlt(NativeStd.alx* self) {
        return 2305843009213693951L;
    }
    internal static unsafe System.UInt64 MaxSizeAaeAlt(NativeStd.aae* self) {
        return 2305843009213693951L;
    }
    internal static unsafe System.UInt64 MaxSizeAafAlt(NativeStd.aaf* self) {
        return 2305843009213693951L;
    }
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** IdentityPolylinePtr(LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Val) {
        return _Val;
    }
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** IdentityPolylinePtrAlt(LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Does nothing when _Ptr is null. Otherwise it copies the 8-byte pointer stored at value into
    /// the slot at _Ptr. value is dereferenced without a null check, and self is unused. The Alt,
    /// Body, Edge, Alx, Aae and Aaf assign helpers below follow this same rule for their element
    /// types.
    /// </summary>
    internal static unsafe void AssignPolylineSlot(NativeStd.als* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr, LBIM.GeometryPrimitiveResource.CLBIMPolyline** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignPolylineSlotAlt(NativeStd.als* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr, LBIM.GeometryPrimitiveResource.CLBIMPolyline** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe BODY** IdentityBodyPtr(BODY** _Val) {
        return _Val;
    }
    internal static unsafe BODY** IdentityBodyPtrAlt(BODY** _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Same null-guarded copy as AssignPolylineSlot, but for a BODY pointer slot.
    /// </summary>
    internal static unsafe void AssignBodySlot(NativeStd.nu* self, BODY** _Ptr, BODY** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignBodySlotAlt(NativeStd.nu* self, BODY** _Ptr, BODY** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe EDGE** IdentityEdgePtr(EDGE** _Val) {
        return _Val;
    }
    internal static unsafe EDGE** IdentityEdgePtrAlt(EDGE** _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Same null-guarded copy, but for an EDGE pointer slot.
    /// </summary>
    internal static unsafe void AssignEdgeSlot(NativeStd.nx* self, EDGE** _Ptr, EDGE** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignEdgeSlotAlt(NativeStd.nx* self, EDGE** _Ptr, EDGE** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    /// <summary>
    /// Returns self; _Right is ignored. ReturnAlsFromAlx behaves the same way.
    /// </summary>
    internal static unsafe NativeStd.alu* ReturnAluFromAly(NativeStd.alu* self, NativeStd.aly* _Right) {
        return self;
    }
    internal static unsafe NativeStd.als* ReturnAlsFromAlx(NativeStd.als* self, NativeStd.alx* _Right) {
        return self;
    }
    /// <summary>
    /// Both no-op helpers receive a range and an allocator and do nothing with them.
    /// </summary>
    internal static unsafe void NoOpBodyAlloc(BODY** _First, BODY** _Last, NativeStd.nu* _Al) {}
    internal static unsafe void NoOpEdgeAlloc(EDGE** _First, EDGE** _Last, NativeStd.nx* _Al) {}
    /// <summary>
    /// Returns result unchanged; self is ignored.
    /// </summary>
    internal static unsafe NativeStd.aln* IdentityAln(NativeStd.alh* self, NativeStd.aln* result) {
        return result;
    }
    internal static unsafe NativeStd.nq* IdentityNq(NativeStd.nq* self) {
        return self;
    }
    internal static unsafe NativeStd.nu* IdentityNu(NativeStd.nu* self) {
        return self;
    }
    internal static unsafe NativeStd.nx* IdentityNx(NativeStd.nx* self) {
        return self;
    }
    /// <summary>
    /// Pointer cast; AsAlnFromAlq and the Alt forms below do the same for their source types.
    /// </summary>
    internal static unsafe NativeStd.aln* AsAlnFromAlm(NativeStd.alm* self) {
        return ((NativeStd.aln*)(void*)(self));
    }
    internal static unsafe NativeStd.uo* IdentityUo(NativeStd.uo* self) {
        return self;
    }
    internal static unsafe NativeStd.aae* IdentityAae(NativeStd.aae* self) {
        return self;
    }
    internal static unsafe NativeStd.aaf* IdentityAaf(NativeStd.aaf* self) {
        return self;
    }
    internal static unsafe NativeStd.aln* AsAlnFromAlq(NativeStd.alq* self) {
        return ((NativeStd.aln*)(void*)(self));
    }
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** IdentityPolylineArg(LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd.aky* IdentityAky(NativeStd.aky* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd.amp* IdentityAmp(NativeStd.amp* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd.alu* IdentityAlu(NativeStd.alu* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Same null-guarded slot copy, taking the allocator-side handle _Al, which is unused.
    /// </summary>
    internal static unsafe void AssignPolylineSlotAlx(NativeStd.alx* _Al, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr, LBIM.GeometryPrimitiveResource.CLBIMPolyline** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignPolylineSlotAlxAlt(NativeStd.alx* _Al, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr, LBIM.GeometryPrimitiveResource.CLBIMPolyline** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe NativeStd.als* IdentityAls(NativeStd.als* _Arg) {
        return _Arg;
    }
    internal static unsafe BODY** IdentityBodyArg(BODY** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// BODY version of the null-guarded copy through the aae handle, which is not read.
    /// </summary>
    internal static unsafe void AssignBodySlotAae(NativeStd.aae* _Al, BODY** _Ptr, BODY** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe BODY** IdentityBodyArgAlt(BODY** _Arg) {
        return _Arg;
    }
    internal static unsafe void AssignBodySlotAaeAlt(NativeStd.aae* _Al, BODY** _Ptr, BODY** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe EDGE** IdentityEdgeArg(EDGE** _Arg) {
        return _Arg;
    }
    /// <summary>
    /// EDGE version of the null-guarded copy through the aaf handle, which is not read.
    /// </summary>
    internal static unsafe void AssignEdgeSlotAaf(NativeStd.aaf* _Al, EDGE** _Ptr, EDGE** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignEdgeSlotAafAlt(NativeStd.aaf* _Al, EDGE** _Ptr, EDGE** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe NativeStd.aly* ReturnAlyArg(NativeStd.aly* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd.alx* ReturnAlxArg(NativeStd.alx* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Empty body; the tag argument is accepted by value and unused.
    /// </summary>
    internal static unsafe void NoOpBodyMoveRange(BODY** first, BODY** last, NativeStd.nu* allocator, NativeStd.cx tag) {}
    internal static unsafe void NoOpEdgeMoveRange(EDGE** first, EDGE** last, NativeStd.nx* allocator, NativeStd.cx tag) {}
    /// <summary>
    /// Returns self; _Right is ignored.
    /// </summary>
    internal static unsafe NativeStd.als* ReturnAlsFromAls(NativeStd.als* self, NativeStd.als* _Right) {
        return self;
    }
    internal static unsafe void AssignPolylineSlotAlxBase(NativeStd.alx* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr, LBIM.GeometryPrimitiveResource.CLBIMPolyline** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignPolylineSlotAlxBase2(NativeStd.alx* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Ptr, LBIM.GeometryPrimitiveResource.CLBIMPolyline** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** IdentityPolylinePtrSrc(LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Src) {
        return _Src;
    }
    /// <summary>
    /// Stores the address _Src itself into *_Dest and returns _Dest. This differs from the assign
    /// helpers, which copy the value pointed to rather than the pointer.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline*** SetPolylinePtrPtr(LBIM.GeometryPrimitiveResource.CLBIMPolyline*** _Dest, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Src) {
        *((System.Int64*)(void*)(_Dest)) = ((System.Int64)(void*)(_Src));
        return _Dest;
    }
    internal static unsafe void AssignBodySlotAaeBase(NativeStd.aae* self, BODY** _Ptr, BODY** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignBodySlotAaeBase2(NativeStd.aae* self, BODY** _Ptr, BODY** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignEdgeSlotAafBase(NativeStd.aaf* self, EDGE** _Ptr, EDGE** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe void AssignEdgeSlotAafBase2(NativeStd.aaf* self, EDGE** _Ptr, EDGE** value) {
        if ((_Ptr != null)) {
            *((System.Int64*)(void*)(_Ptr)) = (*((System.Int64*)(void*)(value)));
        }
    }
    internal static unsafe BODY** IdentityBodySrc(BODY** _Src) {
        return _Src;
    }
    /// <summary>
    /// Same store for BODY pointer slots: *_Dest becomes _Src.
    /// </summary>
    internal static unsafe BODY*** SetBodyPtrPtr(BODY*** _Dest, BODY** _Src) {
        *((System.Int64*)(void*)(_Dest)) = ((System.Int64)(void*)(_Src));
        return _Dest;
    }
    internal static unsafe EDGE** IdentityEdgeSrc(EDGE** _Src) {
        return _Src;
    }
    /// <summary>
    /// Same store for EDGE pointer slots.
    /// </summary>
    internal static unsafe EDGE*** SetEdgePtrPtr(EDGE*** _Dest, EDGE** _Src) {
        *((System.Int64*)(void*)(_Dest)) = ((System.Int64)(void*)(_Src));
        return _Dest;
    }
    internal static unsafe NativeStd.als* IdentityAlsArg(NativeStd.als* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Calls hvc on self viewed as alp and returns self. ResetAldNode below makes the same hvc call
    /// on an ald.
    /// </summary>
    internal static unsafe NativeStd.ali* InitAliNode(NativeStd.ali* self) {
        hvc(((NativeStd.alp*)(void*)(self)));
        return self;
    }
    internal static unsafe NativeStd.aln* AsAlnFromAlmAlt(NativeStd.alm* self) {
        return ((NativeStd.aln*)(void*)(self));
    }
    /// <summary>
    /// Passes one node of 64 bytes to fvq; self is unused.
    /// </summary>
    internal static unsafe void FreeAlkNode2(NativeStd.alm* self, NativeStd.alk* _Pnode) {
        fvq(((void*)(void*)(_Pnode)), 1, 64);
    }
    /// <summary>
    /// Treats the value pointer as a polyline pointer slot. _Val is not read.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** CastAlhToPolyline(NativeStd.alh* self, NativeStd.alg* _Val) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(void*)(_Val));
    }
    /// <summary>
    /// Dereferences self and returns the stored address as a polyline slot pointer.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** GetAmoHead(NativeStd.amo* self) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(*((System.Int64*)(void*)(self))));
    }
    /// <summary>
    /// Compares the pointer values stored at _Left and _Right as unsigned 64-bit integers, so the
    /// ordering is by address. A stored value with the top bit set sorts above all others, not
    /// below as a signed compare would.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LessPolylinePtr(NativeStd.aln* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Left, LBIM.GeometryPrimitiveResource.CLBIMPolyline** _Right) {
        return (((System.UInt64)(*((System.Int64*)(void*)(_Left)))) < ((System.UInt64)(*((System.Int64*)(void*)(_Right)))));
    }
    internal static unsafe NativeStd.aln* AsAlnFromAlqAlt(NativeStd.alq* self) {
        return ((NativeStd.aln*)(void*)(self));
    }
    internal static unsafe NativeStd.ald* ResetAldNode(NativeStd.ald* self) {
        hvc(((NativeStd.alp*)(void*)(self)));
        return self;
    }
    internal static unsafe NativeStd.alg* IdentityAlgArg(NativeStd.alg* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd._One_then_variadic_args_t* IdentityOneThenVariadic(NativeStd._One_then_variadic_args_t* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Ignores _Test and _Pair and returns whatever hwc builds from self (viewed as alm) and _Val.
    /// </summary>
    internal static unsafe NativeStd.alk* CreateAlkNodeForCopy(NativeStd.alh* self, NativeStd.alg* _Val, NativeStd.alh._Copy_tag _Test, NativeStd.cw _Pair) {
        return hwc(((NativeStd.alm*)(void*)(self)), _Val);
    }
    /// <summary>
    /// These iterator-tag helpers return self; the range pointers are not examined.
    /// </summary>
    internal static unsafe NativeStd._Really_trivial_ptr_iterator_tag* IdentityIterTagPolyline(NativeStd._Really_trivial_ptr_iterator_tag* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline*** first, LBIM.GeometryPrimitiveResource.CLBIMPolyline*** last) {
        return self;
    }
    internal static unsafe NativeStd._Really_trivial_ptr_iterator_tag* IdentityIterTagPolylineAlt(NativeStd._Really_trivial_ptr_iterator_tag* self, LBIM.GeometryPrimitiveResource.CLBIMPolyline*** first, LBIM.GeometryPrimitiveResource.CLBIMPolyline*** last) {
        return self;
    }
    internal static unsafe NativeStd._Really_trivial_ptr_iterator_tag* IdentityIterTagBody(NativeStd._Really_trivial_ptr_iterator_tag* self, BODY*** first, BODY*** last) {
        return self;
    }
    internal static unsafe NativeStd._Really_trivial_ptr_iterator_tag* IdentityIterTagEdge(NativeStd._Really_trivial_ptr_iterator_tag* self, EDGE*** first, EDGE*** last) {
        return self;
    }
    /// <summary>
    /// Same cast as CastAlhToPolyline, without the handle argument.
    /// </summary>
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMPolyline** CastAlgToPolyline(NativeStd.alg* _Val) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMPolyline**)(void*)(_Val));
    }
    internal static unsafe NativeStd.alu* IdentityAluRight(NativeStd.alu* self, NativeStd.alu* _Right) {
        return self;
    }
    /// <summary>
    /// Returns 2^58 - 1. Times 64 this is 2^64 - 64, which still fits in a UInt64, and 64 is the
    /// byte size FreeAlkNode2 passes for one node. The next three helpers return the same value.
    /// </summary>
    internal static unsafe System.UInt64 MaxSizeAlh(NativeStd.alh* self) {
        return 288230376151711743L;
    }
    internal static unsafe System.UInt64 MaxSizeAluNil(NativeStd.alu* self, NativeStd._Nil nil) {
        return 288230376151711743L;
    }
    internal static unsafe System.UInt64 MaxSizeAlyAl(NativeStd.aly* _Al) {
        return 288230376151711743L;
    }
    internal static unsafe System.UInt64 MaxSizeAly(NativeStd.aly* self) {
        return 288230376151711743L;
    }
    /// <summary>
    /// Returns _Node as given; the value argument plays no part.
    /// </summary>
    internal static unsafe NativeStd.alk* GetAlkNodeFrom(NativeStd.alh* self, NativeStd.alk* _Node, NativeStd.alg* unusedValue) {
        return _Node;
    }
    internal static unsafe NativeStd.ali* IdentityAliArg(NativeStd.ali* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd.ali* IdentityAliArgAlt(NativeStd.ali* _Arg) {
        return _Arg;
    }
    internal static unsafe NativeStd.alu* IdentityAluArg(NativeStd.alu* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Empty body; neither handle is read or written.
    /// </summary>
    internal static unsafe void NoOpAlo(NativeStd.alo* self, NativeStd.alo* _Right) {}
    internal static unsafe NativeStd.aky* IdentityAkyArg(NativeStd.aky* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Stored base address plus 32, typed as hf.
    /// </summary>
    internal static unsafe NativeStd.hf* GetHfSlot(NativeStd.cq* self) {
        return ((NativeStd.hf*)(*((System.Int64*)(void*)(self)) + 32L));
    }
    internal static unsafe NativeStd.hf* IdentityHf(NativeStd.hf* _Val) {
        return _Val;
    }
    /// <summary>
    /// Dereferences self and returns the stored node address.
    /// </summary>
    internal static unsafe NativeStd.amh* GetAmhFromAmg(NativeStd.amg* self) {
        return ((NativeStd.amh*)(*((System.Int64*)(void*)(self))));
    }
    internal static unsafe NativeStd.ob* CastAmjToOb(NativeStd.amj* self) {
        return ((NativeStd.ob*)(void*)(self));
    }
    /// <summary>
    /// Calls hxe with self and the key pointer, then writes the pointer it returns into the first 8
    /// bytes of result. result is returned so the call can be used as an expression.
    /// </summary>
    internal static unsafe NativeStd.amc* SetAmcFromParam(NativeStd.ame* self, NativeStd.amc* result, LBIM.Product.ELBIMParameterType* _Keyval) {
        *((System.Int64*)(void*)(result)) = ((System.Int64)(void*)(hxe(self, _Keyval)));
        return result;
    }
    /// <summary>
    /// Compares the 32-bit integers at _Left and _Right with signed less-than; for example, -1 and
    /// 2 give true. Both pointers are read without checks. LessParamTypeAlt below applies the same
    /// comparison.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LessParamType(NativeStd.ob* self, LBIM.Product.ELBIMParameterType* _Left, LBIM.Product.ELBIMParameterType* _Right) {
        return ((*((System.Int32*)(void*)(_Left))) < (*((System.Int32*)(void*)(_Right))));
    }
    internal static unsafe NativeStd.ob* CastAmkToOb(NativeStd.amk* self) {
        return ((NativeStd.ob*)(void*)(self));
    }
    /// <summary>
    /// Reinterprets the value slot as a parameter-type pointer, so its first 4 bytes are what
    /// LessParamType reads.
    /// </summary>
    internal static unsafe LBIM.Product.ELBIMParameterType* CastAmdToParamType(NativeStd.ame* self, NativeStd.amd* _Val) {
        return ((LBIM.Product.ELBIMParameterType*)(void*)(_Val));
    }
    internal static unsafe NativeStd.hf* IdentityHfArg(NativeStd.hf* _Val) {
        return _Val;
    }
    internal static unsafe LBIM.Product.ELBIMParameterType* CastAmdToParamTypeAlt(NativeStd.amd* _Val) {
        return ((LBIM.Product.ELBIMParameterType*)(void*)(_Val));
    }
    /// <summary>
    /// Stored base address plus 8, typed as a node pointer slot.
    /// </summary>
    internal static unsafe NativeStd.amh** GetAmhSlot(NativeStd.ame* self) {
        return ((NativeStd.amh**)((*((System.Int64*)(void*)(self))) + 8));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LessParamTypeAlt(NativeStd.ame* self, LBIM.Product.ELBIMParameterType* _Left, LBIM.Product.ELBIMParameterType* _Right) {
        return ((*((System.Int32*)(void*)(_Left))) < (*((System.Int32*)(void*)(_Right))));
    }
    internal static unsafe LBIM.GeometryPrimitiveResource.CLBIMCurve*** AsCurveArray(NativeStd.ajq* self) {
        return ((LBIM.GeometryPrimitiveResource.CLBIMCurve***)(void*)(self));
    }
    internal static unsafe NativeStd.aju* AsAjuRef(NativeStd.ajq* self) {
        return ((NativeStd.aju*)(void*)(self));
    }
    internal static unsafe NativeStd.aju* AsAjuFromAjw(NativeStd.StdBlock15* self) {
        return ((NativeStd.aju*)(void*)(self));
    }
    /// <summary>
    /// Reads the pointer stored in self and passes it to fvq with count 1 and size 72. The field in
    /// self is left holding that same value afterwards.
    /// </summary>
    internal static unsafe void FreeAncBuffer(NativeStd.anc* self) {
        fvq(((void*)(*((System.Int64*)(void*)(self)))), 1, 72);
    }
    internal static unsafe NativeStd.anf** AsAnfArray(NativeStd.anc* self) {
        return ((NativeStd.anf**)(void*)(self));
    }
    /// <summary>
    /// Passes one 72-byte node to fvq; self is unused.
    /// </summary>
    internal static unsafe void FreeAnfNode(NativeStd.anc* self, NativeStd.anf* _Pnode) {
        fvq(((void*)(void*)(_Pnode)), 1, 72);
    }
    /// <summary>
    /// Copies the first 8 bytes of self into result and returns result.
    /// </summary>
    internal static unsafe NativeStd.ang* CopyAnbToAng(NativeStd.anb* self, NativeStd.ang* result) {
        *((System.Int64*)(void*)(result)) = (*((System.Int64*)(void*)(self)));
        return result;
    }
    /// <summary>
    /// Stores _Pnode's address into self; _Plist is not read.
    /// </summary>
    internal static unsafe NativeStd.ang* InitAngNode(NativeStd.ang* self, NativeStd.anf* _Pnode, NativeStd.anh* _Plist) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(_Pnode));
        return self;
    }
    /// <summary>
    /// Returns true when the stored 8-byte values differ. EqualAmy below is its exact complement,
    /// so for any pair exactly one of them returns true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool NotEqualAmy(NativeStd.amy* self, NativeStd.amy* _Right) {
        return ((*((System.Int64*)(void*)(self))) != (*((System.Int64*)(void*)(_Right))));
    }
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool EqualAmy(NativeStd.amy* self, NativeStd.amy* _Right) {
        return ((*((System.Int64*)(void*)(self))) == (*((System.Int64*)(void*)(_Right))));
    }
    /// <summary>
    /// Releases _Count elements of 72 bytes each through fvq; self is unused. FreeAnfRangeAlt makes
    /// the same call.
    /// </summary>
    internal static unsafe void FreeAnfRange(NativeStd.ani* self, NativeStd.anf* _Ptr, System.UInt64 _Count) {
        fvq(((void*)(void*)(_Ptr)), _Count, 72);
    }
    internal static unsafe NativeStd.anh* AsAnhRef(NativeStd.anc* self) {
        return ((NativeStd.anh*)(void*)(self));
    }
    internal static unsafe NativeStd.ani* AsAniRef(NativeStd.anc* self) {
        return ((NativeStd.ani*)(void*)(self));
    }
    /// <summary>
    /// hza is called with self before the store, so it sees the old first field. The pointer it
    /// returns then replaces that field.
    /// </summary>
    internal static unsafe void ResetAncHead(NativeStd.anc* self) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(hza(self)));
    }
    internal static unsafe NativeStd.anf** AsAnfFromNode(NativeStd.anf* _Pnode) {
        return ((NativeStd.anf**)(void*)(_Pnode));
    }
    /// <summary>
    /// Dereferences self and returns the stored address. GetAnfSlot8 and GetAnfSlot16 add 8 and 16
    /// to it, so a stored 4096 gives 4104 and 4112.
    /// </summary>
    internal static unsafe NativeStd.anf** GetAnfHead(NativeStd.anb* self) {
        return ((NativeStd.anf**)(*((System.Int64*)(void*)(self))));
    }
    /// <summary>
    /// Dereferences self and returns the stored node address as anf.
    /// </summary>
    internal static unsafe NativeStd.anf* GetAnfFromAnj(NativeStd.anj* self) {
        return ((NativeStd.anf*)(*((System.Int64*)(void*)(self))));
    }
    /// <summary>
    /// Pointer cast only. AsAnhFromAnl and AsAniFromAnl then retype the same address again.
    /// </summary>
    internal static unsafe NativeStd.StdBlock58* AsAnlFromAnk(NativeStd.ank* self) {
        return ((NativeStd.StdBlock58*)(void*)(self));
    }
    internal static unsafe NativeStd.anh* AsAnhFromAnl(NativeStd.StdBlock58* self) {
        return ((NativeStd.anh*)(void*)(self));
    }
    internal static unsafe NativeStd.ani* AsAniFromAnl(NativeStd.StdBlock58* self) {
        return ((NativeStd.ani*)(void*)(self));
    }
    /// <summary>
    /// Calls hzl on self viewed as anj and returns self.
    /// </summary>
    internal static unsafe NativeStd.amy* ResetAmyNode(NativeStd.amy* self) {
        hzl(((NativeStd.anj*)(void*)(self)));
        return self;
    }
    /// <summary>
    /// Stores _Pnode's address into self; _Plist is ignored.
    /// </summary>
    internal static unsafe NativeStd.amy* InitAmyNode(NativeStd.amy* self, NativeStd.anf* _Pnode, NativeStd.anh* _Plist) {
        *((System.Int64*)(void*)(self)) = ((System.Int64)(void*)(_Pnode));
        return self;
    }
    internal static unsafe NativeStd.anf** AsAnfFromNodeAlt(NativeStd.anf* _Pnode) {
        return ((NativeStd.anf**)(void*)(_Pnode));
    }
    /// <summary>
    /// Same fvq release as FreeAnfRange, with the 72-byte element size.
    /// </summary>
    internal static unsafe void FreeAnfRangeAlt(NativeStd.anm* self, NativeStd.anf* _Ptr, System.UInt64 _Count) {
        fvq(((void*)(void*)(_Ptr)), _Count, 72);
    }
    internal static unsafe NativeStd.anf** AsAnfFromAnc(NativeStd.anc* self) {
        return ((NativeStd.anf**)(void*)(self));
    }
    /// <summary>
    /// Stored base address plus 8.
    /// </summary>
    internal static unsafe NativeStd.anf** GetAnfSlot8(NativeStd.anb* self) {
        return ((NativeStd.anf**)((*((System.Int64*)(void*)(self))) + 8));
    }
    /// <summary>
    /// Stored base address plus 16, one 8-byte slot past GetAnfSlot8.
    /// </summary>
    internal static unsafe NativeStd.anf** GetAnfSlot16(NativeStd.anb* self) {
        return ((NativeStd.anf**)((*((System.Int64*)(void*)(self))) + 16));
    }
}
