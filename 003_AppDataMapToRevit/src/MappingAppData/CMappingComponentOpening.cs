/*
 * Turns each door or window component into a Revit family instance hosted in its wall, then fixes
 * its orientation and wall cut in a later pass. RunAppDataMapping places each instance and records
 * an stOpeningInfo for it in m_dicOpeningInfo. ModefyInstance then reads every recorded entry,
 * flips the instance to match the stored hand orientation and opening direction, adds void cuts
 * for WindowForDoor components, and empties the map. The class is a singleton, so this map is
 * shared between the placement calls and the later modify pass, and it must be filled before
 * ModefyInstance runs.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using RENLEVO.Product;

namespace AppDataMapToRevit.MappingAppData
{
    /// <summary>
    /// Per-instance data captured at placement and read back by ModefyInstance to orient the
    /// instance and cut its host walls.
    /// </summary>
    class stOpeningInfo : IDisposable
    {
        public Wall m_wall1;
        public Wall m_wall2;
        /// <summary>
        /// Expected hand direction, compared with FamilyInstance.HandOrientation using
        /// IsAlmostEqualTo.
        /// </summary>
        public XYZ m_xyzHandOrientation;
        /// <summary>
        /// Read by ModefyInstance: "1" flips both hand and facing, "2" flips facing only, "3" flips
        /// hand only, and any other value, null included, adds no flip.
        /// </summary>
        public string m_sOpenDirection;
        public int m_iType; //类型：内外墙，防火门等等
        public stOpeningInfo(Wall w1,Wall w2,XYZ Orientation,string sOpenDirection,ELBIMComponentType type)
        {
            m_wall1 = w1;
            m_wall2 = w2;
            m_xyzHandOrientation = Orientation;
            m_sOpenDirection = sOpenDirection;
            m_iType = (int)type;
        }

        public stOpeningInfo()
        {
            m_wall1 = null;
            m_wall2 = null;
            // With no frame given, the expected hand direction defaults to the x axis.
            m_xyzHandOrientation = new XYZ(1.0,0,0);
            m_sOpenDirection = null;
            m_iType = 0;
        }
        #region IDisposable member
        private void DisposeHandOrientation()
        {
            // Disposes the vector only when it implements IDisposable; otherwise nothing is
            // released.
            IDisposable disp = m_xyzHandOrientation as IDisposable;
            if (null != disp)
                disp.Dispose();
        }
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                DisposeHandOrientation();
            }
        }
        #endregion
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }

    //该类是洞口映射类
    class CMappingComponentOpening : CMappingComponentData
    {

        //存放FamilyInstance对应的信息，不能使用id，id在post时会变化，比如在timber窗由panel组成，其中一个panel是由两个子panel组成，保存的时候panel只有一个id，保存之后id会变成两个panel的id。所以需要使用FamilyInstance作为key
        private Dictionary<FamilyInstance, stOpeningInfo> m_dicOpeningInfo = new Dictionary<FamilyInstance, stOpeningInfo>();
        
        static CMappingComponentOpening m_pMappingComponentOpening = null;//单例指针
        private CMappingComponentOpening()
        {
            
        }

        #region IDisposable Members and So on.
        private void ReleaseManagedResources()
        {

        }
        private void ReleaseUnmanagedResources()
        {

        }

        /// <summary>
        /// The release step runs inside try and base.Dispose runs in finally, so the base class is
        /// cleaned up even if that step throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    ReleaseManagedResources();

                }
                finally
                {
                    base.Dispose(true);
                }

            }
            else
            {
                try
                {
                    ReleaseUnmanagedResources();
                }
                finally
                {
                    base.Dispose(false);
                }
               

            }

        }
        #endregion

        /// <summary>
        /// Builds the instance on its first call; after ReleaseInstance, the next call builds a
        /// fresh one with an empty opening map.
        /// </summary>
        public static CMappingComponentOpening GetInstance()//返回单例类指针
        {
            if (null == m_pMappingComponentOpening)
            {
                m_pMappingComponentOpening = new CMappingComponentOpening();
            }
            return m_pMappingComponentOpening;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentOpening)
            {
                IDisposable disp = (IDisposable)m_pMappingComponentOpening;
                if (null != disp)
                    disp.Dispose();
                m_pMappingComponentOpening = null;
            }
        }
       
        /// <summary>
        /// 门窗: a family of its plan outline (CreateBlockSymbol_Polyline; a window when its template's family names
        /// 窗 and not 门) placed in its host wall; the wall, the direction of its outline's first side and its 开启方向
        /// are kept for ModefyInstance.
        /// </summary>
        public override unsafe bool RunAppDataMapping(bool bIsExported)
        {
            if (bIsExported)
                return false;
            LBIMKernel.LbimComponent pData = m_pcurComponent->Data;
            // The host is looked up by the GUID string in pData.Host. A host that is missing or is
            // not a Wall gives null through the "as" cast, which logs the message and stops.
            Wall pWall = CMappingComponentWall.GetInstance().GetRvtWallByGUID(std.NativeString.FromString(pData.Host, pData)) as Wall;
            if (null == pWall)
            {
                m_strLogMsg = "未找到所在墙";
                return false;
            }
            string strFamily = m_pcurTemplateComponent->Data.Family;
            // For example, a family name containing "窗" alone is a window, but one containing both
            // "门" and "窗" is a door. A name containing neither is also a door.
            bool bWindow = strFamily.Contains("窗") && !strFamily.Contains("门");
            FamilySymbol pSymbol = GetSymbol((strFamilyName, strType) => CFamilyMgr.GetInstance().CreateBlockSymbol_Polyline(strFamilyName, strType,
                bWindow ? "窗" : "门", bWindow ? BuiltInCategory.OST_Windows : BuiltInCategory.OST_Doors));
            if (null == pSymbol)
                return false;
            // The origin is the outline's centre and BasisX runs along its first side, as set by
            // the override below.
            Transform pFrame = GetComponentFrame();
            FamilyInstance pInstance = AppDataMapToRevit.UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument().Create.NewFamilyInstance(
                pFrame.Origin, pSymbol, pWall, m_BotLevel, Autodesk.Revit.DB.Structure.StructuralType.NonStructural);
            FinishInstance(pInstance);
            string strOpenDirection;
            pData.Params.TryGetValue("开启方向", out strOpenDirection);
            // Storing BasisX here lets ModefyInstance compare it with the hand orientation Revit
            // gives the new instance. This path leaves the second wall null. The indexer
            // overwrites any earlier entry for the same instance.
            m_dicOpeningInfo[pInstance] = new stOpeningInfo(pWall, null, pFrame.BasisX, strOpenDirection, (ELBIMComponentType)pData.Code);
            return true;
        }

        /// <summary>The outline's frame: x along its first side, y square to it in plan, origin its centre.</summary>
        internal override unsafe Transform GetComponentFrame()
        {
            // Only the first polyline is used, and it needs at least two points.
            List<double[]> listOutline = m_pcurComponent->Data.Polylines[0];
            // The z component is dropped, so the side direction lies in plan even if the outline's
            // points differ in height.
            XYZ pSide = new XYZ(listOutline[1][0] - listOutline[0][0], listOutline[1][1] - listOutline[0][1], 0).Normalize();
            Transform pFrame = base.GetComponentFrame();
            pFrame.BasisX = pSide;
            // Z cross the side turns it 90 degrees counter-clockwise in plan. For example, a side
            // of (1,0,0) gives BasisY (0,1,0), and a side of (0,1,0) gives (-1,0,0).
            pFrame.BasisY = XYZ.BasisZ.CrossProduct(pSide);
            return pFrame;
        }

        public override void ModefyInstance()//更改洞口方向，添加孔
        {
            #region modify the opening's direction
            Document doc = AppDataMapToRevit.UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument();           
             SubTransaction tran = null;
            foreach (KeyValuePair<FamilyInstance, stOpeningInfo> kv in m_dicOpeningInfo)
            {
                 FamilyInstance fi = kv.Key;
                stOpeningInfo stInfo = kv.Value;
                tran = new SubTransaction(doc);
                try
                {
                    tran.Start();
                    try
                    {
                        if (null != fi)
                        {
                            // Flips are toggles, so repeated flips cancel. For example, with a
                            // mismatched orientation and direction "3", facing flips once and hand
                            // flips twice, leaving only facing flipped.
                            if (!fi.HandOrientation.IsAlmostEqualTo(stInfo.m_xyzHandOrientation))
                            {
                                if (fi.CanFlipFacing)
                                    fi.flipFacing();
                                if (fi.CanFlipHand)
                                    fi.flipHand();
                            }
                            if ("1" == stInfo.m_sOpenDirection || "3" == stInfo.m_sOpenDirection)
                            {
                                if (fi.CanFlipHand)
                                    fi.flipHand();
                            }
                            if ("1" == stInfo.m_sOpenDirection || "2" == stInfo.m_sOpenDirection)
                            {
                                if (fi.CanFlipFacing)
                                    fi.flipFacing();
                            }
                        }
                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.RollBack();
                    }

                    // The same sub-transaction is started again so that a failed void cut rolls
                    // back without undoing the flips committed above.
                    tran.Start();
                    try
                    {
                        if ((int)ELBIMComponentType.WindowForDoor == stInfo.m_iType)
                        {


                            //在墙上有洞口，如果是门窗族板件,
                            if (InstanceVoidCutUtils.CanBeCutWithVoid(stInfo.m_wall1))
                                InstanceVoidCutUtils.AddInstanceVoidCut(doc, stInfo.m_wall1, fi);
                            // Entries recorded by RunAppDataMapping have a null second wall.
                            if (InstanceVoidCutUtils.CanBeCutWithVoid(stInfo.m_wall2))
                                InstanceVoidCutUtils.AddInstanceVoidCut(doc, stInfo.m_wall2, fi);

                        }

                        tran.Commit();
                    }
                    catch (Exception)
                    {
                        tran.RollBack();
                    }
                }
                finally
                {
                    tran.Dispose();
                }
            }
           
            #endregion
            // Clearing the map means each instance is processed only once, so this must run after
            // every placement it should cover.
            m_dicOpeningInfo.Clear();
        }
    }
}
