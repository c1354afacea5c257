// Host stand-in: members part 003 calls.
using System.Linq;

namespace Melmedex.ProjectSchematic
{
    public partial class SystemTemplateRecord
    {
        public SystemTemplateRecord SetCategory(string value) { Values["Category"] = value; return this; }
        public SystemTemplateRecord SetToolboxGroup(string value) { ToolboxGroup = value; return this; }
        public SystemTemplateRecord SetPhysics(string value) { Values["Physics"] = value; return this; }
        public SystemTemplateRecord SetImage(string value) { Values["Image"] = value; return this; }
        public SystemTemplateRecord SetAnalysisType(string value) { Values["AnalysisType"] = value; return this; }

        /// <summary>Appends a component made from a component template, shown under displayName.</summary>
        public SystemTemplateRecord AddComponent(string displayName, string componentTemplateName)
        {
            Values["ComponentNames"] = ComponentNames.Concat(new[] { displayName }).ToArray();
            Values["ComponentTemplateNames"] = ComponentTemplateNames.Concat(new[] { componentTemplateName }).ToArray();
            return this;
        }
    }
}
