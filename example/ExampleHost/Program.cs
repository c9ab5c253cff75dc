// Plays Revit's part: starts the add-in through the class its manifest names, runs one ribbon command
// by class name, the way Revit runs a PushButtonData's class, then shuts the add-in down.
using System;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

internal static class Program
{
    private static int Main(string[] args)
    {
        Assembly addIn = typeof(RevitExtApplication.LBIMExtApplication).Assembly;
        UIControlledApplication host = new UIControlledApplication();
        IExternalApplication app = (IExternalApplication)addIn.CreateInstance("RevitExtApplication.LBIMExtApplication");
        Console.WriteLine("OnStartup: " + Run(() => app.OnStartup(host)));

        if (args.Length > 0)
        {
            Type commandType = addIn.GetType(args[0]);
            if (commandType == null)
            {
                Console.WriteLine(args[0] + ": no such command class in " + addIn.GetName().Name);
            }
            else
            {
                IExternalCommand command = (IExternalCommand)Activator.CreateInstance(commandType);
                UIApplication uiApp = new UIApplication(host);
                uiApp.ActiveUIDocument = new UIDocument(new Document("Example"));
                string message = "";
                Console.WriteLine(args[0] + ": " + Run(() => command.Execute(new ExternalCommandData(uiApp), ref message, new ElementSet())));
                // Revit runs raised external events when it is idle.
                Console.WriteLine("external events run: " + ExternalEvent.RunPendingEvents(uiApp));
            }
        }

        Console.WriteLine("OnShutdown: " + Run(() => app.OnShutdown(host)));
        Environment.Exit(0); // as the host does when it closes: the add-in's pipe watchdog thread does not hold it open
        return 0;
    }

    private static string Run(Func<Result> step)
    {
        try
        {
            return step().ToString();
        }
        catch (Exception ex)
        {
            return ex.GetType().Name + ": " + ex.Message;
        }
    }
}
