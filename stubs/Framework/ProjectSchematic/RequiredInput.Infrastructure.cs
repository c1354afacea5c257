// Host stand-in: members part 001 calls.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public partial class RequiredInput
    {
        public RequiredInput(string transferType, int count, IList<string> commonSources, IList<string> differentSources, bool isOptional) : this(transferType, count)
        {
            CommonSources = commonSources ?? new List<string>();
            DifferentSources = differentSources ?? new List<string>();
            IsOptional = isOptional;
        }

        public string Type { get { return TransferType; } }
        public IList<string> CommonSources { get; private set; }
        public IList<string> DifferentSources { get; private set; }
        public bool IsOptional { get; private set; }

        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object> { { "Type", TransferType }, { "Count", Count }, { "IsOptional", IsOptional } };
        }

        public static RequiredInput FromDictionary(IDictionary<string, object> values)
        {
            object count, optional;
            values.TryGetValue("Count", out count);
            values.TryGetValue("IsOptional", out optional);
            return new RequiredInput((string)values["Type"], count == null ? 1 : System.Convert.ToInt32(count), null, null, optional != null && (bool)optional);
        }
    }
}
