/*
 * Appends text to a single log file whose path is held on one shared instance, reached through
 * getInstance. The path is set either directly or by NewTempLog, which builds a unique folder
 * under the temp directory. Until a path is set, writes are ignored. WriteLogFile creates the
 * folder and file on first use and appends on each call.
 */
using System.IO;

namespace ImportHoles
{
    class CRevitLog
    {
        /// <summary>
        /// Null means there is no log target, so WriteLogFile does nothing until SetLogFile or
        /// NewTempLog assigns a path.
        /// </summary>
        private string m_sLogFile = null;
        private static CRevitLog m_log = new CRevitLog();

        public void WriteLogFile(string   input)
        { 
            if (m_sLogFile == null)
            {
                return;
            }

            FileInfo fInfo = new FileInfo(m_sLogFile);
            if (fInfo == null)
	        {
                return;
	        }
  
            if (fInfo.Exists == false)
            {
                string strDir = Path.GetDirectoryName(m_sLogFile);
                if (!System.IO.Directory.Exists(strDir))
                {
                    System.IO.Directory.CreateDirectory(strDir);
                }

                System.IO.File.Create(m_sLogFile).Close();

               fInfo = new FileInfo(m_sLogFile);
            }
            // OpenWrite keeps the existing contents but starts at position zero, so the seek to
            // the end below makes each call append instead of overwriting earlier text.
            using (FileStream fStream = fInfo.OpenWrite())
            {  
                StreamWriter sWriter = new StreamWriter(fStream);
                sWriter.BaseStream.Seek(0, SeekOrigin.End);
                sWriter.Write(input);
                sWriter.Flush();
                sWriter.Close();
            }
     
        }

        public void ClearLogFiles()
        {
            DirectoryInfo oDir = new DirectoryInfo(System.IO.Directory.GetCurrentDirectory());
            FileInfo[] fileArr = oDir.GetFiles();
            foreach (FileInfo item in fileArr)
            { 
              // This is a substring match in the working directory, so any file whose name merely
              // contains this text is deleted.
              if(item.Name.ToString().Contains("LogFile.txt"))
              item.Delete();
            }
        }

        public void NewTempLog(string sFileName)
        {
            string tempPath = Path.GetTempPath();
            // Each call adds a fresh GUID folder, which keeps separate runs apart; the folder
            // itself is only created by the first WriteLogFile.
            tempPath = Path.Combine(tempPath, System.Guid.NewGuid().ToString());

            m_sLogFile = Path.Combine(tempPath, sFileName + "转化日志.txt");
        }

        public void NewTempLog()
        {
            Autodesk.Revit.DB.Document Doc = CRevitDataMgr.GetInstance().GetRvtDoc();
            if (Doc == null)
            {
                return;
            }

            string sFile = Doc.Title;
            // Only the last extension is stripped, e.g. the title "Tower.rvt" gives "Tower"; with
            // no document, the current log path is left unchanged.
            int index = sFile.LastIndexOf(".");
            if (index != -1)
            {
                sFile = sFile.Substring(0, index);
            }

            NewTempLog(sFile);
        }

        public void SetLogFile(string sFile)
        {
            m_sLogFile = sFile;
        }

        public void OpenLog()
        {
            // Where no notepad exists (not Windows) the log is left unopened.
            try { System.Diagnostics.Process.Start("notepad.exe", m_sLogFile); }
            catch (System.ComponentModel.Win32Exception) { }
        }

        public static CRevitLog getInstance
        {
            get
            {
                // The static field is already set when the type loads, so this branch only
                // rebuilds the instance if the field has been cleared.
                if (m_log == null) m_log = new CRevitLog();
                return m_log;
            }
        }
    }
}
