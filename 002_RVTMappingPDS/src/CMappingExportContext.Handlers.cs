/*
 * Turns a walk over a Revit document into component records. OnElementBegin opens a native .lbg
 * record (m_pComp) and a property set for the element. Instance nodes compose their transform onto
 * m_pTransfStack. OnMaterial opens a coloured attribute block (m_pAttr), and OnPolymesh appends
 * the mesh's triangles to it. OnElementEnd decides whether the element is kept, adds it to the
 * project and the .lbg store if so, then releases the record. A null m_pComp means no element is
 * open, so material and mesh callbacks outside an element do nothing.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIMKernel;
using RVTMappingPDS;
using TordaTra;

// 扫描.rvt文档：构件、实例、材质和网格
partial class CMappingExportContext
{
    /// <summary>
    /// All stacks start empty, so a root transform and a document must be pushed before
    /// OnElementBegin or OnInstanceBegin peek them, or Peek throws.
    /// </summary>
    public CMappingExportContext()
    {
        m_pTransfStack = new Stack<Transform>();
        m_pDocStack = new Stack<Document>();
        m_pSymbolIdStack = new Stack<ElementId>();
        m_dicFilerColors = new Dictionary<ParameterFilterElement, System.Drawing.Color>();
        m_dicParentComponentElements = new Dictionary<string, CLRCLBIMComponentElement>();
        m_listCompID = new List<string>();
    }

    /// <summary>
    /// Releases a record left open between OnElementBegin and OnElementEnd and clears the per-walk
    /// state; m_pAttr was created inside m_pComp and is only nulled, never released on its own.
    /// </summary>
    protected unsafe void ReleaseResources()
    {
        if (null != m_pComp)
        {
            SLBLGLbgComp.Release(m_pComp);
            m_pComp = null;
            m_pAttr = null;
        }
        m_pTransfStack.Clear();
        m_pDocStack.Clear();
        m_pSymbolIdStack.Clear();
        m_dicFilerColors.Clear();
        m_dicParentComponentElements.Clear();
        m_pRVTElement = null;
    }

    public virtual void Finish()
    {
        ReleaseResources();
    }

    /// <summary>
    /// A new record for the element; its colour comes from the first view filter of its category that has one.
    /// </summary>
    public virtual unsafe RenderNodeAction OnElementBegin(ElementId elementId)
    {
        // The element is resolved in the topmost document on m_pDocStack; an id that does not
        // resolve skips the whole element, so no record is created and OnElementEnd returns at
        // once.
        m_pRVTElement = m_pDocStack.Peek().GetElement(elementId);
        if (null == m_pRVTElement)
        {
            return RenderNodeAction.Skip;
        }
        // Per-element state is reset so a previous element's mesh flag, MEP system name or filter
        // colour cannot carry over into this one.
        m_bPolymeshExecuted = false;
        m_strMEPSystemName = null;
        m_pFilterColor = null;
        m_pComp = SLBLGLbgComp.Create();
        m_pAttr = null;
        // m_nCategoryId is 0 for an element without a category.
        m_pEleCompInfo = new SCompInfo
        {
            m_nType = 0,
            m_nCategoryId = null == m_pRVTElement.Category ? 0 : m_pRVTElement.Category.Id.IntegerValue,
            m_pParam = new Dictionary<string, double>(),
            m_pInfo = new Dictionary<string, string>(),
        };
        SetMEPSystemName(m_pRVTElement as FamilyInstance);
        // Dictionary order decides which filter wins: the first one whose categories include the
        // element's category supplies the colour, and an element without a category never gets a
        // filter colour.
        foreach (KeyValuePair<ParameterFilterElement, System.Drawing.Color> kv in m_dicFilerColors)
        {
            if (null != m_pRVTElement.Category && kv.Key.GetCategories().Contains(m_pRVTElement.Category.Id))
            {
                m_pFilterColor = kv.Value;
                break;
            }
        }
        return RenderNodeAction.Proceed;
    }

    /// <summary>
    /// An element with a mesh, on an exported floor and (in civil mode) of an exported part, becomes one component
    /// in the project and one record in the .lbg store.
    /// </summary>
    public virtual unsafe void OnElementEnd(ElementId elementId)
    {
        if (null == m_pComp)
        {
            return;
        }
        // The floor from the element's own level (or its host's), else through MappingFloor.
        string strFloorID = m_bPolymeshExecuted ? CRVTDataManager.GetInstancePtr().GetHostFloorID(m_pRVTElement) : null;
        if (m_bPolymeshExecuted && string.IsNullOrEmpty(strFloorID))
        {
            strFloorID = MappingFloor();
        }
        // All three must hold: a floor was found, that floor is marked for export, and
        // CivilPartMgr accepts the element.
        if (!string.IsNullOrEmpty(strFloorID) && CRVTDataManager.GetInstancePtr().IsExport(strFloorID)
            && CivilPartMgr.GetInstancePtr().IsElementExport(m_pRVTElement))
        {
            string strGuid = GetElementGuid(m_pRVTElement);
            Element pType = m_pRVTElement.Document.GetElement(m_pRVTElement.GetTypeId());
            // CLbgManager.UpdateLbgParam reads 名称, 类别 and 族 from this dictionary; a missing
            // category or type is written as an empty string rather than null.
            m_pEleCompInfo.m_pInfo["名称"] = m_pRVTElement.Name;
            m_pEleCompInfo.m_pInfo["类别"] = null == m_pRVTElement.Category ? "" : m_pRVTElement.Category.Name;
            m_pEleCompInfo.m_pInfo["族"] = (pType as ElementType)?.FamilyName ?? "";
            m_pEleCompInfo.m_pInfo["类型"] = null == pType ? "" : pType.Name;
            m_pEleCompInfo.m_pInfo["部品"] = CivilPartMgr.GetInstancePtr().GetMappedPart(m_pRVTElement);
            m_pEleCompInfo.m_pInfo["系统"] = m_strMEPSystemName ?? "";
            m_pLBIMComp = CLBIMDataManager.GetInstancePtr().AddComponent(strGuid, strFloorID, m_pEleCompInfo);
            CLbgManager.GetInstancePtr().AddComponentNode(m_pComp, m_pLBIMComp, m_pEleCompInfo);
            // Keyed by guid, so a later element with the same guid replaces the earlier entry
            // while m_nCompSize still counts both.
            m_dicParentComponentElements[strGuid] = new CLRCLBIMComponentElement { m_pComponentElement = m_pLBIMComp };
            m_nCompSize++;
        }
        // The record is released whether or not the element was kept; nulling both pointers turns
        // later OnMaterial and OnPolymesh calls into no-ops until the next OnElementBegin.
        SLBLGLbgComp.Release(m_pComp);
        m_pComp = null;
        m_pAttr = null;
    }

    public virtual RenderNodeAction OnInstanceBegin(InstanceNode node)
    {
        // Peek().Multiply(child) maps instance coordinates into the outer frame, so nested
        // instances accumulate their transforms; OnPolymesh always uses the top entry.
        m_pTransfStack.Push(m_pTransfStack.Peek().Multiply(node.GetTransform()));
        m_pSymbolIdStack.Push(node.GetSymbolId());
        m_bIsFamilyIns = true;
        return RenderNodeAction.Proceed;
    }

    public virtual void OnInstanceEnd(InstanceNode node)
    {
        m_pTransfStack.Pop();
        m_pSymbolIdStack.Pop();
        // Leaving the inner instance of a nested pair keeps m_bIsFamilyIns true; it turns false
        // only when the symbol stack is empty.
        m_bIsFamilyIns = m_pSymbolIdStack.Count > 0;
    }

    public virtual RenderNodeAction OnFaceBegin(FaceNode node)
    {
        m_pFace = node.GetFace();
        return RenderNodeAction.Proceed;
    }

    public virtual void OnFaceEnd(FaceNode node)
    {
        m_pFace = null;
    }

    /// <summary>
    /// Starts an attribute block of the material's colour (the filter colour wins; grey when materials are not exported).
    /// </summary>
    public virtual unsafe void OnMaterial(MaterialNode node)
    {
        if (null == m_pComp)
        {
            return;
        }
        // A filter colour overrides the material. Otherwise GetColour fills color, and it receives
        // a null node when materials are not exported or when OnPolymesh calls OnMaterial(null).
        System.Drawing.Color color = System.Drawing.Color.Empty;
        if (null != m_pFilterColor)
        {
            color = (System.Drawing.Color)m_pFilterColor;
        }
        else
        {
            CRVTDataManager.GetInstancePtr().GetColour(CLbgManager.GetInstancePtr().IsMaterialExported() ? node : null, m_pDocStack.Peek(), ref color);
        }
        // Each call starts a new attribute block, and later OnPolymesh calls add to the latest
        // one.
        m_pAttr = SLBLGLbgAttr.Create(m_pComp, color.ToArgb());
    }

    /// <summary>
    /// The mesh's triangles, moved by the current transform, in mm.
    /// </summary>
    public virtual unsafe void OnPolymesh(PolymeshTopology node)
    {
        if (null == m_pComp)
        {
            return;
        }
        // A mesh that arrives before any material gets a default attribute through
        // OnMaterial(null).
        if (null == m_pAttr)
        {
            OnMaterial(null);
        }
        Transform trans = m_pTransfStack.Peek();
        IList<XYZ> points = node.GetPoints();
        foreach (PolymeshFacet facet in node.GetFacets())
        {
            // Each facet becomes nine values: x, y, z of V1, then V2, then V3. Dividing by
            // FeetPerMillimeter converts Revit feet to millimetres; for example, X = 1 ft becomes
            // about 304.8.
            double[] triangle = new double[9];
            int i = 0;
            foreach (int v in new[] { facet.V1, facet.V2, facet.V3 })
            {
                XYZ p = trans.OfPoint(points[v]);
                triangle[i++] = p.X / FeetPerMillimeter;
                triangle[i++] = p.Y / FeetPerMillimeter;
                triangle[i++] = p.Z / FeetPerMillimeter;
            }
            m_pAttr->Data.Triangles.Add(triangle);
        }
        // This flag is what lets OnElementEnd look for a floor at all.
        m_bPolymeshExecuted = true;
    }
}
