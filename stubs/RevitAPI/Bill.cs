// Stand-in for the parts of Revit's database API the bill jobs use: a parameter definition's group, the
// multi-category filter.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Definition
    {
        public BuiltInParameterGroup ParameterGroup { get; set; } = BuiltInParameterGroup.INVALID;
    }

    public class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly List<ElementId> m_categoryIds;

        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories)
        {
            m_categoryIds = categories.Select(c => new ElementId(c)).ToList();
        }

        public override bool PassesFilter(Element element)
        {
            return element.Category != null && m_categoryIds.Contains(element.Category.Id);
        }
    }
}
