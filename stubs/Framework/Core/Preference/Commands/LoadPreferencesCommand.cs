// Host stand-in: loads a preference system's saved values (defaults in the stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Preference.Commands
{
    [Command("LoadPreferences", Exposure = ExposureLevel.Public)]
    public partial class LoadPreferencesCommand : ICommand
    {
        [Parameter] public string PreferenceSystem;
        public void Execute(IFullContext context) {  }
        public static void InvokeAndWait(IProtectedContext context, string PreferenceSystem)
        {
            context.InvokeAsync(new LoadPreferencesCommand { PreferenceSystem = PreferenceSystem }).Wait();
        }
    }
}
