/*
 * Walks a Revit model as an IExportContext. Start seeds the transform and document stacks with the
 * identity and the active document, maps the project and its grids, and reads the active view's
 * filter colours. The link callbacks then push and pop each linked document with its composed
 * transform. For each element, MappingFloor and CheckFloor resolve a floor id, GetElementGuid
 * hands out ids unique within one export, and GetCurveInfo and SetMEPSystemName build text
 * attributes. Start must run before any link callback, because both stacks are read with Peek.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using LBIM.Cluster;
using LBIM.MappingTools;
using RVTMappingPDS;
using LBIM.Product;
using DorneRa;


using Geom = TordaTra.Geom;
using Attr = TordaTra.Attr;
using Ccm = TordaTra.CallComm;

//扫描.rvt文档
partial class CMappingExportContext : IExportContext, IDisposable
{
    /// <summary>
    /// Revit lengths are in feet, so dividing by this gives millimetres; 1 ft becomes 304.80 mm.
    /// </summary>
    private const double FeetPerMillimeter = 0.0032808398950131;

    protected Transform m_pLinkTrans;
    /// <summary>
    /// The top holds the transform from the document being traversed to the host model: the
    /// identity from Start, multiplied once for each link level.
    /// </summary>
    protected Stack<Transform> m_pTransfStack;
    /// <summary>
    /// The top is the document whose ids are currently resolved; MappingFloor looks hosts up in it.
    /// </summary>
    protected Stack<Document> m_pDocStack;
    protected Stack<ElementId> m_pSymbolIdStack;
    /// <summary>
    /// Filled by InitFilterColor from the active view; only the first colour for each filter is
    /// kept.
    /// </summary>
    protected Dictionary<ParameterFilterElement, System.Drawing.Color> m_dicFilerColors;
    protected Element m_pRVTElement;
    protected ValueType m_pFilterColor;
    protected bool m_bIsGeoInclude;
    protected bool m_bIsFamilyIns;
    protected bool m_bIsGeoPipe;
    protected bool m_bGeoLost;
    protected bool m_bPolymeshExecuted;
    protected unsafe TordaTra.SLBLGLbgComp* m_pComp;
    protected unsafe TordaTra.SLBLGLbgAttr* m_pAttr;
    protected unsafe NativeLayouts.acj* m_pAttrGeoMap;
    protected unsafe NativeLayouts.ack* m_pTypeAttrMap;
    protected unsafe NativeLayouts.ack* m_pMatIdAttrMap;
    protected unsafe NativeLayouts.acl* m_pCylinderFaceMap;
    protected unsafe NativeLayouts.acm* m_pRevolvedFaceMap;
    protected unsafe NativeLayouts.acn* m_pRuledFaceMap;
    protected Face m_pFace;
    protected int m_nCompSize;
    protected unsafe CLBIMComponentElement* m_pLBIMComp;
    protected Dictionary<string, CLRCLBIMComponentElement> m_dicParentComponentElements;
    protected SCompInfo m_pEleCompInfo;
    protected string m_strMEPSystemName;
    /// <summary>
    /// UniqueId of the element that owns the link being traversed, or null outside links;
    /// GetElementGuid mixes it into colliding linked ids.
    /// </summary>
    protected string m_strLinkGuid;
    /// <summary>
    /// Every id GetElementGuid has returned since the last Start.
    /// </summary>
    protected IList<string> m_listCompID;

    public virtual bool Start()
    {
        m_pLinkTrans = null;
        m_nCompSize = 0;
        // Start expects the stacks and the list to be constructed already; these base entries stay
        // below any link entries.
        m_pTransfStack.Push(Transform.Identity);
        m_pDocStack.Push(CRVTDataManager.GetInstancePtr().GetActDoc());
        m_strLinkGuid = null;
        // Clearing here makes GUID uniqueness hold per export run, not over the context's
        // lifetime.
        m_listCompID.Clear();
        CLBIMDataManager.GetInstancePtr().MappingRVTProject();

        using (ElementCategoryFilter gridFilter = new ElementCategoryFilter(BuiltInCategory.OST_Grids))
        using (FilteredElementCollector collector = new FilteredElementCollector(m_pDocStack.Peek()))
        {
            IList<Element> grids = collector.WherePasses(gridFilter).WhereElementIsNotElementType().ToElements();
            // Floor axes are added and saved only when at least one grid instance exists; the
            // filter colours are read either way.
            if (grids.Count > 0)
            {
                foreach (Element grid in grids)
                {
                    if (null == grid)
                    {
                        continue;
                    }
                    CLBIMDataManager.GetInstancePtr().MappingGrid(grid);
                }
                CLbgManager.GetInstancePtr().AddFloorAxis();
                CLBIMDataManager.GetInstancePtr().SaveAxisGird();
            }
            InitFilterColor();
        }
        return true;
    }

    /// <summary>
    /// Always false, so this context never cancels the export.
    /// </summary>
    public virtual bool IsCanceled()
    {
        return false;
    }

    public virtual void OnLight(LightNode node)
    {
    }

    public virtual RenderNodeAction OnLinkBegin(LinkNode node)
    {
        Document linkDoc = node.GetDocument();
        m_pDocStack.Push(linkDoc);
        // Composes the parent transform with the link's own, so elements in nested links map
        // straight to host coordinates.
        m_pTransfStack.Push(m_pTransfStack.Peek().Multiply(node.GetTransform()));
        // Unlike the stack top, this holds only this link's own transform.
        m_pLinkTrans = node.GetTransform();
        // m_pRVTElement must already be set when the link node arrives, because its UniqueId is
        // read here.
        m_strLinkGuid = m_pRVTElement.UniqueId;
        return RenderNodeAction.Proceed;
    }

    public virtual void OnLinkEnd(LinkNode node)
    {
        // These pops mirror the pushes in OnLinkBegin; both link fields go back to null, not to an
        // outer link's values.
        m_pDocStack.Pop();
        m_pTransfStack.Pop();
        m_pLinkTrans = null;
        m_strLinkGuid = null;
    }

    public virtual void OnRPC(RPCNode node)
    {
    }

    public virtual RenderNodeAction OnViewBegin(ViewNode node)
    {
        return RenderNodeAction.Proceed;
    }

    public virtual void OnViewEnd(ElementId elementId)
    {
    }

    /// <summary>
    /// Picks the element whose floor decides this one's: a railing's host, the host of a continuous
    /// rail's railing (or that railing if it has no host), the stairs that own a run or landing, or
    /// a rebar's host. A failed cast, a null lookup or an empty result falls back to CheckFloor.
    /// </summary>
    protected string MappingFloor()
    {
        // Elements without a category get no floor, not even the fallback.
        if (null == m_pRVTElement.Category)
        {
            return null;
        }
        string strFloorID = null;
        int nCategoryId = m_pRVTElement.Category.Id.IntegerValue;
        // Each branch compares the raw category integer, then casts to the type that category is
        // expected to hold.
        if (-2000126 == nCategoryId)
        {
            Railing railing = m_pRVTElement as Railing;
            if (null != railing && railing.HasHost && null != railing.HostId)
            {
                Element host = m_pDocStack.Peek().GetElement(railing.HostId);
                if (null != host)
                {
                    strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(host);
                }
            }
        }
        else if (-2000946 == nCategoryId || -2000947 == nCategoryId)
        {
            ContinuousRail rail = m_pRVTElement as ContinuousRail;
            if (null != rail && null != rail.HostRailingId)
            {
                Element hostElement = m_pDocStack.Peek().GetElement(rail.HostRailingId);
                if (null != hostElement)
                {
                    Railing hostRailing = hostElement as Railing;
                    if (null != hostRailing)
                    {
                        if (hostRailing.HasHost && null != hostRailing.HostId)
                        {
                            Element host = m_pDocStack.Peek().GetElement(hostRailing.HostId);
                            if (null != host)
                            {
                                strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(host);
                            }
                        }
                        else
                        {
                            strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(hostRailing);
                        }
                    }
                }
            }
        }
        else if (-2000919 == nCategoryId)
        {
            StairsRun run = m_pRVTElement as StairsRun;
            if (null != run)
            {
                Stairs stairs = run.GetStairs();
                if (null != stairs)
                {
                    strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(stairs);
                }
            }
        }
        else if (-2000920 == nCategoryId)
        {
            StairsLanding landing = m_pRVTElement as StairsLanding;
            if (null != landing)
            {
                Stairs stairs = landing.GetStairs();
                if (null != stairs)
                {
                    strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(stairs);
                }
            }
        }
        else
        {
            Element element = m_pRVTElement;
            Rebar rebar = element as Rebar;
            RebarInSystem rebarInSystem = element as RebarInSystem;
            if (null != rebar)
            {
                ElementId hostId = rebar.GetHostId();
                // An invalid host id leaves strFloorID null, so the bounding box fallback applies.
                if (null != hostId && ElementId.InvalidElementId != hostId)
                {
                    Element host = m_pDocStack.Peek().GetElement(hostId);
                    if (null != host)
                    {
                        strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(host);
                    }
                }
            }
            else if (null != rebarInSystem)
            {
                ElementId hostId = rebarInSystem.GetHostId();
                if (null != hostId && ElementId.InvalidElementId != hostId)
                {
                    Element host = m_pDocStack.Peek().GetElement(hostId);
                    if (null != host)
                    {
                        strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(host);
                    }
                }
            }
        }
        if (string.IsNullOrEmpty(strFloorID))
        {
            strFloorID = CheckFloor();
        }
        return strFloorID;
    }

    /// <summary>
    /// Uses the bottom of the bounding box in the active view, in feet, or the lowest floor if
    /// there is no box. Any exception is swallowed and null is returned, so callers must accept a
    /// null floor id.
    /// </summary>
    protected string CheckFloor()
    {
        string strFloorID = null;
        try
        {
            BoundingBoxXYZ box = m_pRVTElement.get_BoundingBox(CRVTDataManager.GetInstancePtr().GetActView());
            if (null != box)
            {
                strFloorID = CRVTDataManager.GetInstancePtr().GetFloorID(box.Min.Z);
            }
            else
            {
                strFloorID = CRVTDataManager.GetInstancePtr().GetLowestFloorID();
            }
        }
        catch (Exception)
        {
        }
        return strFloorID;
    }

    protected void InitFilterColor()
    {
        Document doc = CRVTDataManager.GetInstancePtr().GetActDoc();
        // Reads the active document's active view, not the document on top of m_pDocStack.
        foreach (ElementId filterId in doc.ActiveView.GetFilters())
        {
            OverrideGraphicSettings overrides = doc.ActiveView.GetFilterOverrides(filterId);
            Color fillColor = overrides.ProjectionFillColor;
            // Filters without a valid projection fill colour contribute nothing.
            if (null == fillColor || !fillColor.IsValid)
            {
                continue;
            }
            ParameterFilterElement filter = doc.GetElement(filterId) as ParameterFilterElement;
            if (null == filter)
            {
                continue;
            }
            if (!m_dicFilerColors.ContainsKey(filter))
            {
                // Alpha is the opacity scaled to 0-255: transparency 40 gives (100-40)/100*255 =
                // 153, and transparency 0 gives 255.
                System.Drawing.Color color = System.Drawing.Color.FromArgb((int)((100 - overrides.Transparency) / 100d * 255d), (int)fillColor.Red, (int)fillColor.Green, (int)fillColor.Blue);
                m_dicFilerColors.Add(filter, color);
            }
        }
    }

    /// <summary>
    /// Returns "sx,sy,sz,ex,ey,ez" in millimetres, formatted with the current culture's F format,
    /// with dbHeight (in feet) added to both Z values. For example, a line from (0,0,0) to (1,0,0)
    /// ft with dbHeight 0 gives 0.00,0.00,0.00,304.80,0.00,0.00. A null curve yields an empty
    /// string.
    /// </summary>
    protected string GetCurveInfo(Curve curve, double dbHeight)
    {
        string strInfo = "";
        if (null == curve)
        {
            return strInfo;
        }
        XYZ start = curve.GetEndPoint(0);
        XYZ end = curve.GetEndPoint(1);
        strInfo = string.Format("{0:F}", start.X / FeetPerMillimeter) + ","
            + string.Format("{0:F}", start.Y / FeetPerMillimeter) + ","
            + string.Format("{0:F}", (start.Z + dbHeight) / FeetPerMillimeter) + ","
            + string.Format("{0:F}", end.X / FeetPerMillimeter) + ","
            + string.Format("{0:F}", end.Y / FeetPerMillimeter) + ","
            + string.Format("{0:F}", (end.Z + dbHeight) / FeetPerMillimeter);
        // Arcs get three more values for the centre, nine in all; other curves stay at six.
        if (curve is Arc)
        {
            IList<XYZ> points = curve.Tessellate();
            if (points.Count > 2)
            {
                // A tessellation point near the middle lies on the arc, so it defines the same
                // circle together with both ends. With two points or fewer, no centre is appended.
                XYZ middle = points[points.Count / 2];
                // dbHeight is added to the centre Z, as for the end points.
                XYZ center = Arc.Create(start, end, middle).Center;
                strInfo += "," + string.Format("{0:F}", center.X / FeetPerMillimeter)
                    + "," + string.Format("{0:F}", center.Y / FeetPerMillimeter)
                    + "," + string.Format("{0:F}", (center.Z + dbHeight) / FeetPerMillimeter);
            }
        }
        return strInfo;
    }

    /// <summary>
    /// Appends the system name of every connector that has one to m_strMEPSystemName, each name
    /// once, separated by ","; nothing here resets it, so the caller must clear it between elements.
    /// </summary>
    protected void SetMEPSystemName(FamilyInstance familyIns)
    {
        if (null == familyIns || null == familyIns.MEPModel || null == familyIns.MEPModel.ConnectorManager)
        {
            return;
        }
        ConnectorSet connectors = familyIns.MEPModel.ConnectorManager.Connectors;
        if (null == connectors || connectors.IsEmpty)
        {
            return;
        }
        ConnectorSetIterator iterator = connectors.ForwardIterator();
        while (iterator.MoveNext())
        {
            Connector connector = iterator.Current as Connector;
            // The duplicate test splits the current list, treating null as empty, so systems A, B,
            // A yield "A,B".
            if (null != connector && null != connector.MEPSystem
                && Array.IndexOf((m_strMEPSystemName ?? "").Split(','), connector.MEPSystem.Name) < 0)
            {
                m_strMEPSystemName += (string.IsNullOrEmpty(m_strMEPSystemName) ? "" : ",") + connector.MEPSystem.Name;
            }
        }
    }

    /// <summary>
    /// Host elements keep their UniqueId. Linked ones are hashed with the document title. If that
    /// hash was already handed out, as when one file is linked twice, it is rehashed with
    /// m_strLinkGuid, or replaced by a random GUID when m_strLinkGuid is empty. Host ids are
    /// recorded but returned unchanged even when repeated.
    /// </summary>
    protected string GetElementGuid(Element eleRvt)
    {
        string strGuid = eleRvt.UniqueId;
        if (eleRvt.Document.IsLinked)
        {
            strGuid = CCommonTools.GetMD5Code(strGuid + eleRvt.Document.Title, false);
            if (m_listCompID.Contains(strGuid))
            {
                if (!string.IsNullOrEmpty(m_strLinkGuid))
                {
                    strGuid = CCommonTools.GetMD5Code(strGuid + m_strLinkGuid, false);
                }
                else
                {
                    strGuid = Guid.NewGuid().ToString();
                }
            }
        }
        if (!m_listCompID.Contains(strGuid))
        {
            m_listCompID.Add(strGuid);
        }
        return strGuid;
    }

    /// <summary>
    /// Only the disposing path calls ReleaseResources; a call with false does nothing here.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // Tells the runtime not to run a finalizer for this object.
        GC.SuppressFinalize(this);
    }
}
