using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.Revit.DB;
using LBIM.Product;

namespace AppDataMapToRevit.MappingAppData
{
    public partial class CMappingComponentData
    {
        //设置当前构件及其类型模板
        public unsafe void SetCurComponent(CLBIMComponentElement* pComponent, CLBIMTemplateComponent* pTemplateComponent)
        {
            m_pcurComponent = pComponent;
            m_pcurTemplateComponent = pTemplateComponent;
            CFamilyMgr.GetInstance().SetCurComponent(this, pComponent, pTemplateComponent);
        }

        /// <summary>
        /// The component's closed polylines (mm, z from the bottom of its floor) swept along its extrusion vector,
        /// as one solid placed on the current bottom level. Null when it has no polyline or no extrusion.
        /// </summary>
        protected unsafe IList<GeometryObject> CreateDirectShape(CLBIMComponentElement* pComponent)
        {
            LBIMKernel.LbimComponent pData = pComponent->Data;
            List<CurveLoop> listLoops = new List<CurveLoop>();
            foreach (List<double[]> pPolyline in pData.Polylines)
            {
                CurveLoop pLoop = new CurveLoop();
                foreach (Curve pCurve in PolylineToCurves(pPolyline, m_BotLevel.Elevation))
                {
                    pLoop.Append(pCurve);
                }
                listLoops.Add(pLoop);
            }
            XYZ pExtrusion = new XYZ(pData.Extrusion[0], pData.Extrusion[1], pData.Extrusion[2]) * 0.0032808398950131;
            if (0 == listLoops.Count || pExtrusion.GetLength() < 1e-9)
            {
                return null;
            }
            Solid pSolid = GeometryCreationUtilities.CreateExtrusionGeometry(listLoops, pExtrusion.Normalize(), pExtrusion.GetLength());
            return new List<GeometryObject> { pSolid };
        }

        /// <summary>
        /// A closed polyline of (x, y, z, bulge) vertices in mm as Revit curves in ft, raised by dBaseZ (ft). A
        /// bulge b on a vertex makes the segment to the next vertex an arc of included angle 4·atan(b),
        /// counter-clockwise for b > 0.
        /// </summary>
        public static List<Curve> PolylineToCurves(List<double[]> pPolyline, double dBaseZ)
        {
            List<Curve> listCurves = new List<Curve>();
            int nCount = pPolyline.Count;
            for (int i = 0; i < nCount; i++)
            {
                double[] v1 = pPolyline[i];
                double[] v2 = pPolyline[(i + 1) % nCount];
                XYZ p1 = new XYZ(v1[0] * 0.0032808398950131, v1[1] * 0.0032808398950131, v1[2] * 0.0032808398950131 + dBaseZ);
                XYZ p2 = new XYZ(v2[0] * 0.0032808398950131, v2[1] * 0.0032808398950131, v2[2] * 0.0032808398950131 + dBaseZ);
                if (p1.IsAlmostEqualTo(p2))
                {
                    continue;
                }
                double dBulge = v1.Length > 3 ? v1[3] : 0;
                if (Math.Abs(dBulge) < 1e-9)
                {
                    listCurves.Add(Line.CreateBound(p1, p2));
                }
                else
                {
                    XYZ d = p2 - p1;
                    XYZ pMid = (p1 + p2) * 0.5 + new XYZ(d.Y, -d.X, 0) * (dBulge * 0.5);
                    listCurves.Add(Arc.Create(p1, p2, pMid));
                }
            }
            return listCurves;
        }

        /// <summary>
        /// Records which LBIM parameters (the template's and the component's) elements of this category carry.
        /// </summary>
        protected unsafe void AddParam(Element pElement, BuiltInCategory pCategory)
        {
            if (null == pElement || m_mapParamAdded.ContainsKey((int)pCategory))
            {
                return;
            }
            List<string> listNames = new List<string>(GetCurParams().Keys);
            m_mapParamAdded[(int)pCategory] = string.Join(";", listNames);
        }

        /// <summary>
        /// Writes the current component's numeric parameters (mm → ft) into the element's parameters of the
        /// same name.
        /// </summary>
        protected void ModifyParamVal(Element pElement)
        {
            Dictionary<string, double> dicParam = new Dictionary<string, double>();
            foreach (KeyValuePair<string, string> kv in GetCurParams())
            {
                double dValue;
                if (double.TryParse(kv.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
                {
                    dicParam[kv.Key] = dValue * 0.0032808398950131;
                }
            }
            ModifyParamVal(pElement, dicParam);
        }

        // The template's parameters, overridden by the component's own.
        private unsafe Dictionary<string, string> GetCurParams()
        {
            Dictionary<string, string> dicParam = new Dictionary<string, string>();
            if (null != m_pcurTemplateComponent)
            {
                foreach (KeyValuePair<string, string> kv in m_pcurTemplateComponent->Data.Params)
                {
                    dicParam[kv.Key] = kv.Value;
                }
            }
            if (null != m_pcurComponent)
            {
                foreach (KeyValuePair<string, string> kv in m_pcurComponent->Data.Params)
                {
                    dicParam[kv.Key] = kv.Value;
                }
            }
            return dicParam;
        }

        /// <summary>
        /// The name of the current type: "family_type" of its template.
        /// </summary>
        protected unsafe string GetFamilySymbolKey()
        {
            LBIMKernel.LbimTemplate pTemplate = m_pcurTemplateComponent->Data;
            return pTemplate.Family + "_" + pTemplate.Type;
        }
    }
}
