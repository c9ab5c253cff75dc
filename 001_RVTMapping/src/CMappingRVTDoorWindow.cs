/*
 * Checks that a family instance is placed at a point and hosted by a wall, then files it under
 * that wall's UniqueId in the shared host dictionary so it is mapped only after the wall. It also
 * opens an editable copy of the instance's family and makes current the family type whose name
 * matches the symbol's name.
 */
using LBIM.Foundation;
using LBIM.GeometryBasicResource;
using LBIM.GeometryModelResource;
using LBIM.GeometryPrimitiveResource;
using LBIM.NumericResource;
using LBIM.Product;
using LBIM.Service;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System;

namespace RVTMapping
{
    //MappingRVTDoorWindow
    class CMappingRVTDoorWindow : CMappingRVTWallHost
    {
        /// <summary>
        /// Returns true only when the instance has a symbol with a family, a point location with a
        /// non-null point, and a Wall as host. A false result makes CheckRVTHostObject map the
        /// element on its own straight away.
        /// </summary>
        protected override bool IsRVTWallHostValid()
        {
            FamilyInstance pInstance = m_pElement as FamilyInstance;
            // Casting to object makes the test a plain reference comparison, bypassing any
            // overloaded equality operator.
            if (null == (object)pInstance)
                return false;
            FamilySymbol pSymbol = pInstance.Symbol;
            if (null == (object)pSymbol)
                return false;
            if (null == (object)pSymbol.Family)
                return false;
            //添加一个判断是否存在Location这样的验证
            Location pLocation = m_pElement.Location;
            if (null == (object)pLocation)
                return false;
            LocationPoint pPointLoc = pLocation as LocationPoint;
            if (null == (object)pPointLoc)
                return false;
            if (null == (object)pPointLoc.Point)
                return false;

            Element pHost = pInstance.Host;
            if (null == (object)pHost)
                return false;
            Wall pWallHost = (pHost as Wall);
            if (null == (object)pWallHost)
                return false;
            string strHostId = pWallHost.UniqueId;
            ElementId childId = m_pElement.Id;
            // The first child of a wall creates that wall's list; a repeated registration of the
            // same ElementId is ignored, so each child appears once per host.
            if (m_dictHostObject.ContainsKey(strHostId))
            {
                List<ElementId> childs = m_dictHostObject[strHostId];
                if (!childs.Contains(childId))
                {
                    childs.Add(childId);
                }
            }
            else
            {
                List<ElementId> childs = new List<ElementId>();
                m_dictHostObject.Add(strHostId, childs);
                childs.Add(childId);
            }
            return true;
        }

        /// <summary>
        /// Returns null when the symbol is null, the family is not editable, or EditFamily throws
        /// or returns null. If no family type has the symbol's name, the document comes back with
        /// its current type unchanged.
        /// </summary>
        protected Document GetFamilyDoc(FamilySymbol pSymbol)
        {
            if (null == pSymbol)
                return null;
            Family pFamily = pSymbol.Family;
            // 检验族文档是否能读取
            if (false == pFamily.IsEditable)
                return null;
            Document pDoc = null;
            try
            {
                pDoc = CRVTDataManager.GetInstancePtr().GetActDoc().EditFamily(pFamily);
                if (null == pDoc)
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
            string name = pSymbol.Name;
            FamilyTypeSetIterator typeIterator = pDoc.FamilyManager.Types.ForwardIterator();
            typeIterator.Reset();
            while (typeIterator.MoveNext())
            {
                FamilyType type = typeIterator.Current as FamilyType;
                if (null == type)
                    continue;
                if (name == type.Name)
                {
                    // Changing CurrentType modifies the family document, so it needs a
                    // transaction. A failed commit is rolled back, and the document is still
                    // returned.
                    Transaction transaction = new Transaction(pDoc, "Change FamilyType Transaction");
                    try
                    {
                        transaction.Start();
                        try
                        {
                            pDoc.FamilyManager.CurrentType = type;
                            transaction.Commit();
                        }
                        catch (Exception)
                        {
                            transaction.RollBack();
                        }
                    }
                    finally
                    {
                        // Runs in finally, so the transaction is released even when Start throws.
                        transaction.Dispose();
                    }
                    break; //类型已经查找到并且处理过了，直接退出循环
                }
            }
            return pDoc;
        }
    }
}
