using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;

namespace AppDataMapToRevit.MappingAppData
{
    public partial class CMappingComponentData
    {
        /// <summary>
        /// The current component's frame (ft): origin the centre of its first polyline's extent on the bottom level,
        /// axes those of the model. The family builders take its section in this frame and the instance is placed by it.
        /// </summary>
        internal virtual unsafe Transform GetComponentFrame()
        {
            List<XYZ> listPoints = PolylineToCurves(m_pcurComponent->Data.Polylines[0], m_BotLevel.Elevation).Select(c => c.GetEndPoint(0)).ToList();
            XYZ pMin = new XYZ(listPoints.Min(p => p.X), listPoints.Min(p => p.Y), listPoints.Min(p => p.Z));
            XYZ pMax = new XYZ(listPoints.Max(p => p.X), listPoints.Max(p => p.Y), listPoints.Max(p => p.Z));
            return Transform.CreateTranslation((pMin + pMax) * 0.5);
        }

        internal double GetBaseElevation()
        {
            return m_BotLevel.Elevation;
        }

        // The extrusion vector of the current component in ft.
        protected unsafe XYZ GetExtrusion()
        {
            double[] v = m_pcurComponent->Data.Extrusion;
            return new XYZ(v[0], v[1], v[2]) * 0.0032808398950131;
        }

        // The first polyline of the current component on the bottom level, as one curve array.
        protected unsafe CurveArray GetPlanProfile()
        {
            CurveArray pProfile = new CurveArray();
            foreach (Curve pCurve in PolylineToCurves(m_pcurComponent->Data.Polylines[0], m_BotLevel.Elevation))
            {
                pProfile.Append(pCurve);
            }
            return pProfile;
        }

        /// <summary>
        /// The symbol of the current type (family "family_type", type the template's): the one built earlier in this
        /// import, else a new one from pBuild(family name, type name).
        /// </summary>
        protected unsafe FamilySymbol GetSymbol(Func<string, string, FamilySymbol> pBuild)
        {
            string strKey = GetFamilySymbolKey();
            FamilySymbol pSymbol = GetLoadedSymbol(strKey) as FamilySymbol;
            if (null == pSymbol)
            {
                pSymbol = pBuild(strKey, m_pcurTemplateComponent->Data.Type);
                if (null != pSymbol)
                {
                    AddLoadedSymbol(strKey, pSymbol);
                }
            }
            if (null == pSymbol)
            {
                m_strLogMsg = "未能创建族(" + strKey + ")";
            }
            return pSymbol;
        }

        // Parameters of a placed element (an instance, a floor), as for the other elements the handlers make.
        protected void FinishInstance(Element pElement)
        {
            AddParam(pElement, (BuiltInCategory)pElement.Category.Id.IntegerValue);
            ModifyParamVal(pElement);
            InsertCopyElementId(pElement.Id);
        }
    }
}
