using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using DorneRa;

namespace ExternalAppCmd
{
    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMMappingRuleCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// Rules are loaded before the form opens, and the custom part is saved after it closes
        /// whatever the dialog result, so edits persist even if the user closes the form.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //构件--物理类型--规则非常简单，所以直接存储在一张表中，读取起来也方便
            CMappingRuleMgr.Instance.InitData();

            new MappingRuleForm().ShowDialog();
            //将规则文件【用户自定义部分】保存到DB中
            CMappingRuleMgr.Instance.SaveCustomPartRule();

            return Result.Cancelled;
        }

        #endregion
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMMappingModelCmd : IExternalCommand
    {
        #region 继承接口实现
        /// <summary>
        /// Mapping results are saved after the form closes regardless of its result; the command is
        /// cancelled without showing the form if the model elements fail to load.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            //1、加载模型中的单品
            if (!LBMappingCompMgr.Instance.InitData(commandData.Application))
            {
                return Result.Cancelled;
            }

            //2、弹窗【映射标准构件】
            MappingCompForm formMapComponent = new MappingCompForm();
            formMapComponent.ShowDialog();

            //3、保存映射结果
            LBMappingCompMgr.Instance.SaveModelMappedData();

            return Result.Cancelled;
        }

        #endregion
    }
}
