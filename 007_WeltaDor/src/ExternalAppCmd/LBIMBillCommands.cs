using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using RVTMappingPDS;
using WeltaDor;

namespace ExternalAppCmd
{
    /// <summary>
    /// 清单关联: the bill manager reads the model, the library and the project's bill store, the form
    /// edits the manager's maps, and the manager saves them.
    /// </summary>
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMQinDanAssociationCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!CRevitSetBillMgr.GetInstancePtr().Initialize(commandData.Application, true))
            {
                return Result.Cancelled;
            }

            new ShowBillForm().ShowDialog();
            CRevitSetBillMgr.GetInstancePtr().SaveBillInfo();
            return Result.Cancelled;
        }
    }

    /// <summary>
    /// 外部清单: the same chain with the external bill form, which imports bills from Excel into the
    /// manager's external map.
    /// </summary>
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMExternalQinDanCmd : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (!CRevitSetBillMgr.GetInstancePtr().Initialize(commandData.Application, true))
            {
                return Result.Cancelled;
            }

            new ShowExternalBillForm().ShowDialog();
            CRevitSetBillMgr.GetInstancePtr().SaveBillInfo();
            return Result.Cancelled;
        }
    }
}
