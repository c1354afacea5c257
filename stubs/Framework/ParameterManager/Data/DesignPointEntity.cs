// Host stand-in: a design point: the value text (number or quantity) of each parameter, by parameter name.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Data
{
    [DataEntity("DesignPoint")]
    public partial class DesignPointEntity : DataObject
    {
        protected DesignPointEntity() { }
        public DesignPointEntity(string name, DataObjectContainer container) : base(name, container) { }

        [Spec] public Dictionary<string, string> Values = new Dictionary<string, string>();
        /// <summary>Set on the design point made the base one (else the first design point is).</summary>
        [Spec] public bool IsBase;
    }
}
