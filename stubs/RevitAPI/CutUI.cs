// Stand-in for the parts of Revit's UI API (Autodesk.Revit.UI) that component cutting (005) and hole import
// (004) call: external events, the selection and the application. Part of the plain in-memory host in
// stubs/RevitAPI, not Revit. Raise only queues the handler; the host (a test or example/ExampleHost) plays
// Revit's idle time by calling ExternalEvent.RunPendingEvents.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public enum ExternalEventRequest { Accepted = 0, Pending = 1, Denied = 2, TimedOut = 3 }

    /// <summary>A request to run its handler the next time the host runs pending events.</summary>
    public class ExternalEvent : IDisposable
    {
        private static readonly List<ExternalEvent> s_pending = new List<ExternalEvent>();
        private readonly IExternalEventHandler m_handler;
        private bool m_disposed;

        private ExternalEvent(IExternalEventHandler handler) { m_handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler)
        {
            if (handler == null)
                throw new ArgumentNullException("handler");
            return new ExternalEvent(handler);
        }

        public bool IsPending { get { lock (s_pending) return s_pending.Contains(this); } }

        public ExternalEventRequest Raise()
        {
            lock (s_pending)
            {
                if (m_disposed)
                    return ExternalEventRequest.Denied;
                if (s_pending.Contains(this))
                    return ExternalEventRequest.Pending;
                s_pending.Add(this);
                return ExternalEventRequest.Accepted;
            }
        }

        public void Dispose()
        {
            lock (s_pending)
            {
                m_disposed = true;
                s_pending.Remove(this);
            }
        }

        /// <summary>For the host: runs the handlers of the events raised so far, in raise order; returns how many ran.</summary>
        public static int RunPendingEvents(UIApplication app)
        {
            List<ExternalEvent> raised;
            lock (s_pending)
            {
                raised = new List<ExternalEvent>(s_pending);
                s_pending.Clear();
            }
            foreach (ExternalEvent externalEvent in raised)
                externalEvent.m_handler.Execute(app);
            return raised.Count;
        }
    }

    public partial class UIDocument
    {
        private readonly Autodesk.Revit.UI.Selection.Selection m_selection = new Autodesk.Revit.UI.Selection.Selection();

        public Autodesk.Revit.UI.Selection.Selection Selection { get { return m_selection; } }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    /// <summary>The ids the user has selected; the host (playing the user) sets them.</summary>
    public partial class Selection
    {
        private List<ElementId> m_ids = new List<ElementId>();

        public ICollection<ElementId> GetElementIds() { return new List<ElementId>(m_ids); }

        public void SetElementIds(ICollection<ElementId> elementIds) { m_ids = new List<ElementId>(elementIds); }
    }
}
