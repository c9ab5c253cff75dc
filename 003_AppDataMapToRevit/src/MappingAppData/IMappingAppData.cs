using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    /// <summary>What the project data, the grids and the component handlers share.</summary>
    public interface IMappingAppData
    {
        bool RunAppDataMapping(bool bIsExported);
        unsafe void SetScrollBar(KnSbInterface* knprocess);
    }

    /// <summary>The module that runs the handlers component by component (the import manager).</summary>
    public interface IRunByComponent
    {
    }

    /// <summary>Category and type name of the family a handler builds.</summary>
    public class stFamilyInfo
    {
        public BuiltInCategory m_Category;
        public string m_TypeName;
    }

    public enum ProfileType
    {
        Round,
        Rectangular,
        Oval,
    }

    public enum CableType
    {
        Power,
    }
}
