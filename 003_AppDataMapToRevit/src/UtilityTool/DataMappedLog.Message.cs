using System;
using System.IO;

namespace AppDataMapToRevit.UtilityTool
{
    public partial class DataMappedLog
    {
        /// <summary>Appends one time-stamped line to the log file beside the add-in.</summary>
        public void LogMessage(string strMessage)
        {
            using (FileStream fs = new FileStream(m_strFileName, FileMode.OpenOrCreate, FileAccess.Write))
            {
                AddText(fs, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + strMessage + Environment.NewLine);
            }
        }
    }
}
