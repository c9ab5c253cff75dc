// Stand-in for Revit's UI API (Autodesk.Revit.UI): a plain in-memory host, not Revit.
// The ribbon is kept as lists of tabs, panels and items; dialogs are written to the console.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public enum Result { Cancelled = 1, Succeeded = 0, Failed = -1 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    /// <summary>The host's ribbon: tab name → panels, shared by the start-up and the running application.</summary>
    public class UIControlledApplication
    {
        internal readonly Dictionary<string, List<RibbonPanel>> m_tabs = new Dictionary<string, List<RibbonPanel>>();

        public void CreateRibbonTab(string tabName)
        {
            if (m_tabs.ContainsKey(tabName))
                throw new ArgumentException("Tab " + tabName + " exists already.");
            m_tabs[tabName] = new List<RibbonPanel>();
        }

        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            List<RibbonPanel> panels;
            if (!m_tabs.TryGetValue(tabName, out panels))
                throw new ArgumentException("No tab " + tabName + ".");
            // A panel name already used on the tab is accepted here, unlike Revit, which throws
            // ArgumentException.
            RibbonPanel panel = new RibbonPanel(panelName);
            panels.Add(panel);
            return panel;
        }
    }

    public partial class UIApplication
    {
        private readonly UIControlledApplication m_ribbon;

        /// <summary>The document in front; the host sets it when it opens one.</summary>
        public UIDocument ActiveUIDocument { get; set; }

        public UIApplication(UIControlledApplication ribbon)
        {
            m_ribbon = ribbon;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            List<RibbonPanel> panels;
            if (m_ribbon == null || !m_ribbon.m_tabs.TryGetValue(tabName, out panels))
                throw new ArgumentException("No tab " + tabName + ".");
            return panels;
        }
    }

    public partial class UIDocument
    {
        public UIDocument(Document document)
        {
            Document = document;
        }

        public Document Document { get; private set; }

        public View ActiveView
        {
            get { return Document.ActiveView; }
            set { Document.ActiveView = value; }
        }
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; set; }
    }

    public class RibbonPanel
    {
        private readonly List<RibbonItem> m_items = new List<RibbonItem>();

        public RibbonPanel(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public RibbonItem AddItem(RibbonItemData itemData)
        {
            PushButtonData data = itemData as PushButtonData;
            // Revit builds a PulldownButton, SplitButton and so on from each kind of item data,
            // but here anything that is not PushButtonData becomes a plain RibbonItem. A name
            // already used on the panel is also accepted here, where Revit throws
            // ArgumentException.
            RibbonItem item = data != null ? new PushButton(data) : new RibbonItem(itemData.Name, itemData.Text);
            m_items.Add(item);
            return item;
        }

        public IList<RibbonItem> GetItems()
        {
            return m_items;
        }
    }

    public abstract class RibbonItemData
    {
        protected RibbonItemData(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public string Name { get; private set; }
        public string Text { get; set; }
        public string ToolTip { get; set; }
    }

    public class ButtonData : RibbonItemData
    {
        public ButtonData(string name, string text) : base(name, text) { }

        public object LargeImage { get; set; }
        public object Image { get; set; }
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(string name, string text)
        {
            Name = name;
            ItemText = text;
            Visible = true;
        }

        public string Name { get; private set; }
        public string ItemText { get; set; }
        public bool Visible { get; set; }
        public string ToolTip { get; set; }

        // Revit reaches its AdWindows item through this non-public method; the stand-in has none.
        internal Autodesk.Windows.RibbonItem getRibbonItem()
        {
            return null;
        }
    }

    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data) : base(data.Name, data.Text)
        {
            AssemblyName = data.AssemblyName;
            ClassName = data.ClassName;
            ToolTip = data.ToolTip;
        }

        public string AssemblyName { get; private set; }
        public string ClassName { get; private set; }
    }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    /// <summary>No window: the host prints each dialog and keeps the last one for whoever plays the user.</summary>
    public partial class TaskDialog
    {
        public static string LastTitle { get; private set; }
        public static string LastText { get; private set; }

        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            LastTitle = title;
            LastText = mainInstruction;
            Console.WriteLine("[TaskDialog] " + title + ": " + mainInstruction);
            return TaskDialogResult.Close;
        }
    }
}

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        public AddInId(Guid val)
        {
            GUID = val;
        }

        public Guid GUID { get; private set; }
    }

    public partial class ElementSet : System.Collections.IEnumerable
    {
        private readonly List<object> m_items = new List<object>();

        public System.Collections.IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic = 0, Manual = 1, ReadOnly = 2 }
    public enum RegenerationOption { Automatic = 0, Manual = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; private set; }
    }
}
