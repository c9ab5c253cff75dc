/*
 * Keeps one lazily created manager that opens the cut-component form for the active Revit
 * document. Each run points the shared HandleRVTData at the current UIApplication, creates an
 * external event for CutRequestHandler, and shows a form that is built once and then reused;
 * GetHanleRvtData returns that same data object.
 */
using Autodesk.Revit.UI;

namespace TalsaRo
{
    public class CutComponentManager
    {
        private static CutComponentManager instance;
        private CutComponentManager() { }
        public static CutComponentManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CutComponentManager();
                }
                return instance;
            }
        }

        private CutComponentForm m_CutComponentForm;
        private HandleRVTData m_handleRvtData;

        public bool ExecutingCutComponents(UIApplication UIApp)
        {
            // Returns false without opening the form when no document is active.
            if (UIApp.ActiveUIDocument == null || UIApp.ActiveUIDocument.Document == null)
            {
                return false;
            }
            if (m_handleRvtData == null)
            {
                m_handleRvtData = new HandleRVTData();
            }
            // Runs on every call, so the shared data always holds the latest UIApplication.
            m_handleRvtData.SetRVTUIApp(UIApp);

            ExternalEvent externalEvent = ExternalEvent.Create(new CutRequestHandler());
            if (externalEvent == null)
            {
                return false;
            }
            // Later calls reuse this form, only re-binding the data and showing it again.
            if (m_CutComponentForm == null)
            {
                m_CutComponentForm = new CutComponentForm(externalEvent);
            }
            m_CutComponentForm.InitHandleRVTData(m_handleRvtData);
            m_CutComponentForm.Show();
            return true;
        }

        public HandleRVTData GetHanleRvtData()
        {
            // Created here if ExecutingCutComponents has not run yet, so both methods share one
            // instance.
            if (m_handleRvtData == null)
            {
                m_handleRvtData = new HandleRVTData();
            }
            return m_handleRvtData;
        }
    }
}
