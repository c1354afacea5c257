// Host stand-in: members part 003 calls.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public partial class ComponentTemplateRecord
    {
        public ComponentTemplateRecord SetComponentImageName(string name) { ComponentImageName = name; return this; }

        /// <summary>Each list is one accepted set of inputs.</summary>
        public ComponentTemplateRecord SetRequiredInputTypes(params List<RequiredInput>[] sets)
        {
            foreach (var set in sets) RequiredInputTypeSets.Add(set.ToArray());
            return this;
        }

        public ComponentTemplateRecord AddEquivalentInputs(List<string> types) { EquivalentInputs = types; return this; }

        /// <summary>Transfer components: name to (display name, data types).</summary>
        public Dictionary<string, KeyValuePair<string, string[]>> TransferComponents { get; } = new Dictionary<string, KeyValuePair<string, string[]>>();
        public ComponentTemplateRecord AddTransferComponent(string name, string displayName, string[] dataTypes, object options)
        {
            TransferComponents[name] = new KeyValuePair<string, string[]>(displayName, dataTypes);
            return this;
        }
    }
}
