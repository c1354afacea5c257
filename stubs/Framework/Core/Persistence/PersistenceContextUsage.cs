// Host stand-in: why a project is being saved or loaded.
using System;

namespace Melmedex.Core.Persistence
{
    public enum PersistenceContextUsage { Save, SaveAs, SaveAndClose, Load, Archive }
}
