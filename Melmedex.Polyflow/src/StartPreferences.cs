/*
 * Command that, for one container, looks up a PolydataRc and a PolyflowRc. For each one found that
 * is not already running, it initializes its file and then starts the matching preferences: setup
 * preferences for PolydataRc, solution preferences for PolyflowRc.
 */
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Polyflow
{
    [Command("StartPreferences", Namespace = "Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "StartPreferences")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "StartPreferences")]
    public partial class StartPreferences : ICommand
    {
        [Parameter]
        public DataContainerReference Container;
        public void Execute(IFullContext context)
        {
            // An object that is absent, of another type or already running is skipped.
            if (Utilities.GetPolydataRcObject(Container, context) is PolydataRc polydataRc)
                if(!(polydataRc.isRunning()))
                {
                    // In each branch, InitFile is called before the start call.
                    polydataRc.InitFile(context);
                    polydataRc.StartSetupPreferences(context);
                }
            // This check does not depend on the first one, so either, both or neither object may
            // start.
            if (Utilities.GetPolyflowRcObject(Container, context) is PolyflowRc polyflowRc)
                if (!(polyflowRc.isRunning()))
                {
                    polyflowRc.InitFile(context);
                    polyflowRc.StartSolutionPreferences(context);
                }
        }
    }
}
