// Host stand-in: the handle of a container passed with container events.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    public partial class ProtectedContainerAccessor
    {
        public ProtectedContainerAccessor(DataContainerReference container) { Container = container; _type = container == null ? null : container.Type; }
        private readonly string _type;
        public DataContainerReference Container { get; private set; }
        public bool Is(DataContainerReference container) { return Container == container; }
    }
}
