// Stand-in for AdWindows.dll and UIFramework.dll: compile-only shapes of Revit's WPF ribbon, which a
// plain host does not draw.
using System;
using System.Collections.Generic;

namespace Autodesk.Windows
{
    public enum RibbonItemSize { Standard = 0, Large = 1 }

    public class RibbonToolTip
    {
        public string Title { get; set; }
        public object Content { get; set; }
        public object ExpandedContent { get; set; }
        public Uri ExpandedVideo { get; set; }
        public object ExpandedImage { get; set; }
    }

    public class RibbonItem
    {
        public object ToolTip { get; set; }
        public string AutomationName { get; set; }
        public string Text { get; set; }
        public bool ShowText { get; set; }
        public bool ShowImage { get; set; }
        public RibbonItemSize Size { get; set; }
    }

    public class RibbonListButton : RibbonItem
    {
        public enum RibbonListButtonSynchronizeOption { Position = 0, Text = 1 }

        public bool IsSplit { get; set; }
        public bool IsSynchronizedWithCurrentItem { get; set; }
        public RibbonListButtonSynchronizeOption SynchronizeOption { get; set; }
    }

    public class RibbonSplitButton : RibbonListButton { }

    public class RibbonPanelSource
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; } = new RibbonPanelSource();
    }

    public class RibbonTab
    {
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }
}

namespace UIFramework
{
    public static class RevitRibbonControl
    {
        /// <summary>
        /// In this stub the property starts with no tabs, and a plain host never fills it, unlike
        /// Revit, where it is the live ribbon that already holds Revit's own tabs.
        /// </summary>
        public static Autodesk.Windows.RibbonControl RibbonControl { get; } = new Autodesk.Windows.RibbonControl();
    }
}
