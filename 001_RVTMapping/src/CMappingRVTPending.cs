using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using LBIM.GeometryPrimitiveResource;
using LBIM.Product;

namespace RVTMapping
{
    // The category mappers' own mapping steps that are not written yet. Each one maps nothing and says so
    // (false): the callers then fall back to the generic geometry (slab, rail), or leave the element out of
    // the file (curtain grids, wall finishes and insulation, slab decorations, fittings, rebar).

    partial class CMappingRVTArchitecture
    {
        protected unsafe bool MappingRVTArchitecture(double dFlrBotElv, CLBIMComponentElement* pSComponent, int iIndex)
        {
            return false;
        }

        protected unsafe bool MappingRVTCutainGridSet(CurtainGridSet pCurtainGridSet, double dFlrBotElv, CLBIMComponentElement* pSComponent)
        {
            return false;
        }
    }

    partial class CMappingRVTWallDecoration
    {
        protected bool MappingRVTWallFinishByBase(double dOffset, string strName, sWallFinishInfo pFinishInfo, Curve pWallCurve)
        {
            return false;
        }

        protected bool MappingRVTWallInsulationByBase(double dOffset, string strName, sWallInsulationInfo pInsulationInfo, Curve pWallCurve)
        {
            return false;
        }
    }

    partial class CMappingRVTSlabDecoration
    {
        public bool MappingRVTSlabToDecoration(ELBIMComponentType eCompType, double dBotElevation, string strCompName, Element pElement)
        {
            return false;
        }
    }

    partial class CMappingRVTSlab
    {
        protected bool MappingRVTSlab()
        {
            return false;
        }

        // 钢结构材质：not read yet; the material stays as GetMaterial found it.
        protected void UpdateSteelStructureMaterial()
        {
        }
    }

    partial class CMappingRVTRail
    {
        protected bool MappingRVTRail()
        {
            return false;
        }
    }

    partial class CMappingRVTMEPCurve
    {
        protected bool MappingRVTGeometryFitting(Element pElement)
        {
            return false;
        }
    }

    partial class CMappingRVTSteel
    {
        private bool MappingUniformRebar(Rebar pRebar)
        {
            return false;
        }

        private bool MappingVaryingLengthRebar(Rebar pRebar)
        {
            return false;
        }

        private bool MappingRVTRebarInSystem(RebarInSystem pRebarSys)
        {
            return false;
        }
    }
}
