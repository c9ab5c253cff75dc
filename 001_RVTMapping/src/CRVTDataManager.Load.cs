using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Autodesk.Revit.DB;

namespace RVTMapping
{
    // 标高视口与XML数据表（RevitComponent.xml、RevitAttribute.xml，位于插件目录下的RVTMapping文件夹）
    public partial class CRVTDataManager
    {
        /// <summary>The floor plans of the document by the elevation of their level; the first plan of a level wins.</summary>
        private void InitFloorPlan()
        {
            m_listViewPlan.Clear();
            using (FilteredElementCollector collector = new FilteredElementCollector(m_pRVTActDoc))
            {
                foreach (Element pElement in collector.OfClass(typeof(ViewPlan)).ToElements())
                {
                    ViewPlan pPlan = pElement as ViewPlan;
                    if (null != pPlan && !pPlan.IsTemplate && null != pPlan.GenLevel && !m_listViewPlan.ContainsKey(pPlan.GenLevel.Elevation))
                    {
                        m_listViewPlan.Add(pPlan.GenLevel.Elevation, pPlan);
                    }
                }
            }
        }

        /// <summary>Nothing in the model is changed before an LBD export is mapped.</summary>
        private void PreTransaction()
        {
        }

        private static string GetXMLPath(string strName)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(CRVTDataManager).Assembly.Location), "RVTMapping", strName);
        }

        /// <summary>
        /// RevitComponent.xml: the category tables (Item Key = type number, Category = Revit category id) under
        /// ARCCategory and MEPCategory, and the element ids under Deduction and DeductGenericModel (Item Id).
        /// </summary>
        private void InitLoadXMLRevitComponent()
        {
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(GetXMLPath("RevitComponent.xml"));
            }
            catch (Exception)
            {
                return;
            }
            ReadCategoryTable(xml.SelectNodes("/RevitComponent/ARCCategory/Item"), m_dictXMLARCCategoryEnum);
            ReadCategoryTable(xml.SelectNodes("/RevitComponent/MEPCategory/Item"), m_dictXMLMEPCategoryEnum);
            foreach (XmlElement item in xml.SelectNodes("/RevitComponent/Deduction/Item"))
            {
                m_listDeductionID.Add(item.GetAttribute("Id"));
            }
            foreach (XmlElement item in xml.SelectNodes("/RevitComponent/DeductGenericModel/Item"))
            {
                m_listDeductGenModel.Add(item.GetAttribute("Id"));
            }
        }

        private static void ReadCategoryTable(XmlNodeList listItems, Dictionary<int, int> dictTable)
        {
            foreach (XmlElement item in listItems)
            {
                dictTable[int.Parse(item.GetAttribute("Key"))] = int.Parse(item.GetAttribute("Category"));
            }
        }

        /// <summary>
        /// RevitAttribute.xml: per Revit category (Category = id, -1 for every category) its attributes (Attribute with
        /// Enum, Name, CName, Mark, Unit, Calculate, Editable, Value, RevitName, Concrete). False when it cannot be read.
        /// </summary>
        private bool InitLoadXMLRevitAttribute()
        {
            XmlDocument xml = new XmlDocument();
            try
            {
                xml.Load(GetXMLPath("RevitAttribute.xml"));
            }
            catch (Exception)
            {
                return false;
            }
            foreach (XmlElement category in xml.SelectNodes("/RevitAttribute/Category"))
            {
                List<sArcAttribute> listAttribute = new List<sArcAttribute>();
                foreach (XmlElement item in category.SelectNodes("Attribute"))
                {
                    sArcAttribute pAttribute = new sArcAttribute();
                    pAttribute.m_nAttEnum = int.Parse(item.GetAttribute("Enum"));
                    pAttribute.m_strAttName = item.GetAttribute("Name");
                    pAttribute.m_strCName = item.GetAttribute("CName");
                    pAttribute.m_strMark = item.GetAttribute("Mark");
                    pAttribute.m_strUnit = item.GetAttribute("Unit");
                    pAttribute.m_strbCalculateFlag = item.GetAttribute("Calculate");
                    pAttribute.m_strbEditableFlag = item.GetAttribute("Editable");
                    pAttribute.m_strVal = item.GetAttribute("Value");
                    pAttribute.m_strRevitAttName = item.GetAttribute("RevitName");
                    pAttribute.m_bConcreteAtt = "1" == item.GetAttribute("Concrete");
                    listAttribute.Add(pAttribute);
                }
                m_dictArcAttribute[int.Parse(category.GetAttribute("Id"))] = listAttribute;
            }
            return true;
        }

        private void ReleaseXMLData()
        {
            m_dictArcAttribute.Clear();
            m_dictXMLARCCategoryEnum.Clear();
            m_dictXMLMEPCategoryEnum.Clear();
        }
    }
}
