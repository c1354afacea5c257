// Host stand-in: the project schematic's systems, their components and the registered system templates, kept in the schematic's static container.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    [DataEntity("System")]
    public partial class SystemEntity : DataObject
    {
        protected SystemEntity() { }
        public SystemEntity(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string DisplayText;
        [Spec] public string TemplateName;
        [Spec] public List<DataReference> Components = new List<DataReference>();
    }

    [DataEntity("Component")]
    public partial class ComponentEntity : DataObject
    {
        protected ComponentEntity() { }
        public ComponentEntity(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string DisplayText;
        [Spec] public string TemplateName;
        [Spec] public DataReference System;
        [Spec] public DataContainerReference Container;
    }

    /// <summary>A registered system template, listed in the schematic under the template's name.</summary>
    [DataEntity("Template")]
    public partial class TemplateEntity : DataObject
    {
        protected TemplateEntity() { }
        public TemplateEntity(string name, DataObjectContainer container) : base(name, container) { }
    }
}
