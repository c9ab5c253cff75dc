/*
 * Sets up the fitting families that Revit uses when routing ducts, pipes and cable trays of a
 * given curve type. Fitting symbols are looked up by integer code in m_mapFittingSymbols through
 * FindFittingSymbol. Ducts and pipes get their symbols as routing preference rules, while cable
 * trays get them written into built-in fitting parameters. Each ModifyConnect method makes its
 * edits inside its own SubTransaction and rolls it back on any exception, so a failure leaves the
 * type as it was. The class is a lazily created shared instance whose name map is cleared when it
 * is disposed.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentMEPCurve : CMappingComponentData
    {
        private CMappingComponentMEPCurve() { }
        private static CMappingComponentMEPCurve m_pMappingComponentMEPCurve = null;
        /// <summary>
        /// Maps a string key to a Revit element id; it is emptied on both dispose paths, so a
        /// released instance holds no ids.
        /// </summary>
        private readonly Dictionary<String, ElementId> m_mapRvtMEPCurve = new Dictionary<string, ElementId>();
        /// <summary>
        /// Fitting symbols keyed by integer code: 0–7 for ducts, 100–104 for pipes and 200–213 for
        /// cable trays, as read by the ModifyConnect methods.
        /// </summary>
        private readonly Dictionary<Int32, FamilySymbol> m_mapFittingSymbols = new Dictionary<Int32, FamilySymbol>();

        #region
        private void OnDispose()
        {
            m_mapRvtMEPCurve.Clear();
        }
        private void OnFinalize()
        {
            m_mapRvtMEPCurve.Clear();
        }
        /// <summary>
        /// The base Dispose runs in finally, so it happens on both paths even if clearing the map
        /// throws.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing)
                {
                    OnDispose();
                }
                else
                {
                    OnFinalize();
                }
            }
            finally
            {
                base.Dispose(bDisposing);
            }
        }
        public static CMappingComponentMEPCurve GetInstance()
        {
            if (null == m_pMappingComponentMEPCurve)
            {
                m_pMappingComponentMEPCurve = new CMappingComponentMEPCurve();
            }
            return m_pMappingComponentMEPCurve;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentMEPCurve)
            {
                (m_pMappingComponentMEPCurve as IDisposable)?.Dispose();
                m_pMappingComponentMEPCurve = null;
            }
        }

        //风管
        private void ModifyConnect_Duct(Element pType, ProfileType profiletype)
        {
            // Only MEPCurveType elements are handled; anything else returns without change.
            MEPCurveType pMepCurveType = pType as MEPCurveType;
            if (pMepCurveType == null)
                return;
            // Round ducts keep their existing routing preferences; only rectangular and oval
            // profiles get fittings assigned below.
            if (profiletype == ProfileType.Round)
                return;

            // Elbow, tee and transition codes depend on the profile: 0, 1 and 3 for rectangular,
            // and 5, 6 and 7 for oval.
            FamilySymbol fsDuctElbow = null;
            if (profiletype == ProfileType.Rectangular)
            {
                fsDuctElbow = FindFittingSymbol(0);
            }
            else if (profiletype == ProfileType.Oval)
            {
                fsDuctElbow = FindFittingSymbol(5);
            }
            FamilySymbol fsDuctTee = null;
            if (profiletype == ProfileType.Rectangular)
            {
                fsDuctTee = FindFittingSymbol(1);
            }
            else if (profiletype == ProfileType.Oval)
            {
                fsDuctTee = FindFittingSymbol(6);
            }
            FamilySymbol fsDuctTrans = null;
            if (profiletype == ProfileType.Rectangular)
            {
                fsDuctTrans = FindFittingSymbol(3);
            }
            else if (profiletype == ProfileType.Oval)
            {
                fsDuctTrans = FindFittingSymbol(7);
            }

            // Codes 2 and 4 are shared by both profiles.
            FamilySymbol fsDuctUnion = FindFittingSymbol(2);
            FamilySymbol fsDuctCross = FindFittingSymbol(4);

            // A SubTransaction can only start while a Transaction is open on the document, so
            // callers must already be inside one.
            using (SubTransaction pSubTransaction = new SubTransaction(UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument()))
            {
                pSubTransaction.Start();
                try
                {
                    RoutingPreferenceManager pRPM = pMepCurveType.RoutingPreferenceManager;
                    // If any lookup returned null, reading Id throws here, inside the try, and the
                    // catch rolls the subtransaction back before any rule is added.
                    RoutingPreferenceRule pRPRDuctElbow = new RoutingPreferenceRule(fsDuctElbow.Id, "弯头");
                    RoutingPreferenceRule pRPRDuctTee = new RoutingPreferenceRule(fsDuctTee.Id, "三通");
                    RoutingPreferenceRule pRPRDuctTrans = new RoutingPreferenceRule(fsDuctTrans.Id, "过渡");
                    RoutingPreferenceRule pRPRDuctUnion = new RoutingPreferenceRule(fsDuctUnion.Id, "四通");
                    RoutingPreferenceRule pRPRDuctCross = new RoutingPreferenceRule(fsDuctCross.Id, "接头");
                    // Without a routing preference manager the rules are built but nothing is
                    // added, and the empty subtransaction still commits.
                    if (pRPM != null)
                    {
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Elbows, pRPRDuctElbow);
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Junctions, pRPRDuctTee);
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Transitions, pRPRDuctTrans);
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Crosses, pRPRDuctUnion);
                        // The rules are added in this order: elbow, tee, transition, union, cross.
                        // The fifth rule goes into the Unions group, as in the pipe version.
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Unions, pRPRDuctCross);
                    }

                    pSubTransaction.Commit();
                }
                catch (Exception)
                {
                    // After rollback the type keeps its previous rules and the method returns
                    // normally, so the caller is not told of the failure.
                    pSubTransaction.RollBack();
                }
            }
        }
        //电缆桥架
        private void ModifyConnect_Cable(Element pType, CableType cableType)
        {
            // Cable trays use built-in fitting parameters on the type rather than routing
            // preference rules.
            MEPCurveType pMepCurveType = pType as MEPCurveType;
            if (pMepCurveType == null)
                return;

            FamilySymbol fsCableTrayElbow;
            FamilySymbol fsCableTrayLCross;
            FamilySymbol fsCableTrayTCross;
            FamilySymbol fsCableTrayTrans;
            FamilySymbol fsCableTrayTee;
            FamilySymbol fsCableTrayCross;
            // Power trays read codes 207–213 and all other cable types read 200–206. Each
            // non-power code is 7 below its power counterpart; for example, the tee is 209 for
            // power and 202 otherwise.
            if (cableType == CableType.Power)
            {
                fsCableTrayCross = FindFittingSymbol(212);
                fsCableTrayElbow = FindFittingSymbol(207);
                fsCableTrayLCross = FindFittingSymbol(210);
                fsCableTrayTCross = FindFittingSymbol(211);
                fsCableTrayTrans = FindFittingSymbol(213);
                fsCableTrayTee = FindFittingSymbol(209);
            }
            else
            {
                fsCableTrayCross = FindFittingSymbol(205);
                fsCableTrayElbow = FindFittingSymbol(200);
                fsCableTrayLCross = FindFittingSymbol(203);
                fsCableTrayTCross = FindFittingSymbol(204);
                fsCableTrayTrans = FindFittingSymbol(206);
                fsCableTrayTee = FindFittingSymbol(202);
            }
            using (SubTransaction pSubTransaction = new SubTransaction(UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument()))
            {
                pSubTransaction.Start();
                try
                {
                    // The elbow symbol fills both the A and B slots. A missing parameter or a null
                    // symbol throws here, and the catch undoes every Set already made.
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_A_PARAM).Set(fsCableTrayElbow.Id);
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_B_PARAM).Set(fsCableTrayElbow.Id);
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_E_PARAM).Set(fsCableTrayTrans.Id);
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_G_PARAM).Set(fsCableTrayTee.Id);
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_D_PARAM).Set(fsCableTrayTCross.Id);
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_H_PARAM).Set(fsCableTrayCross.Id);
                    pMepCurveType.get_Parameter(BuiltInParameter.RBS_CABLETRAY_CROSSPIECETYPE_C_PARAM).Set(fsCableTrayLCross.Id);

                    pSubTransaction.Commit();
                }
                catch (Exception)
                {
                    pSubTransaction.RollBack();
                }
            }
        }
        //管道
        private void ModifyConnect_Pipe(Element pType)
        {
            // Pipes use one fixed set of codes, 100–104, with no dependence on profile.
            MEPCurveType pMepCurveType = pType as MEPCurveType;
            if (pMepCurveType == null)
                return;

            FamilySymbol fsPipeElbow = FindFittingSymbol(100);
            FamilySymbol fsPipeTee = FindFittingSymbol(101);
            FamilySymbol fsPipeTrans = FindFittingSymbol(103);
            FamilySymbol fsPipeUnion = FindFittingSymbol(102);
            FamilySymbol fsPipeCross = FindFittingSymbol(104);

            using (SubTransaction pSubTransaction = new SubTransaction(UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument()))
            {
                pSubTransaction.Start();
                try
                {
                    // Rules go into the same groups in the same order as for ducts; a null symbol
                    // from FindFittingSymbol throws on Id and rolls back.
                    RoutingPreferenceManager pRPM = pMepCurveType.RoutingPreferenceManager;
                    RoutingPreferenceRule pRPRPipeElbow = new RoutingPreferenceRule(fsPipeElbow.Id, "弯头");
                    RoutingPreferenceRule pRPRPipeTee = new RoutingPreferenceRule(fsPipeTee.Id, "三通");
                    RoutingPreferenceRule pRPRPipeTrans = new RoutingPreferenceRule(fsPipeTrans.Id, "过渡");
                    RoutingPreferenceRule pRPRPipeUnion = new RoutingPreferenceRule(fsPipeUnion.Id, "四通");
                    RoutingPreferenceRule pRPRPipeCross = new RoutingPreferenceRule(fsPipeCross.Id, "接头");
                    if (pRPM != null)
                    {
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Elbows, pRPRPipeElbow);
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Junctions, pRPRPipeTee);
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Transitions, pRPRPipeTrans);
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Crosses, pRPRPipeUnion);
                        // For pipes the fifth rule goes into the Unions group, as in the duct
                        // version.
                        pRPM.AddRule(RoutingPreferenceRuleGroupType.Unions, pRPRPipeCross);
                    }
                    pSubTransaction.Commit();
                }
                catch (Exception)
                {
                    // Rollback leaves the pipe type as it was, and the method returns without
                    // reporting the failure.
                    pSubTransaction.RollBack();
                }
            }
        }
        /// <summary>
        /// Returns the cached symbol for a code, or null when none is stored under it; callers
        /// dereference the result inside their try blocks.
        /// </summary>
        private FamilySymbol FindFittingSymbol(Int32 nType)
        {
            if (m_mapFittingSymbols.ContainsKey(nType))
            {
                return m_mapFittingSymbols[nType];
            }
            return null;
        }
        #endregion
    }
}
