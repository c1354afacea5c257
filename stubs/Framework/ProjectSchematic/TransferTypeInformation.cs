// Host stand-in: a transfer a component offers to other systems.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public class TransferTypeInformation
    {
        public TransferTypeInformation(string systemName, string displayName, IEnumerable<string> exposedTypes, string createCommand, bool showInUI)
        {
            SystemName = systemName;
            DisplayName = displayName;
            ExposedTypes = new List<string>(exposedTypes ?? new string[0]);
            CreateCommand = createCommand;
            ShowInUI = showInUI;
        }

        public string SystemName { get; private set; }
        public string DisplayName { get; private set; }
        public IList<string> ExposedTypes { get; private set; }
        public string CreateCommand { get; private set; }
        public bool ShowInUI { get; private set; }
    }
}
