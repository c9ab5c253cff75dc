/*
 * Decides, per Revit element, whether it is exported, through a lazily created shared instance.
 * Outside civil mode every element passes. In civil mode, the element's type is matched by
 * category, family and type name against the mapping rows to get its selected part, and that
 * part's flag in the export-part dictionary decides the result. The setters store the caller's
 * collections by reference, so the caller's later edits take effect.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using DorneRa;

namespace RVTMappingPDS
{
    public class CivilPartMgr : IDisposable
    {
        /// <summary>
        /// Protected so instances come only from GetInstancePtr or a subclass.
        /// </summary>
        protected CivilPartMgr()
        {
            m_ExportParts = null;
            m_RvtTypeMappedPartInfoList = null;
            m_bCivil = false;
        }

        private static CivilPartMgr m_pCivilPartMgr = null;//CivilPartMgr单例


        private Dictionary<string, bool> m_ExportParts;//需要导出的Level
        private List<RVTCategoryMappedData> m_RvtTypeMappedPartInfoList;//rvt构件类型映射表

        private bool m_bCivil = false;//是否是Civil模式


        public static CivilPartMgr GetInstancePtr()
        {
            if (null == m_pCivilPartMgr)
            {
                m_pCivilPartMgr = new CivilPartMgr();
            }

            return m_pCivilPartMgr;
        }

        public static void ReleaseInstance()
        {
            if (null != m_pCivilPartMgr)
            {
                m_pCivilPartMgr.Dispose();
                m_pCivilPartMgr = null;
            }
        }

        public void SetExportOption(bool bCivil)
        {
            m_bCivil = bCivil;
        }

        public void SetExportPartState(Dictionary<string, bool> exportParts)
        {
            m_ExportParts = exportParts;
        }

        public void SetMappedPartInfo(List<RVTCategoryMappedData> listMappedPartData)
        {
            m_RvtTypeMappedPartInfoList = listMappedPartData;
        }

        public bool IsCivilMode()
        {
            return m_bCivil;
        }

        /// <summary>
        /// A null dictionary or an unknown part yields false.
        /// </summary>
        protected bool IsPartExport(string strPartLevel)
        {
            if (null == m_ExportParts)
            {
                return false;
            }

            bool bRet = false;
            if (!m_ExportParts.TryGetValue(strPartLevel, out bRet))
            {
                return false;
            }

            return bRet;
        }


        /// <summary>
        /// 构件类型映射的部品（类别、族、类型相同的映射项所选部品）；无映射时为"".
        /// </summary>
        public string GetMappedPart(Element pElem)
        {
            // The lookup uses the element's type, not the element itself; an element with no type
            // or no type category maps to "".
            ElementType pType = pElem.Document.GetElement(pElem.GetTypeId()) as ElementType;
            if (null == m_RvtTypeMappedPartInfoList || null == pType || null == pType.Category)
            {
                return "";
            }
            // A null FamilyName is compared as "", and Find returns the first matching row.
            RVTCategoryMappedData data = m_RvtTypeMappedPartInfoList.Find(d => d.CategoryName == pType.Category.Name
                && d.FamilyName == (pType.FamilyName ?? "") && d.ElementTypeName == pType.Name);
            return null == data ? "" : data.SelectedPartNode;
        }

        /// <summary>
        /// 土建模式只导出所映射部品要导出的构件；其他模式全部导出.
        /// </summary>
        public bool IsElementExport(Element pElem)
        {
            // In civil mode, an unmapped element gets "", which exports only if "" is a key set to
            // true.
            return !m_bCivil || IsPartExport(GetMappedPart(pElem));
        }

        /// <summary>
        /// Holds nothing to release, so Dispose leaves all fields as they are.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
