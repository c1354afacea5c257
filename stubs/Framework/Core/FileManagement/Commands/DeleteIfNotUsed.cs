// Host stand-in: whether unregistering a file deletes it once nothing uses it.
using System;

namespace Melmedex.Core.FileManagement.Commands
{
    public enum DeleteIfNotUsed { Delete, DoNotDelete }
}
