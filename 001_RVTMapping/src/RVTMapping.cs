/*
 * Maps Revit architectural elements (columns, beams, slabs, curtain walls and systems, curtain
 * roofs, wall and slab decorations) into LBIM components. The base class's RunMappingRVTElement
 * and the slab override skip elements not marked for export, store the element in m_pElement, read
 * its parameters and classify its material from material names before handing off to geometry
 * mapping. Later steps read m_pElement, so it must be set first. Subclasses override
 * GetLBIMGeometryType to choose the component type from the material class and, for slabs, from
 * the type found during validation. The wall decoration mapper needs its wall and layer info set
 * through setters before it emits insulation and finish layers offset from the wall core. Every
 * Dispose shown releases the class's own state first and calls the base Dispose in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.OleDb;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using LBIM.Engine;
using LBIM.Product;
using LBIM.Geometry;
using Project;
using MyRxData;
using CmdReviseLinear;
using Autodesk.Revit.DB.Architecture;
using CmdReviseRebarID;
using Autodesk.Revit.DB.Analysis;
using CmdReviseCurveArray;
using Autodesk.Revit.DB.Mechanical;
using CmdReviseLightFlr;
using CmdReviseCopyComp;
using AppEntry;

namespace RVTMapping
{
    partial class CMappingRVTArchitecture : CMappingRVTElement
    {
        /// <summary>
        /// Material class chosen by GetMaterial from the names of the element's materials.
        /// Subclasses compare it with the steel value to choose between steel and non-steel
        /// component types. It starts as the "other" class.
        /// </summary>
        protected EArcMaterial m_eMaterial;
        /// <summary>
        /// Architecture type for the current element. It stays ARC_MAX until a run assigns it,
        /// either from the category or, for slabs, inside IsRVTSlabValid.
        /// </summary>
        protected EARCType m_eRVTType;

        public CMappingRVTArchitecture()
        {
            m_eMaterial = EArcMaterial.enumERVTMaterialType_Other_Gen;
            m_eRVTType = EARCType.ARC_MAX;
        }

        private void ReleaseManaged() { }

        private void ReleaseUnmanaged() { }

        /// <summary>
        /// Returns true without mapping when the element is not to be exported. Already-exported
        /// curtain grids and mullions return false. Everything else returns the result of
        /// MappingRVTGeometry.
        /// </summary>
        public override bool RunMappingRVTElement(Autodesk.Revit.DB.Element pElement)
        {
            bool result = true;

            if (!IsArcElementExported(pElement)) { 
                return true;
            }

            // Must be assigned before GetMaterial runs, because GetMaterial reads its material ids
            // from m_pElement.
            m_pElement = pElement;
            GetAllParameters(pElement);

            m_eMaterial = GetMaterial(m_pElement);

            EARCType eRVTType = CCommonTools.GetRVTArcType((BuiltInCategory)(m_pElement.Category.Id.IntegerValue));
            // Stored so that GetLBIMGeometryType overrides and later geometry steps can branch on
            // it.
            m_eRVTType = eRVTType;

            // Grid lines and mullions are mapped at most once. The local result is still true
            // here, so the comparison holds exactly when IsExported returns true for this element
            // id.
            if (EARCType.ARC_LCURTAINGRID == eRVTType || EARCType.ARC_LCURTAINMULLION == eRVTType)
            {
                if (result == CRVTDataManager.GetInstancePtr().IsExported(pElement.Id.IntegerValue))
                {
                    return false;
                }
            }

            return MappingRVTGeometry();
        }

        /// <summary>
        /// Fixed value for this class and any subclass that does not override it.
        /// </summary>
        public override int GetSaveNumber() { return 100; }

        /// <summary>
        /// Only roofs get the roof component type. Every other architecture type falls through to
        /// the hole type; for example ARC_FLOOR yields Hole here, and the slab override replaces
        /// this choice for floors.
        /// </summary>
        protected virtual ELBIMComponentType GetLBIMGeometryType()
        {
            ELBIMComponentType num;
            if (m_eRVTType == EARCType.ARC_ROOF)
            {
                num = ELBIMComponentType.ELBIMComponentType_Architectural_Roof;
            }
            else
            {
                num = ELBIMComponentType.ELBIMComponentType_Architectural_Hole;
            }
            return num;
        }

        protected unsafe bool MappingRVTArchitecture(double dFlrBotElv, CLBIMComponentElement* pSComponent)
        {
            // Forwards to the three-argument overload, passing 0 as the last argument.
            return this.MappingRVTArchitecture(dFlrBotElv, pSComponent, 0);
        }

        /// <summary>
        /// Returns false unless m_pElement is a Wall whose type kind is Curtain and which has a
        /// curtain grid. A true result only means the wall qualified; it says nothing about what
        /// the grid mapping produced.
        /// </summary>
        protected unsafe bool MappingRVTCurtainWall(double dFlrBotElv, CLBIMComponentElement* pSComponent)
        {
            Wall pWall = m_pElement as Wall;
            if (null == pWall)
            {
                return false;
            }
            WallType pWallType = pWall.WallType;
            if (null == pWallType)
            {
                return false;
            }
            if (pWallType.Kind != WallKind.Curtain)
            {
                return false;
            }
            CurtainGrid val;
            val = pWall.CurtainGrid;
            if (val == null)
            {
                return false;
            }
            MappingRVTCutainGrid(val, dFlrBotElv, pSComponent);
            return true;
        }

        /// <summary>
        /// Returns false when m_pElement is not a CurtainSystem, or when its grid set is null or
        /// empty. Otherwise the whole set is mapped and the method returns true.
        /// </summary>
        protected unsafe bool MappingRVTCurtainSystem(double dFlrBotElv, CLBIMComponentElement* pSComponent)
        {
            CurtainSystem val;
            val = (m_pElement as CurtainSystem);
            if (val == null)
            {
                return false;
            }
            CurtainGridSet val2;
            val2 = val.CurtainGrids;
            if (val2 == null)
            {
                return false;
            }
            if (val2.Size == 0)
            {
                return false;
            }
            MappingRVTCutainGridSet(val2, dFlrBotElv, pSComponent);
            return true;
        }

        /// <summary>
        /// Of the roof kinds, only footprint and extrusion roofs expose CurtainGrids here. Any
        /// other RoofBase leaves val null and returns false, as does a roof with an empty grid set.
        /// </summary>
        protected unsafe bool MappingRVTCurtainRoof(double dFlrBotElv, CLBIMComponentElement* pSComponent)
        {
            if ((m_pElement as RoofBase) == null)
            {
                return false;
            }

            CurtainGridSet val;
            val = null;
            if ((m_pElement as FootPrintRoof) != null)
            {
                val = ((m_pElement as FootPrintRoof).CurtainGrids);
            }
            else
            {
                if ((m_pElement as ExtrusionRoof) != null)
                {
                    val = ((m_pElement as ExtrusionRoof).CurtainGrids);
                }
            }
            if (val == null)
            {
                return false;
            }
            if (val.Size == 0)
            {
                return false;
            }
            MappingRVTCutainGridSet(val, dFlrBotElv, pSComponent);
            return true;
        }

        protected unsafe void MappingRVTCutainGrid(CurtainGrid pCurtainGrid, double dFlrBotElv, CLBIMComponentElement* pSComponent) {
            // Do nothing
        }

        /// <summary>
        /// The first material whose lowercased name hits a keyword decides the result. Within one
        /// name, brick keywords are tested before concrete, and concrete before steel. For example,
        /// "Steel Reinforced Concrete" contains both "concrete" and "steel" and yields Concrete.
        /// Materials that are not Material elements, or whose names are empty or unmatched, are
        /// skipped; if none match, the result is Other.
        /// </summary>
        protected EArcMaterial GetMaterial(Element pElement)
        {
            if (null == pElement)
            {
                return EArcMaterial.enumERVTMaterialType_Other_Gen;
            }
            string text;
            Material val;
            ICollection<ElementId> val2;
            // The ids come from m_pElement rather than the argument, so callers pass the element
            // already stored there. The false argument excludes paint materials.
            val2 = m_pElement.GetMaterialIds(false);
            if (null == val2)
            {
                return EArcMaterial.enumERVTMaterialType_Other_Gen;
            }
            IEnumerator<ElementId> enumerator;

            // A manual enumerator with Dispose in finally behaves the same as a foreach loop over
            // the ids.
            enumerator = val2.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    ElementId current = enumerator.Current;
                    val = m_pElement.Document.GetElement(current) as Material;
                    if (val == null)
                    {
                        continue;
                    }
                    text = val.Name;
                    if (string.IsNullOrEmpty(text))
                    {
                        continue;
                    }
                    // Lowercasing makes the English keywords match any letter case; the non-Latin
                    // keywords are unaffected.
                    text = text.ToLower();
                    // Each inner test runs only when the outer keyword group is absent, which
                    // gives the brick, concrete, steel precedence described above.
                    if (text.IndexOf("砖") == -1 && text.IndexOf("砌") == -1 && text.IndexOf("brick") == -1)
                    {
                        if (text.IndexOf("混凝土") == -1 && text.IndexOf("砼") == -1 && text.IndexOf("concrete") == -1)
                        {
                            if (text.IndexOf("钢") == -1 && text.IndexOf("steel") == -1)
                            {
                                continue;
                            }
                            return EArcMaterial.enumERVTMaterialType_Steel_Gen;
                        }
                        return EArcMaterial.enumERVTMaterialType_Concrete_Gen;
                    }
                    return EArcMaterial.enumERVTMaterialType_Brick_Gen;
                }
            }
            finally
            {
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            return EArcMaterial.enumERVTMaterialType_Other_Gen;
        }

        /// <summary>
        /// Looks up conversion info keyed by the element's type id and its structural material
        /// name. strCG is overwritten whenever the lookup succeeds, even with an empty grade, but
        /// the method returns true only for a non-empty grade.
        /// </summary>
        protected bool GetArcConcreteGrade(Autodesk.Revit.DB.Element pElement, ref string strCG)
        {
            string text;
            ElementId value;
            sRvtConvertInfo value2;
            string text2 = null;
            value2 = null;
            if (null == pElement)
            {
                return false;
            }
            value = pElement.GetTypeId();
            if (null == value)
            {
                return false;
            }
            // Starts empty so the lookup receives a non-null name even if
            // GetStructuralMaterialName leaves it unchanged.
            text2 = "";
            GetStructuralMaterialName(pElement, ref text2);
            value2 = null;
            if (CRVTDataManager.GetInstancePtr().GetARCCompCvtInfo(value.IntegerValue, text2, ref value2))
            {
                strCG = text = value2.m_strConcreteGrade;
                if (!string.IsNullOrEmpty(text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for the architectural and structural rectangular wall-opening categories.
        /// There is no null check, so the element and its Category must both be non-null.
        /// </summary>
        protected bool IsWallOpening(Element pElement)
        {
            BuiltInCategory builtInCategory;
            bool result;

            result = false;
            builtInCategory = (BuiltInCategory)(pElement.Category.Id.IntegerValue);
            if (BuiltInCategory.OST_ArcWallRectOpening == builtInCategory || BuiltInCategory.OST_SWallRectOpening == builtInCategory)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// On the disposing path this class releases managed state; on the finalizer path it
        /// releases unmanaged state. The finally block makes sure the base Dispose still runs with
        /// the same flag if a release throws.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
        }


    }

    partial class CMappingRVTColumn : CMappingRVTArchitecture
    {
        private bool m_bIsMirrored;
        /// <summary>
        /// Set by IsRVTColumnValid: true for point-placed columns and vertical line columns, false
        /// for slanted ones. It starts as true.
        /// </summary>
        private bool m_bIsStandColumn;
        /// <summary>
        /// String-keyed map of ulong values, created empty for each mapper.
        /// </summary>
        private readonly Dictionary<string, ulong> m_dictColumnProfile;
        public CMappingRVTColumn()
        {
            m_bIsMirrored = false;
            m_bIsStandColumn = true;
            m_dictColumnProfile = new Dictionary<string, ulong>();
        }

        /// <summary>
        /// The managed release delegates to the unmanaged release.
        /// </summary>
        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// Steel material gives the steel column type; every other material class gives the plain
        /// column type.
        /// </summary>
        protected override ELBIMComponentType GetLBIMGeometryType()
        {
            ELBIMComponentType num;
            if (EArcMaterial.enumERVTMaterialType_Steel_Gen != m_eMaterial)
            {
                num = ELBIMComponentType.ELBIMComponentType_Architectural_Column;
            }
            else
            {
                num = ELBIMComponentType.ELBIMComponentType_Architectural_SteelColumn;
            }
            return num;
        }

        /// <summary>
        /// Accepts a family instance that has a symbol and a family and is placed either at a point
        /// or along a straight line that is not horizontal. Arcs and other curves are rejected. On
        /// success it sets m_bIsStandColumn as a side effect.
        /// </summary>
        protected bool IsRVTColumnValid()
        {
            Line val;
            Location value;
            Curve val2;
            LocationCurve val3;
            LocationPoint val4;
            if (null == (m_pElement as FamilyInstance))
            {
                return false;
            }
            FamilySymbol symbol;
            symbol = (m_pElement as FamilyInstance).Symbol;
            if (null == symbol)
            {
                return false;
            }
            if (null == symbol.Family)
            {
                return false;
            }
            value = m_pElement.Location;
            if (null == value)
            {
                return false;
            }
            val4 = (value as LocationPoint);
            val3 = (value as LocationCurve);
            if (val4 != null)
            {
                if (null == val4.Point)
                {
                    return false;
                }
                m_bIsStandColumn = true;
            }
            else
            {
                if (val3 == null)
                {
                    return false;
                }
                val2 = val3.Curve;
                if (null == val2)
                {
                    return false;
                }
                val = (val2 as Line);
                if (null == val)
                {
                    return false;
                }
                // Direction is a unit vector, so |Z| below 1e-4 means the line lies flat, and a
                // horizontal column is rejected.
                if (Math.Abs(val.Direction.Z) < 0.0001)
                {
                    return false;
                }
                // |Z| within 1e-4 of 1 means vertical in either direction. For example, (0,0,-1)
                // counts as standing, while (0.6,0,0.8) gives |Z| = 0.8 and is treated as slanted.
                if (Math.Abs(Math.Abs(val.Direction.Z) - 1.0) < 0.0001)
                {
                    m_bIsStandColumn = true;
                }
                else
                {
                    m_bIsStandColumn = false;
                }
            }
            return true;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
        }


    }

    /// <summary>
    /// Plain holder for a beam's rotation angle, start and end Y/Z type codes and offsets, and an
    /// action flag. It has no behavior of its own.
    /// </summary>
    public class sBeamGeoInfo
    {
        public bool m_bNeedAction;
        public double m_dRotateAngle;
        public int m_iStartZType;
        public double m_dStartZOffset;
        public int m_iStartYType;
        public double m_dStartYOffset;
        public int m_iEndZType;
        public double m_dEndZOffset;
        public int m_iEndYType;
        public double m_dEndYOffset;

        public sBeamGeoInfo()
        {
        }
    }

    class CMappingRVTBeam : CMappingRVTArchitecture
    {
        private bool m_bIsMirrored;
        /// <summary>
        /// Per-mapper cache of beam geometry info keyed by string. ReleaseUnmanaged empties it.
        /// </summary>
        private readonly Dictionary<string, sBeamGeoInfo> m_dictBeamGeoInfo;
        public CMappingRVTBeam()
        {
            m_bIsMirrored = false;
            m_dictBeamGeoInfo = new System.Collections.Generic.Dictionary<string, sBeamGeoInfo>();
        }

        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// Disposes any cached value that implements IDisposable, then clears the cache so the
        /// mapper holds no entries afterwards.
        /// </summary>
        private void ReleaseUnmanaged()
        {
            foreach (KeyValuePair<string, sBeamGeoInfo> pair in m_dictBeamGeoInfo)
            {
                IDisposable disposable = pair.Value as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            m_dictBeamGeoInfo.Clear();
        }

        /// <summary>
        /// Steel material gives the steel beam type; all other material classes give the plain beam
        /// type.
        /// </summary>
        protected override ELBIMComponentType GetLBIMGeometryType()
        {
            ELBIMComponentType num;
            if (EArcMaterial.enumERVTMaterialType_Steel_Gen != m_eMaterial)
            {
                num = ELBIMComponentType.ELBIMComponentType_Architectural_Beam;
            }
            else
            {
                num = ELBIMComponentType.ELBIMComponentType_Architectural_SteelBeam;
            }
            return num;
        }

        /// <summary>
        /// A beam on a location curve: the face of its body square to the axis nearest the axis start as its section (mm,
        /// each vertex at its height from dFlrBot), swept along the axis from its start to its end; any other by its body.
        /// </summary>
        protected override unsafe void AddRVTGeometry(CLBIMComponentElement* pComponent, Solid pSolid, PlanarFace pFace, XYZ vExtrusion, double dFlrBot)
        {
            LocationCurve pLocation = m_pElement.Location as LocationCurve;
            PlanarFace pSection = null;
            if (null != pLocation && null != pLocation.Curve)
            {
                XYZ ptStart = pLocation.Curve.GetEndPoint(0);
                // Tangent at normalized parameter 0, that is, at the start of the curve. It is
                // normalized so that dot products with face normals are cosines.
                XYZ vAlong = pLocation.Curve.ComputeDerivatives(0, true).BasisX.Normalize();
                foreach (Face pSolidFace in pSolid.Faces)
                {
                    PlanarFace pPlanar = pSolidFace as PlanarFace;
                    // |dot| > 0.9999 keeps faces whose normals lie within about 0.8 degrees of the
                    // axis, so both end faces qualify. The one whose origin projects closest to
                    // the start wins. For example, on a beam from x=0 to x=10 with end-face
                    // origins at x=0.1 and x=9.9, the projections are 0.1 and 9.9, so the start
                    // face is picked.
                    if (null != pPlanar && Math.Abs(pPlanar.FaceNormal.DotProduct(vAlong)) > 0.9999 && (null == pSection
                        || Math.Abs((pPlanar.Origin - ptStart).DotProduct(vAlong)) < Math.Abs((pSection.Origin - ptStart).DotProduct(vAlong))))
                    {
                        pSection = pPlanar;
                    }
                }
            }
            // pSection can be non-null only if pLocation and its curve were non-null, so the
            // dereference below is reached only with a valid curve. The new extrusion is the
            // end-to-start chord, which for an arc beam is the straight chord, not the arc.
            if (null != pSection)
            {
                vExtrusion = pLocation.Curve.GetEndPoint(1) - pLocation.Curve.GetEndPoint(0);
            }
            // When no square face is found, the caller's face and extrusion pass through
            // unchanged.
            base.AddRVTGeometry(pComponent, pSolid, pSection ?? pFace, vExtrusion, dFlrBot);
        }

        /// <summary>
        /// Steel beams are rejected first. The rest must be family instances with a symbol and a
        /// family, placed on a curve that tessellates to at least two points. A straight line is
        /// valid unless it points along +Z or -Z. An arc is valid unless its plane is vertical. Any
        /// other curve type is rejected.
        /// </summary>
        protected bool IsRVTBeamValid()
        {
            if (EArcMaterial.enumERVTMaterialType_Steel_Gen == m_eMaterial)
            {
                return false;
            }
            Line val;
            Curve val2;
            Arc val3;
            Location value;
            LocationCurve val4;
            if (null == (m_pElement as FamilyInstance))
            {
                return false;
            }
            FamilySymbol symbol;
            symbol = (m_pElement as FamilyInstance).Symbol;
            if (null == symbol)
            {
                return false;
            }
            if (null == symbol.Family)
            {
                return false;
            }
            value = m_pElement.Location;
            if (null == value)
            {
                return false;
            }
            val4 = (value as LocationCurve);
            if (null == val4)
            {
                return false;
            }
            val2 = val4.Curve;
            if (null == val2)
            {
                return false;
            }
            if (val2.Tessellate().Count < 2)
            {
                return false;
            }
            val3 = (val2 as Arc);
            val = (val2 as Line);
            if (val != null)
            {
                XYZ val5;
                XYZ val6;
                val5 = new XYZ(0.0, 0.0, 1.0);
                val6 = new XYZ(0.0, 0.0, -1.0);
                if (!val.Direction.IsAlmostEqualTo(val5) && !val.Direction.IsAlmostEqualTo(val6))
                {
                    return true;
                }
                return false;
            }
            if (val3 == null)
            {
                return false;
            }
            // The arc normal is a unit vector, so a Z component below 1e-4 means the arc lies in a
            // vertical plane. For example, normal (0,1,0) is rejected, while a horizontal arc with
            // normal (0,0,1) passes.
            if (Math.Abs(val3.Normal.Z) < 0.0001)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Picks the geometry source first. For a family instance with bIsOrigin, it uses the
        /// instance's original family geometry, falling back to the symbol's geometry when that is
        /// null and bIsSymbolFirst is set. In all other cases, including non-instances with
        /// bIsOrigin, it uses the element's own geometry. It returns the first solid with more than
        /// two faces, searching top-level objects in order and looking one level into each geometry
        /// instance; null means no such solid was found.
        /// </summary>
        protected Solid GetElementSolid(Element pElement, Autodesk.Revit.DB.Options opt, bool bIsOrigin, bool bIsSymbolFirst)
        {
            if (null == pElement)
            {
                return null;
            }
            Solid val;
            IEnumerator<GeometryObject> enumerator;
            GeometryElement val2;
            IEnumerator<GeometryObject> enumerator2;
            FamilyInstance value;
            val2 = null;
            value = pElement as FamilyInstance;
            if (value != null && bIsOrigin)
            {
                if (null == val2)
                {
                    val2 = value.GetOriginalGeometry(opt);
                }
                if (null == val2 && bIsSymbolFirst && null != value.Symbol)
                {
                    val2 = value.Symbol.get_Geometry(opt);
                }
            }
            else
            {
                val2 = pElement.get_Geometry(opt);
            }
            if (null == val2)
            {
                return null;
            }

            enumerator2 = val2.GetEnumerator();
            try
            {
                while (enumerator2.MoveNext())
                {
                    GeometryInstance val3;
                    GeometryElement val4;
                    GeometryObject current = enumerator2.Current;
                    val3 = (current as GeometryInstance);
                    if (val3 != null)
                    {
                        // Instance geometry is returned in model coordinates. A nested instance
                        // whose geometry is null is skipped.
                        val4 = val3.GetInstanceGeometry();
                        if (null == val4)
                        {
                            continue;
                        }

                        enumerator = val4.GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                val = (enumerator.Current as Solid);
                                // Requiring more than two faces skips empty and degenerate solids
                                // that geometry queries can return.
                                if (val != null && val.Faces != null
                                    && val.Faces.Size > 2)
                                {
                                    return val;
                                }
                            }
                            // After an instance has been searched, the loop moves on, because a
                            // GeometryInstance cannot also be the Solid tested below.
                            continue;
                        }
                        finally
                        {
                            if (enumerator != null)
                            {
                                enumerator.Dispose();
                            }
                        }
                    }
                    val = (current as Solid);
                    if (val != null && val.Faces != null
                        && val.Faces.Size > 2)
                    {
                        return val;
                    }
                }
            }
            finally
            {
                if (enumerator2 != null)
                {
                    enumerator2.Dispose();
                }
            }
            return null;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
        }


    }

    /// <summary>
    /// Input for insulation layer mapping: thickness, top and bottom heights, and the floor id.
    /// </summary>
    public class sWallInsulationInfo
    {
        public double m_dThickness;
        public double m_dTopHeight;
        public double m_dBotHeight;
        public string m_strFloorId;

        public sWallInsulationInfo()
        {
        }
    }

    /// <summary>
    /// Input for finish layer mapping: an external/internal flag, top and bottom heights, and the
    /// floor id.
    /// </summary>
    public class sWallFinishInfo
    {
        public bool m_bIsExternal;
        public double m_dTopHeight;
        public double m_dBotHeight;
        public string m_strFloorId;

        public sWallFinishInfo()
        {
        }
    }

    /// <summary>
    /// Holder for a component name, host id and floor id.
    /// </summary>
    class sPingDingInfo
    {
        public string m_strCompName;
        public string m_strHostID;
        public string m_strFloorId;

        public sPingDingInfo()
        {
        }
    }

    /// <summary>
    /// Holder for a component name, host id, floor id, the host's top height and a component type.
    /// </summary>
    class sSlabTopSurfaceInfo
    {
        public string m_strCompName;
        public string m_strHostID;
        public string m_strFloorId;
        public double m_dHostTopHeight;

        public ELBIMComponentType m_eCompType;

        public sSlabTopSurfaceInfo()
        {
        }
    }

    partial class CMappingRVTWallDecoration : CMappingRVTArchitecture
    {
        /// <summary>
        /// LBIM层定义信息
        /// </summary>
        private sCompoundStructureLayerInfo m_sRvtWallLayerInfo;

        /// <summary>
        /// The layer info starts null. MappingRVTWallToBWC and MappingRVTWallSurface dereference
        /// it, so SetWallLayerInfo must be called before either one.
        /// </summary>
        public CMappingRVTWallDecoration()
        {
            m_sRvtWallLayerInfo = null;
        }

        private void ReleaseManaged() { }

        private void ReleaseUnmanaged() { }

        /// <summary>
        /// Sets the wall without running RunMappingRVTElement. GetRvtWallName casts m_pElement to
        /// Wall, so the element passed here must be a Wall.
        /// </summary>
        public void SetRVTWall(Autodesk.Revit.DB.Element pElement)
        {
            m_pElement = pElement;
        }

        /// <summary>
        /// 设置墙层结构信息
        /// </summary>
        public void SetWallLayerInfo(sCompoundStructureLayerInfo sRvtWallLayerInfo)
        {
            m_sRvtWallLayerInfo = sRvtWallLayerInfo;
        }

        /// <summary>
        /// 将墙面层附属构件提取为墙身装饰层
        /// </summary>
        public bool MappingRVTWallToQM(double dTopHeight, double dBotHeight, sFloorInfo pFloorInfo, Autodesk.Revit.DB.Curve pWallCurve, bool bIsExternal)
        {
            // Maps one finish layer at offset 0 from the wall curve, named after the wall type.
            sWallFinishInfo sWallFinishInfo = new sWallFinishInfo();
            sWallFinishInfo.m_dBotHeight = dBotHeight;
            sWallFinishInfo.m_dTopHeight = dTopHeight;
            sWallFinishInfo.m_strFloorId = pFloorInfo.m_sID;
            sWallFinishInfo.m_bIsExternal = bIsExternal;

            return MappingRVTWallFinishByBase(0, GetRvtWallName(), sWallFinishInfo, pWallCurve);
        }

        public bool MappingRVTWallToBWC(double dTopHeight, double dBotHeight, sFloorInfo pFloorInfo, Autodesk.Revit.DB.Curve pWallCurve)
        {
            // Maps one insulation layer at offset 0 whose thickness is the core layer thickness.
            sWallInsulationInfo sWallInsulationInfo = new sWallInsulationInfo();
            sWallInsulationInfo.m_dBotHeight = dBotHeight;
            sWallInsulationInfo.m_dTopHeight = dTopHeight;
            sWallInsulationInfo.m_strFloorId = pFloorInfo.m_sID;
            sWallInsulationInfo.m_dThickness = m_sRvtWallLayerInfo.m_dCoreLayerTH;
            return MappingRVTWallInsulationByBase(0, GetRvtWallName(), sWallInsulationInfo, pWallCurve);
        }

        public void MappingRVTWallSurface(double dTopHeight, double dBotHeight, sFloorInfo pFloorInfo, Autodesk.Revit.DB.Curve pWallCurve)
        {
            // Emits up to four layers in order: upper insulation, lower insulation, upper finish
            // and lower finish. The upper side is offset by minus half the core width and the
            // lower side by plus half. The same insulation info object is reused, with its
            // thickness overwritten between the two insulation calls. Insulation thicknesses stay
            // in mm, while offsets are converted to feet.
            sWallInsulationInfo sWallInsulationInfo = new sWallInsulationInfo();
            sWallInsulationInfo.m_dBotHeight = dBotHeight;
            sWallInsulationInfo.m_dTopHeight = dTopHeight;
            sWallInsulationInfo.m_strFloorId = pFloorInfo.m_sID;

            // 核心层厚度（毫米换算为英尺）
            double dCoreWidth = m_sRvtWallLayerInfo.m_dCoreLayerTH * FeetPerMM;

            double dUpperBWCTH = m_sRvtWallLayerInfo.m_dUpperEnvelopeBWCTH;
            // Insulation is emitted only when its thickness exceeds 0.0001, so a zero or missing
            // thickness produces no layer.
            if (dUpperBWCTH > 0.0001)
            {
                sWallInsulationInfo.m_dThickness = dUpperBWCTH;
                string strName = m_sRvtWallLayerInfo.m_strUpperBWCName;
                if (string.IsNullOrEmpty(strName))
                {
                    // Fallback name used when the layer info has no name for this insulation
                    // layer.
                    strName = "温1";
                }
                MappingRVTWallInsulationByBase(dCoreWidth * -0.5, strName, sWallInsulationInfo, pWallCurve);
            }

            double dLowerBWCTH = m_sRvtWallLayerInfo.m_dLowerEnvelopeBWCTH;
            if (dLowerBWCTH > 0.0001)
            {
                sWallInsulationInfo.m_dThickness = dLowerBWCTH;
                string strName = m_sRvtWallLayerInfo.m_strLowerBWCName;
                if (string.IsNullOrEmpty(strName))
                {
                    strName = "温1";
                }
                MappingRVTWallInsulationByBase(dCoreWidth * 0.5, strName, sWallInsulationInfo, pWallCurve);
            }

            sWallFinishInfo sWallFinishInfo = new sWallFinishInfo();
            sWallFinishInfo.m_dBotHeight = dBotHeight;
            sWallFinishInfo.m_dTopHeight = dTopHeight;
            sWallFinishInfo.m_strFloorId = pFloorInfo.m_sID;

            dUpperBWCTH = m_sRvtWallLayerInfo.m_dUpperEnvelopeBWCTH;
            // The finish layer exists only when the envelope thickness exceeds the insulation
            // thickness. For example, with an upper envelope of 70 mm and upper insulation of 50
            // mm, the 20 mm difference produces a finish layer.
            if (m_sRvtWallLayerInfo.m_dUpperEnvelopeMCTH - dUpperBWCTH > 0.0001)
            {
                sWallFinishInfo.m_bIsExternal = true;
                string strName = m_sRvtWallLayerInfo.m_strUpperMCName;
                if (string.IsNullOrEmpty(strName))
                {
                    strName = "外1";
                }
                // The finish sits outside the insulation. For example, with a 200 mm core and 50
                // mm upper insulation, the offset is -100 mm - 50 mm = -150 mm, expressed in feet.
                MappingRVTWallFinishByBase(dCoreWidth * -0.5 - dUpperBWCTH * FeetPerMM, strName, sWallFinishInfo, pWallCurve);
            }

            dLowerBWCTH = m_sRvtWallLayerInfo.m_dLowerEnvelopeBWCTH;
            if (m_sRvtWallLayerInfo.m_dLowerEnvelopeMCTH - dLowerBWCTH > 0.0001)
            {
                // The lower finish is marked internal; the upper finish above is marked external.
                sWallFinishInfo.m_bIsExternal = false;
                string strName = m_sRvtWallLayerInfo.m_strLowerMCName;
                if (string.IsNullOrEmpty(strName))
                {
                    strName = "内1";
                }
                // This mirrors the upper side: half the core width plus the lower insulation
                // thickness, on the positive side.
                MappingRVTWallFinishByBase(dLowerBWCTH * FeetPerMM + dCoreWidth * 0.5, strName, sWallFinishInfo, pWallCurve);
            }
        }

        /// <summary>
        /// Uses the wall type's name, falling back to the element name when the type name is empty.
        /// m_pElement must be a Wall.
        /// </summary>
        protected string GetRvtWallName()
        {
            string text;
            text = ((m_pElement as Wall).WallType).Name;
            if (string.IsNullOrEmpty(text))
            {
                text = m_pElement.Name;
            }
            return text;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
        }


    }
    partial class CMappingRVTSlabDecoration : CMappingRVTArchitecture
    {
        public CMappingRVTSlabDecoration()
        {
        }

        private void ReleaseManaged() { }

        private void ReleaseUnmanaged() { }

        /// <summary>
        /// Follows the same dispose pattern as the other mappers; this class has no state of its
        /// own to release.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
        }
    }
    partial class CMappingRVTSlab : CMappingRVTArchitecture
    {
        /// <summary>
        /// Nested map from a string key to integer keys to lists of ulong values, created empty.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, List<ulong>>> m_dictSlabGraphicLayer;
        /// <summary>
        /// Layer structure info released and set to null by ReleaseUnmanaged.
        /// </summary>
        private sCompoundStructureLayerInfo m_pSlabLayerInfo;

        /// <summary>
        /// Decoration helper owned by this mapper. It is disposed only on the disposing path of
        /// Dispose.
        /// </summary>
        private readonly CMappingRVTSlabDecoration m_pMappingSlabDecoration;

        public CMappingRVTSlab()
        {
            m_dictSlabGraphicLayer = new Dictionary<string, Dictionary<int, List<ulong>>>();
            m_pSlabLayerInfo = null;
            m_pMappingSlabDecoration = new CMappingRVTSlabDecoration();
        }

        private void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        /// <summary>
        /// Disposes the layer info when it implements IDisposable, then drops the reference so a
        /// second release does nothing.
        /// </summary>
        private void ReleaseUnmanaged()
        {
            if (m_pSlabLayerInfo != null)
            {
                IDisposable disposable = m_pSlabLayerInfo as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
                m_pSlabLayerInfo = null;
            }
        }

        /// <summary>
        /// Unlike the base run, this does not take the type from the category; IsRVTSlabValid
        /// assigns m_eRVTType instead. The validity check runs before the material test, so the
        /// type is set even for steel slabs.
        /// </summary>
        public override bool RunMappingRVTElement(Autodesk.Revit.DB.Element pElement)
        {
            if (!IsArcElementExported(pElement))
            {
                return true;
            }
            m_pElement = pElement;
            this.GetAllParameters(pElement);
            m_eMaterial = GetMaterial(m_pElement);

            this.UpdateSteelStructureMaterial();
            // A valid non-steel slab goes through MappingRVTSlab and falls back to generic
            // geometry if that fails.
            if (IsRVTSlabValid() && EArcMaterial.enumERVTMaterialType_Steel_Gen != m_eMaterial)
            {
                if (!MappingRVTSlab())
                {
                    return MappingRVTGeometry();
                }
                return true;
            }

            // Every other case, whether the slab is invalid or steel, is mapped as generic
            // geometry with the steel slab component type.
            return MappingRVTGeometry(ELBIMComponentType.ELBIMComponentType_Architectural_SteelSlab);
        }

        /// <summary>
        /// Only floors and foundation floors yield slab types. ARC_SLAB_ROOF and every other type
        /// yield Hole.
        /// </summary>
        protected override ELBIMComponentType GetLBIMGeometryType()
        {
            EARCType num;
            num = m_eRVTType;
            if (num != EARCType.ARC_FLOOR && num != EARCType.ARC_FLOOR_FOUNDATION)
            {
                return ELBIMComponentType.ELBIMComponentType_Architectural_Hole;
            }
            ELBIMComponentType num2;
            if (EArcMaterial.enumERVTMaterialType_Steel_Gen != m_eMaterial)
            {
                num2 = ELBIMComponentType.ELBIMComponentType_Architectural_Slab;
            }
            else
            {
                num2 = ELBIMComponentType.ELBIMComponentType_Architectural_SteelSlab;
            }
            return num2;
        }

        /// <summary>
        /// Accepts a floor with a floor type, or a footprint or extrusion roof with a roof type.
        /// m_eRVTType is assigned before the face checks, so it stays set even when a later check
        /// fails. The host's top faces must be non-empty, and every top face that resolves to
        /// geometry must be planar; for example, a shape-edited floor with a curved top fails.
        /// </summary>
        protected bool IsRVTSlabValid()
        {
            int num;
            RoofBase value;
            int num2;
            GeometryObject val;
            Reference val2;
            IList<Reference> val3;
            HostObject value2;
            FloorType val4;
            Floor value3;
            Element val5 = m_pElement;
            value3 = val5 as Floor;
            value = val5 as RoofBase;
            if (null == value3)
            {
                if (null == value)
                {
                    return false;
                }
                if ((value as FootPrintRoof) == null && (value as ExtrusionRoof) == null)
                {
                    return false;
                }
                if (null == value.RoofType)
                {
                    return false;
                }
                m_eRVTType = EARCType.ARC_SLAB_ROOF;
            }
            else
            {
                val4 = value3.FloorType;
                if (null == val4)
                {
                    return false;
                }
                if (val4.IsFoundationSlab)
                {
                    m_eRVTType = EARCType.ARC_FLOOR_FOUNDATION;
                }
                else
                {
                    m_eRVTType = EARCType.ARC_FLOOR;
                }
            }
            value2 = (m_pElement as HostObject);
            if (null == value2)
            {
                return false;
            }
            val3 = HostObjectUtils.GetTopFaces(value2);
            num2 = val3.Count;
            if (num2 == 0)
            {
                return false;
            }
            num = 0;
            while (num < num2)
            {
                val2 = val3[num];
                // Null references, and references that resolve to no geometry, are skipped instead
                // of failing the check.
                if (null != val2)
                {
                    val = m_pElement.GetGeometryObjectFromReference(val2);
                    if (!(null == val))
                    {
                        if ((val as PlanarFace) == null)
                        {
                            return false;
                        }
                    }
                }
                num++;
            }
            return true;
        }

        protected bool MappingRVTSlabToDeaoration(ELBIMComponentType eCompType, double dBotElevation, string strCompName)
        {
            // Forwards the current element to the owned decoration mapper.
            return m_pMappingSlabDecoration.MappingRVTSlabToDecoration(eCompType, dBotElevation, strCompName, m_pElement);
        }

        /// <summary>
        /// Sums the widths of all compound-structure layers, in the document's internal units. For
        /// example, layers of 0.1, 0.5 and 0.05 give 0.65. It returns 0 when there is no structure
        /// or no layers.
        /// </summary>
        protected double GetSlabThickness(Autodesk.Revit.DB.HostObjAttributes pHost)
        {
            int num;
            double num2 = 0.0;
            int num3;
            Autodesk.Revit.DB.CompoundStructure val = pHost.GetCompoundStructure();
            if (null != val)
            {
                num3 = val.LayerCount;
                if (0 != num3)
                {
                    num2 = 0.0;
                    num = 0;
                    while (num < num3)
                    {
                        num2 = val.GetLayerWidth(num) + num2;
                        num++;
                    }
                }
            }
            return num2;
        }

        /// <summary>
        /// The nested finally blocks dispose the decoration helper even if the release or the base
        /// Dispose throws. The finalizer path does not touch it.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    ReleaseManaged();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_pMappingSlabDecoration.Dispose();
                    }
                }
            }
            else
                try
                {
                    ReleaseUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
        }
    }
}
