/*
 * Deletes the polyflow scratch folder under a solution's working directory. Execute resolves the
 * run-control and solution objects from Container and stops quietly if either is missing or a run
 * is in progress. It then walks down through the working directory, temporary and polyflow
 * folders, and returns at the first one that is absent.
 */
using System.IO;

using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.Polyflow
{
    [CommandAttribute("ClearTemporaryFiles", Namespace = "Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "ClearTemporaryFiles")]
    public partial class ClearTemporaryFiles : ICommand
    {
        [ParameterAttribute]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            PolyflowRc polRC = (Utilities.GetPolyflowRcObject(Container, context) as PolyflowRc);
            if (polRC == null)
                return;

            PolyflowSolution polRes = (Utilities.GetPolyflowResObject(Container, context) as PolyflowSolution);
            if (polRes == null)
                return;

            // Skipping while a run is active keeps a running solve's files in place.
            if (polRes.isRunning())
                return;
            
            string containerPath = polRC.GetWorkingDirectory(context);
            if (!Directory.Exists(containerPath))
                return;

            string temporaryPath = Path.Combine(containerPath, "temporary");
            if (!Directory.Exists(temporaryPath))
                return;

            string polyflowTempPath = Path.Combine(temporaryPath, "polyflow");
            if (!Directory.Exists(polyflowTempPath))
                return;
            // The recursive delete removes the folder and everything in it. Any I/O exception,
            // such as one for a locked file, propagates to the caller.
            Directory.Delete(polyflowTempPath, true);
        }


    }
}
