// Host stand-in: access to a container being deleted, as events carry it.
using System;

namespace Melmedex.Core.DataModel
{
    public class ProtectedContainerAccessor
    {
        public ProtectedContainerAccessor(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container, string type) { ContainerReference = container; ContainerType = type; }
        public Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerReference { get; private set; }
        public string ContainerType { get; private set; }
    }
}
