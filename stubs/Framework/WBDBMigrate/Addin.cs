// Host stand-in: the legacy-project import add-in. Its Manager is null unless a legacy importer is
// loaded, which the stand-in host does not do.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.WBDBMigrate
{
    public class Addin
    {
        public static Addin Manager { get; set; }

        private readonly List<Action<DataModel.WBDB, IProtectedContext>> _callbacks = new List<Action<DataModel.WBDB, IProtectedContext>>();

        public void RegisterCallback(Action<DataModel.WBDB, IProtectedContext> callback) { _callbacks.Add(callback); }
    }
}
