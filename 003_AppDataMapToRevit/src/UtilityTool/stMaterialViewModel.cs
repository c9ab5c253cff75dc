/*
 * Plain holder for one material's display data: name, class, transparency, red, green and blue
 * values, cut and surface patterns, and asset name.
 */
using System;

using Autodesk.Revit.DB;

namespace AppDataMapToRevit.UtilityTool
{
	public class stMaterialViewModel
	{
		public stMaterialViewModel()
		{
			// Strings start empty and the numeric fields start at 0.
			String strRemark = "";
			m_strName = strRemark;
			m_strMaterialClass = strRemark;
			m_strTransparency = 0;
			m_strRed = 0;
			m_strGreen = 0;
			m_strBlue = 0;
			m_strCutPattern = strRemark;
			m_strSurfacePattern = strRemark;
			m_strAssetName = strRemark;
		}
		public string m_strName;
		public string m_strMaterialClass;
		public int m_strTransparency;
		public int m_strRed;
		public int m_strGreen;
		public int m_strBlue;
		public string m_strCutPattern;
		public string m_strSurfacePattern;

		public string m_strAssetName;
	}
}
