/*
 * Singleton that appends text to ExchangeApp.log in the add-in assembly's folder, encoding it as
 * UTF-8 with an encoder shared by all instances. AddText writes to a FileStream that the caller
 * opens. EndLog touches the file and drops the encoder, and AddText creates the encoder again on
 * its next call.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Analysis;
using System.IO;

using System.Reflection;


namespace AppDataMapToRevit.UtilityTool
{
    public partial class DataMappedLog : IDisposable
    {
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                Free();
            }
        }

        private void Free()
        {
            if (null != m_pUniEncoding)
            {
                if (null != (object)m_pUniEncoding as IDisposable)
                {
                    (m_pUniEncoding as IDisposable).Dispose();
                }
                m_pUniEncoding = null;
            }
        }

        private static DataMappedLog m_pDataMappedLog = null;
        /// <summary>
        /// Static, so Free resets it for every instance; AddText recreates it when it is null.
        /// </summary>
        static UTF8Encoding m_pUniEncoding = null;
        string m_strFileName = string.Empty;

        public static DataMappedLog GetInstance()
        {
            if (null == m_pDataMappedLog)
            {
                m_pDataMappedLog = new DataMappedLog();
            }
            return m_pDataMappedLog;
        }

        private DataMappedLog()
        {
            string strFileName = System.Reflection.Assembly.GetExecutingAssembly().Location;
            m_strFileName = strFileName;
            string strPath = Path.GetDirectoryName(strFileName);
            m_strFileName = strPath;
            // Only this last value is kept, e.g. an assembly at Addins\App.dll gives
            // Addins\ExchangeApp.log.
            m_strFileName = Path.Combine(strPath, "ExchangeApp.log");
        }

        private void AddText(FileStream fs, string value)
        {
            if (null == m_pUniEncoding)
            {
                m_pUniEncoding = new UTF8Encoding(true);
            }
            // Seeking to the end makes every call append, whatever position the caller's stream is
            // at.
            fs.Seek(0, SeekOrigin.End);
            fs.Write(m_pUniEncoding.GetBytes(value), 0, m_pUniEncoding.GetByteCount(value));
        }

        public void EndLog()
        {
            // When the log file does not exist yet, nothing happens, not even releasing the
            // encoder.
            if (File.Exists(m_strFileName))
            {
                // OpenWrite followed by an immediate close writes nothing and does not truncate
                // the file.
                using (FileStream fs = File.OpenWrite(m_strFileName))
                {
                }
                Free();
            }
        }
    }
}
