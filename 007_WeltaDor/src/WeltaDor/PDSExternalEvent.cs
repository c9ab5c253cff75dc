/*
 * Carries export options from UI code into Revit's API context through an external event. One
 * PDSExternalEvent owns a RequestHandler and the ExternalEvent built on it. Callers first pass the
 * option dictionary with SetExportOption and then call Raise. Revit later calls Execute, which
 * writes each option that is present as a boolean entity on the project information. The handler's
 * flag and dictionary are the state shared between these calls.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;
using System.IO;

//外部事件,用于执行需要“占场”状态下应该执行的方法
namespace WeltaDor
{
    //负责处理与RevitAPI有关的接口,实现该接口的类,需要放在Revit下执行
    public class RequestHandler : IExternalEventHandler
    {
        private bool m_bExportOption;
        /// <summary>
        /// Holds the caller's dictionary reference, not a copy, so changes the caller makes before
        /// Execute runs are what get written.
        /// </summary>
        private IDictionary<string, bool> m_mapOptionToValue;

        public void Execute(UIApplication app)
        {        
            Autodesk.Revit.DB.Document doc = app.ActiveUIDocument.Document;
          
            // Returning here leaves m_bExportOption set, so the options are written on the next
            // Execute that finds project information.
            if (doc == null || doc.ProjectInformation == null)
                return;
      
            //写入上传选项
            if (m_bExportOption)
            {
                // Each key is written only if it is present. For example, a map holding only
                // CIVIL=true writes just the CIVIL entity and leaves the other four untouched.
                if (m_mapOptionToValue.ContainsKey("CIVIL"))
                    CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSCIVIL", "CIVIL", m_mapOptionToValue["CIVIL"]);
                if (m_mapOptionToValue.ContainsKey("LEVEL"))
                    CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSLEVEL", "LEVEL", m_mapOptionToValue["LEVEL"]);
                if (m_mapOptionToValue.ContainsKey("PART"))
                    CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSPART", "PART", m_mapOptionToValue["PART"]);
                if (m_mapOptionToValue.ContainsKey("MATERIAL"))
                    CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSMATERIAL", "MATERIAL", m_mapOptionToValue["MATERIAL"]);
                if (m_mapOptionToValue.ContainsKey("OPTIMIZE"))
                    CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSOPTIMIZE", "OPTIMIZE", m_mapOptionToValue["OPTIMIZE"]);

                // Clearing the flag means a later Raise without a new SetExportOption writes
                // nothing.
                m_bExportOption = false;
            }

        }

        public string GetName() {
            return "导出PDS外部事物";
        }

        //设置导出选项参数
        public void SetExportOption(ref IDictionary<string, bool> mapOptionToValue)
        {
            m_mapOptionToValue   = mapOptionToValue;
            m_bExportOption = true;
        }

    

    }

    public class PDSExternalEvent
    {
        private RequestHandler m_handler;
        //构造好的外部事物对象
        private ExternalEvent m_exEvent;      

        //单例模式,需要使用Revit API时使用该单例
        private static PDSExternalEvent m_Instance = null;
        private PDSExternalEvent()
        {
            if (m_handler == null)
                m_handler = new RequestHandler();

            m_exEvent = ExternalEvent.Create(m_handler);
        }

        public void SetExportOption(ref IDictionary<string, bool> mapOptionToValue)
        {
            m_handler.SetExportOption(ref mapOptionToValue);
        }

        //use this method raise external event
        public void Raise()
        {
            if (m_handler != null && m_exEvent != null)
                m_exEvent.Raise();
        }

        public static PDSExternalEvent GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new PDSExternalEvent();
            return m_Instance;
        }

        /// <summary>
        /// This only drops the reference; the next GetInstance builds a fresh handler and
        /// ExternalEvent.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (m_Instance != null)
                m_Instance = null;
        }


    }
}
