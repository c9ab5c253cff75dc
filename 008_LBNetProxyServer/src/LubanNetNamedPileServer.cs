/*
 * A singleton relays numbered text commands to a separately launched helper process over a duplex
 * named pipe and reads one reply line per command. Constructing the instance names the pipe with a
 * new GUID. It then starts one thread that launches the helper with that name and another that
 * forces a connection after 60 seconds, and blocks until some client connects. Each public request
 * checks m_bCreatedSuccess, joins a numeric code and its arguments with '*', and hands the line to
 * ExecutePileInServer, which writes it, flushes and waits for the reply. Most requests count only
 * the reply "1" as success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Reflection;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace LBNetProxyServer
{
    /// <summary>
    /// Numeric user roles carried in the deserialized reply; LB_USER_TYPE_FREE shares value 0 with
    /// UNKNOW_USER, so both names denote the same role.
    /// </summary>
    public enum LB_USER_TYPE : int
    {
        UNKNOW_USER = 0,
        LB_USER_TYPE_FREE = UNKNOW_USER,
        PERSON_USER = 1,
        CORP_USER = 2,
    }

    public class LubanNetNamedPileServer
    {
        /// <summary>
        /// Created on the first GetInstance call and never cleared, even after
        /// RemoveNamedPipeInServer.
        /// </summary>
        static private LubanNetNamedPileServer s_Instance = null;
        private string m_strPileName;
        private NamedPipeServerStream m_PipeServer;
        private StreamWriter m_StreamWriter;
        private StreamReader m_StreamReader;
        private Process m_ClientProcess;
        /// <summary>
        /// Set true only after the helper connected and both streams exist; every request method
        /// returns its failure value while this is false.
        /// </summary>
        private bool m_bCreatedSuccess;
        /// <summary>
        /// Set by the 60-second watchdog before it connects its own client, so the constructor can
        /// tell that connection apart from the helper's.
        /// </summary>
        private bool m_bSelfConnected;

        /// <summary>
        /// The first call runs the constructor, which blocks until the helper connects or the
        /// watchdog connects after 60 seconds.
        /// </summary>
        static public LubanNetNamedPileServer GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new LubanNetNamedPileServer();
            }
            return s_Instance;
        }

        private LubanNetNamedPileServer()
        {
            CreateNamedPipeInServer();
        }

        /// <summary>
        /// Sends "0*" plus the version, e.g. "0*2.1" for "2.1", and reports true only when the
        /// reply is exactly "1".
        /// </summary>
        public bool StartNetService(string szVersion)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "0*" + szVersion;
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        public void StartMsgService()
        {
            if (!m_bCreatedSuccess)
            {
                return;
            }

            string szSend = "1";
            ExecutePileInServer(szSend);
        }

        public bool CloseNetService()
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "2";
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        public bool CheckCertFile(string szVersion)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "3*" + szVersion;
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        public void Logout()
        {
            if (!m_bCreatedSuccess)
            {
                return;
            }

            string szSend = "4";
            ExecutePileInServer(szSend);
        }

        public void CheckUpdate4App(bool bCheckByManual)
        {
            if (!m_bCreatedSuccess)
            {
                return;
            }

            // Sends "5*1" for a manual check and "5*0" otherwise; the reply is read but ignored.
            string szIsManual = bCheckByManual ? "1" : "0";
            string strRes = string.Empty;
            string szSend = "5*" + szIsManual;
            ExecutePileInServer(szSend);
        }

        public bool ShowChangeAccountDlg()
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "6";
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        public bool OpenHyperLink(int nLinkType)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string szLinkType = nLinkType.ToString();
            string strRes = string.Empty;
            string szSend = "7*" + szLinkType;
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        public Lb_UserInfo GetLBUserInfo()
        {
            if (!m_bCreatedSuccess)
            {
                return null;
            }

            string strRes = string.Empty;
            string szSend = "8";
            strRes = ExecutePileInServer(szSend);
            // ReadLine gives null when the helper closed the pipe; a caught exception instead
            // yields the text "null", which Json.NET also deserializes to null.
            if (strRes == null)
            {
                return null;
            }
            // Json.NET matches the reply's JSON keys to the public fields of Lb_UserInfo; a
            // malformed reply throws here rather than returning null.
            return JsonConvert.DeserializeObject<Lb_UserInfo>(strRes);
        }

        /// <summary>
        /// The three flags become "1" or "0" in parameter order; for example (true, false, true)
        /// sends "9*1*0*1".
        /// </summary>
        public bool CheckSteelRevitCert(bool bOnlyCheckLocalCert, bool bForceCheck, bool bShowPayDialog)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "9*";
            strRes = bOnlyCheckLocalCert ? "1" : "0";
            szSend = szSend + strRes;

            strRes = bForceCheck ? "1" : "0";
            szSend = szSend + "*" + strRes;

            strRes = bShowPayDialog ? "1" : "0";
            szSend = szSend + "*" + strRes;

            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends "10*" followed by the version and directory separated by '*', e.g.
        /// "10*3.0*D:\Net".
        /// </summary>
        public bool CheckFileUpdateExV2(string strVersion, string strNetModuleDir)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "10*";
            szSend += strVersion;
            szSend = szSend + "*" + strNetModuleDir;

            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        public bool SetLubanNetProcessMainWnd(string strWndPtr)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "11*";
            szSend += strWndPtr;
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reply "2" maps to eCheck and "0" to eUnCheck; any other reply, including "1", end of
        /// stream or the error text "null", maps to eUnLoadDll, which is also returned when no
        /// connection was made.
        /// </summary>
        public eCheckState CheckAppLicense()
        {
            if (!m_bCreatedSuccess)
            {
                return eCheckState.eUnLoadDll;
            }

            string strRes = string.Empty;
            string szSend = "12";
            strRes = ExecutePileInServer(szSend);
            if (strRes == "2")
            {
                return eCheckState.eCheck;
            }
            else if (strRes == "0")
            {
                return eCheckState.eUnCheck;
            }
            return eCheckState.eUnLoadDll;
        }

        /// <summary>
        /// sPath is both input and output: it is sent after "13*" and overwritten only on success.
        /// </summary>
        public bool GetLbimFile(ref string sPath)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "13*";
            szSend += sPath;
            strRes = ExecutePileInServer(szSend);

            if (strRes == null)
            {
                return false;
            }
            // A reply "1*C:\a\b" splits into two parts and sets sPath to "C:\a\b"; a returned path
            // containing '*' yields more than two parts and the call returns false.
            string[] szArrList = strRes.Split('*');
            if (2 == szArrList.Length && "1" == szArrList[0])
            {
                sPath = szArrList[1];
                return true;
            }
            return false;
        }

        public bool SetLbimFile(string sPath)
        {
            if (!m_bCreatedSuccess)
            {
                return false;
            }

            string strRes = string.Empty;
            string szSend = "14*";
            szSend += sPath;
            strRes = ExecutePileInServer(szSend);
            if ("1" != strRes)
            {
                return false;
            }
            return true;
        }

        // 创建命名管道（并启动Client端等待连接）
        private void CreateNamedPipeInServer()
        {
            // Both flags are reset so a failed setup leaves every request disabled.
            m_bCreatedSuccess = false;
            m_bSelfConnected = false;
            // 生成GUID
            m_strPileName = Guid.NewGuid().ToString();
            // The pipe allows a single server instance on the GUID name, so the helper and the
            // watchdog both target the same single server end.
            m_PipeServer = new NamedPipeServerStream(m_strPileName, PipeDirection.InOut, 1);
            if (m_PipeServer != null)
            {
                try
                {
                    // The pipe already exists before the helper is launched, so the helper can
                    // open it by the name passed as its argument.
                    Thread tClient = new Thread(new ThreadStart(StartNamedPileClient));
                    tClient.Start();
                    //在另一个线程中，检查连接状态
                    Thread tCheckPile = new Thread(new ThreadStart(CheckPileStreamConnected));
                    tCheckPile.Start();

                    // Blocks the constructing thread; it returns when either the helper or the
                    // watchdog's own client connects.
                    m_PipeServer.WaitForConnection();
                    m_PipeServer.ReadMode = PipeTransmissionMode.Byte;

                    // A self-made connection means the helper did not connect within 60 seconds,
                    // so no streams are created and m_bCreatedSuccess stays false.
                    if (!m_PipeServer.IsConnected || m_bSelfConnected)
                    {
                        return;
                    }

                    m_StreamReader = new StreamReader(m_PipeServer);
                    m_StreamWriter = new StreamWriter(m_PipeServer);
                }
                catch (IOException)
                {
                    // An IOException during setup stops any launched helper and leaves the
                    // instance unusable.
                    StopNamedPileClient();
                    return;
                }
                // Reached only after both streams wrap the connected pipe.
                m_bCreatedSuccess = true;
            }
        }

        // 断开管道，关闭client
        public void RemoveNamedPipeInServer()
        {
            // Cleared first so requests made afterwards return their failure values instead of
            // touching the disposed pipe.
            m_bCreatedSuccess = false;
            if (m_PipeServer != null)
            {
                m_PipeServer.Close();
                m_PipeServer.Dispose();
                m_PipeServer = null;
            }
            StopNamedPileClient();
        }

        private void StartNamedPileClient()
        {
            // Delays the launch by one second after the server threads start.
            Thread.Sleep(1000);
            string strModulePath = Assembly.GetExecutingAssembly().Location.ToString();
            strModulePath = Path.GetDirectoryName(strModulePath);
            try
            {
                ProcessStartInfo NewProcess = new ProcessStartInfo();
                NewProcess.FileName = Path.Combine(strModulePath, "LBNetProxyClientForTrans.exe");
                // The "runas" verb requests an elevated start; any launch exception is swallowed,
                // leaving m_ClientProcess null so only the watchdog ends the constructor's wait.
                NewProcess.Verb = "runas";
                // The pipe name is the only argument, which tells the helper which pipe to open.
                NewProcess.Arguments = m_strPileName;
                NewProcess.WindowStyle = ProcessWindowStyle.Minimized;
                m_ClientProcess = Process.Start(NewProcess);
            }
            catch (Exception)
            {
            }
            return;
        }

        private void CheckPileStreamConnected()
        {
            Thread.Sleep(60000);
            // Copies the field to a local so a concurrent RemoveNamedPipeInServer that nulls the
            // field cannot cause a null reference between the check and the use.
            NamedPipeServerStream pipeServer = m_PipeServer;
            if (pipeServer != null && !pipeServer.IsConnected)
            {
                NamedPipeClientStream NewClient = new NamedPipeClientStream(m_strPileName);
                // Set before Connect so the flag is already true when WaitForConnection returns in
                // the constructor.
                m_bSelfConnected = true;
                NewClient.Connect();
            }
        }

        /// <summary>
        /// Kill throws InvalidOperationException when the process has already exited and
        /// Win32Exception when it cannot be terminated; both are ignored so the handle is still
        /// disposed and cleared.
        /// </summary>
        private void StopNamedPileClient()
        {
            if (m_ClientProcess != null)
            {
                try
                {
                    m_ClientProcess.Kill();
                }
                catch (InvalidOperationException)
                {
                }
                catch (Win32Exception)
                {
                }
                m_ClientProcess.Dispose();
                m_ClientProcess = null;
            }
        }

        private string NamedPipeReadInServer()
        {
            string strResult = "";
            // Blocks until the helper sends a full line; returns null once the helper has closed
            // its end.
            strResult = m_StreamReader.ReadLine();
            return strResult;
        }

        private void NamedPipeWriteInServer(string strInput)
        {
            m_StreamWriter.WriteLine(strInput);
            m_StreamWriter.Flush();
        }

        /// <summary>
        /// Write and read form one request/reply pair; any exception, including a broken pipe,
        /// becomes the text "null", which no caller treats as success.
        /// </summary>
        private string ExecutePileInServer(string strOutput)
        {
            try
            {
                NamedPipeWriteInServer(strOutput);
                return NamedPipeReadInServer();
            }
            catch
            {
                return "null";
            }
        }
    }
}
