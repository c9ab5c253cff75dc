/*
 * Loads a mapping between Revit component names and LBIM component categories from an XML file
 * once, when the object is constructed, and then answers lookups from it. The constructor runs
 * InitData, which creates empty collections and then parses the file. The "keyword" section fills
 * the per-category keyword records, the sub-category-to-LBIM-type table and the
 * category-to-sub-category table, while the "ConcreteGrade" and "DefaultCG" sections fill the
 * concrete grade data. SplitTJKeywords then turns the raw keyword strings into the nested table
 * that GetRVTCompXLName searches. The getters hand out the internal collections themselves, so any
 * change a caller makes is seen by later calls.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WeltaDor
{
	public class MappingLBIMCompType
	{
		//LBIM 构件类型名差异关键词列表，用于修正Revit与LBIM构件类型名差异
		private List<sLBIMTypeKeywords> m_TJTypeKeywords = null;        

		//LBIM小类关键词映射表： m_TJTypeMatching[LBIM大类名][LBIM小类名][关键词]
		private Dictionary<string, Dictionary<string, List<string>>>m_TJTypeMatching = null;

        //LBIM大类与小类对照表
        private Dictionary<string, List<string>> m_LocalConfigTJCategory;

        //小类名与LBIM构件类型名的对照表
        private Dictionary<string, string> m_TJXLNameToLBIMType;

        //所有混凝土等级的集合
        List<string> m_allConcreteGrade;

        //默认混凝土等级
        Dictionary<string, string> m_TJXLToConcreteGrade;

        public MappingLBIMCompType() {
            InitData();
        }

		/// <summary>
		/// Returns the sub-category under the given main category that owns the first keyword found
		/// as a substring of strKey. It returns an empty string when the matching table was never
		/// built, when the main category is unknown or when nothing matches. For example, with
		/// keywords 框架梁 and 连梁 under one sub-category, the key "KL-连梁300" returns that
		/// sub-category.
		/// </summary>
		public string GetRVTCompXLName(string strDLName, string strKey)
		{//获取配置文件中小类名，通过m_TJTypeMatching与LBIM类型数据匹配
			string strCompXLName = string.Empty;
			
			// This stays null when the config file was not found, because SplitTJKeywords is
			// skipped in that case.
			if (m_TJTypeMatching == null)
				return strCompXLName;
			
			if (!m_TJTypeMatching.ContainsKey(strDLName))
				return strCompXLName;

			foreach (KeyValuePair<string, List<string>> aKVP in m_TJTypeMatching[strDLName])
			{
				foreach (string strKeyword in aKVP.Value)
				{
					// The first hit in enumeration order wins, so an earlier sub-category with an
					// overlapping keyword shadows later ones. A sub-category whose Keywords
					// attribute was empty holds one empty keyword, which Contains matches for
					// every key.
					if (strKey.Contains(strKeyword))
						return aKVP.Key;
				}
			}
		
			return strCompXLName;
		}

		public List<sLBIMTypeKeywords> GetLBIMTypeKeywordsConfig()
		{
			return m_TJTypeKeywords;
		}

        /// <summary>
        /// Returns the stored list itself, or null for an unknown main category.
        /// </summary>
        public List<string> GetConfigXiaoLei(string strDaLeiName)
        {
            if (m_LocalConfigTJCategory.ContainsKey(strDaLeiName))
                return m_LocalConfigTJCategory[strDaLeiName];

            return null;
        }
        
        /// <summary>
        /// A name that is unmapped, null or empty is returned as given, so the caller gets back its
        /// own input instead of an error.
        /// </summary>
        public string GetLBIMTypeName(string strTJXLName)
        {
            if (!String.IsNullOrEmpty(strTJXLName) 
                && m_TJXLNameToLBIMType.ContainsKey(strTJXLName)
                )
            {
                return m_TJXLNameToLBIMType[strTJXLName];
            }

            return strTJXLName;
        }

        public List<string> GetConcreteGradeConfig()
        {
            return m_allConcreteGrade;
        }

        public Dictionary<string,string> GetDefaultCGConfig()
        {
            return m_TJXLToConcreteGrade;
        }

        private void InitData()
        {
            m_TJTypeKeywords = new List<sLBIMTypeKeywords>();
            m_TJXLNameToLBIMType = new Dictionary<string, string>();
            m_LocalConfigTJCategory = new Dictionary<string, List<string>>();
            m_allConcreteGrade = new List<string>();
            m_TJXLToConcreteGrade = new Dictionary<string, string>();

            LoadLBIMTypeMatchConfig();
        }

        private bool LoadLBIMTypeMatchConfig()
        {
            try
            {
                XmlDocument xmlSchemaDoc = new XmlDocument();
                XmlReaderSettings xmlReadSettings = new XmlReaderSettings();
                xmlReadSettings.IgnoreComments = true;

                string dir = Assembly.GetExecutingAssembly().Location;
                // If the assembly is at <folder>\bin\WeltaDor.dll, the file is read from
                // <folder>\bin\.., which is <folder> itself.
                dir = Path.Combine(Path.GetDirectoryName(dir), "..");

                XmlReader reader = XmlReader.Create(Path.Combine(dir, "RevitMapToLBIMConfig.xml"), xmlReadSettings);

                xmlSchemaDoc.Load(reader);

                // The expected layout is Config, then child elements with a Name attribute. Under
                // "keyword" come main-category elements, and under those come sub-category
                // elements with Name, LBIMType and Keywords attributes.
                foreach (XmlNode category in xmlSchemaDoc.SelectSingleNode("Config").ChildNodes)
                {
                    XmlElement categoryElement = (XmlElement)category;
                    string categoryName = categoryElement.GetAttribute("Name").ToString();
                    if (categoryName == "keyword")
                    {
                        //关键词
                        foreach (XmlNode aDaLei in categoryElement.ChildNodes)
                        {
                            XmlElement element = (XmlElement)aDaLei;

                            XmlNodeList ctgNode = element.ChildNodes;
                            string strLBIMDLName = element.GetAttribute("Name").ToString();
                            List<string> aLBIMXLCategory = new List<string>();
                            List<KeyValuePair<string, string>> LBIMTypeKeywords = new List<KeyValuePair<string, string>>();
                            foreach (XmlNode aXLNode in ctgNode)
                            {
                                XmlElement aXLElement = (XmlElement)aXLNode;
                                string strXLName = aXLElement.GetAttribute("Name").ToString();
                                string strLBIMTypeName = aXLElement.GetAttribute("LBIMType").ToString();
                                string strKeywords = aXLElement.GetAttribute("Keywords").ToString();
                                aLBIMXLCategory.Add(strXLName);
                                LBIMTypeKeywords.Add(new KeyValuePair<string, string>(strXLName, strKeywords));

                                // Dictionary.Add throws on a sub-category name that repeats
                                // anywhere in the file, across every main category. Only
                                // FileNotFoundException is caught below, so that exception leaves
                                // the constructor.
                                m_TJXLNameToLBIMType.Add(strXLName, strLBIMTypeName);
                            }
                            sLBIMTypeKeywords LBIMKeys = default(sLBIMTypeKeywords);
                            LBIMKeys.LBIMDLName = strLBIMDLName;
                            LBIMKeys.LBIMXLKeywords = LBIMTypeKeywords;
                            m_TJTypeKeywords.Add(LBIMKeys);

                            //收集LBIM大类到小类对照表
                            m_LocalConfigTJCategory.Add(strLBIMDLName, aLBIMXLCategory);
                        }
                    }
                    else if (categoryName == "ConcreteGrade")
                    {
                        string strConcreteGrade = categoryElement.GetAttribute("Value").ToString();
                        string[] arrayConcreteGrade = strConcreteGrade.Split(new char[]{','});
                        // The list is replaced rather than extended, and the entries are not
                        // trimmed, so "C30, C35" keeps a leading space on " C35".
                        m_allConcreteGrade = arrayConcreteGrade.ToList<String>();
                    }
                    else if (categoryName == "DefaultCG")
                    {
                        foreach (XmlNode aXLNode in categoryElement.ChildNodes)
                        {
                            XmlElement cgElement = (XmlElement)aXLNode;
                            // A repeated Name under DefaultCG throws here in the same way.
                            m_TJXLToConcreteGrade.Add(cgElement.GetAttribute("Name").ToString(),
                                                        cgElement.GetAttribute("DefaultCG").ToString()
                                                    );
                        }
                    }
                }
                reader.Close();
            }
            catch (FileNotFoundException)
            {
                // Only a missing file is handled here. The keyword records are cleared and the
                // method returns before SplitTJKeywords, so m_TJTypeMatching stays null.
                m_TJTypeKeywords.Clear();
                return false;
            }

            //生成大类构件对应小类关键词映射
            SplitTJKeywords();
            return true;
        }

		private void SplitTJKeywords()
		{
			if (m_TJTypeMatching == null)
				m_TJTypeMatching = new Dictionary<string, Dictionary<string, List<string>>>();
			else
				m_TJTypeMatching.Clear();
			
			if (m_TJTypeKeywords == null)
				return;

			foreach (sLBIMTypeKeywords tjTypeKeywords in m_TJTypeKeywords)
			{
				Dictionary < string, List<string>> k2s = new Dictionary<string, List<string>> ();
				foreach(KeyValuePair<string, string>nameKeywords in tjTypeKeywords.LBIMXLKeywords)
				{
					// Spaces are removed before splitting on '、', so "框架梁、 连梁" becomes ["框架梁",
					// "连梁"].
					string[] aKeywordList = nameKeywords.Value.Replace(" ", "").Split(new char[] { '、' });
					k2s.Add(nameKeywords.Key, aKeywordList.ToList<String>());
				}

				m_TJTypeMatching.Add(tjTypeKeywords.LBIMDLName, k2s);
			}
		}
	}
}
