/*
 * Holds small shared helpers: native-string conversion, a first-wins dictionary insert, MD5 text
 * codes, moving curve or solid points into a native shell in millimetres, and a lazily created log
 * that appends timestamped lines to one file in the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Autodesk.Revit.DB;
using LBIM.GeometryModelResource.Model;
using NativeLayouts;

namespace RVTMappingPDS
{
    /// <summary>
    /// 公共工具.
    /// </summary>
    public static class CCommonTools
    {
        public static unsafe string LBIMStringToString(NativeLbimString* pStr)
        {
            return null == pStr ? null : pStr->Value;
        }

        /// <summary>
        /// 添加属性；同名属性保留第一个值.
        /// </summary>
        public static void AddDictionary(ref Dictionary<string, string> dic, string strName, string strValue)
        {
            // A null dictionary, an empty name or an existing key is ignored without error; a null
            // value is stored.
            if (null != dic && !string.IsNullOrEmpty(strName) && !dic.ContainsKey(strName))
            {
                dic.Add(strName, strValue);
            }
        }

        /// <summary>
        /// MD5码（小写十六进制），b16为true时取中间16位.
        /// </summary>
        public static string GetMD5Code(string strSource, bool b16)
        {
            using (MD5 md5 = MD5.Create())
            {
                // A null source is hashed as empty text. The full code has 32 hex characters, and
                // b16 takes characters 8 through 23, the middle 16.
                string strCode = BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(strSource ?? ""))).Replace("-", "").ToLowerInvariant();
                return b16 ? strCode.Substring(8, 16) : strCode;
            }
        }
    }

    /// <summary>
    /// 几何转换.
    /// </summary>
    public static class CGeoSpaceTools
    {
        private const double FeetPerMillimeter = 0.0032808398950131;

        /// <summary>
        /// 把几何对象（曲线的点、实体的包围盒角点）平移后以毫米放入壳.
        /// </summary>
        public static unsafe void TransRVTGeoObject(GeometryObject pGeoObj, XYZ pTransf, CLBIMShell* pShell)
        {
            List<XYZ> points = new List<XYZ>();
            // A curve gives its tessellation points and a solid gives only its two bounding-box
            // corners; any other object adds nothing.
            if (pGeoObj is Curve curve)
            {
                points.AddRange(curve.Tessellate());
            }
            else if (pGeoObj is Solid solid)
            {
                BoundingBoxXYZ box = solid.GetBoundingBox();
                points.Add(box.Min);
                points.Add(box.Max);
            }
            foreach (XYZ pt in points)
            {
                // pTransf is a translation added in feet before conversion; a null pTransf leaves
                // the points unmoved.
                XYZ p = null == pTransf ? pt : pt + pTransf;
                pShell->Points.Add(new[] { p.X / FeetPerMillimeter, p.Y / FeetPerMillimeter, p.Z / FeetPerMillimeter });
            }
        }
    }
}

namespace RVTMappingPDS.UtilityTool
{
    /// <summary>
    /// 转换日志：%TEMP%\RVTMappingPDS.log.
    /// </summary>
    public class DataMappedLog
    {
        private static DataMappedLog m_pLog = null;

        /// <summary>
        /// Created on first use and reused after that.
        /// </summary>
        public static DataMappedLog GetInstance()
        {
            if (null == m_pLog)
            {
                m_pLog = new DataMappedLog();
            }
            return m_pLog;
        }

        public string LogPath { get; } = Path.Combine(Path.GetTempPath(), "RVTMappingPDS.log");

        public void LogMessage(string strMsg)
        {
            // Each line starts with a sortable local timestamp in the "s" format; AppendAllText
            // creates the file on the first call.
            File.AppendAllText(LogPath, DateTime.Now.ToString("s") + " " + strMsg + Environment.NewLine);
        }
    }
}
