// Host stand-in: members part 001 calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.ProjectSchematic
{
    public partial class ComponentTemplateRecord
    {
        public List<TransferTypeInformation> AvailableTransferComponents { get; } = new List<TransferTypeInformation>();

        public object EquivalentInputs { get { return Get("EquivalentInputs"); } set { Values["EquivalentInputs"] = value; } }

        /// <summary>The groups of inputs of which one must be connected, each a list of inputs all needed.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(IEnumerable<IEnumerable<RequiredInput>> groups)
        {
            Values["RequiredInputTypes"] = groups.Select(g => g.Select(i => i.ToDictionary()).ToList()).ToList();
            return this;
        }
    }
}
