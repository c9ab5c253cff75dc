using System.Collections.Generic;

//MEP namespaces and ADN services

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;



namespace RVTMappingPDS
{
    /// <summary>
    /// Each system kind collects its own components from the document.
    /// </summary>
    public interface ISystemType
    {
        IList<CComp> getComps(Document pDoc);
    }
}
