/*
 * Checks whether a solution container may be reset, and throws if it may not; it changes nothing
 * itself. It looks up the solution, preference, post and external output objects for the container
 * and stops with an ApplicationException at the first one that is missing. The solution and
 * preference objects are each asked to check their busy state for a reset, and either check can
 * throw. Finally, any lock file under the working directory's Outputs folder blocks the reset with
 * an ApplicationBusyException.
 */
using System;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager.Data;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;

using Melmedex.Core.ProgressMonitoring;



using System.IO;
using Melmedex.Core.Locale;




namespace Melmedex.Polyflow
{
    // check that the application is not busy, if it is busy throw an exception
	/// <summary>
    /// About to Reset the Polyflow Solution container : check if no application is running.
    /// if yes, no reset is possible
    /// </summary>
    [Command("AboutToResetSolution", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "AboutToResetSolution")]
    public partial class AboutToResetSolution : ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Solution container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #region ICommand Members

        /// <summary>
        /// Returns normally only when all four objects exist, neither busy check throws, and no
        /// .lck file is found under Outputs.
        /// </summary>
        public void Execute(IFullContext context)
        {
            PFLContainer solContainer = context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey) as PFLContainer;

            PolyflowSolution pflsol = Utilities.GetPolyflowResObject(Container, context) as PolyflowSolution;
            PolyflowPost pflpst = Utilities.GetPolyflowPostObject(Container, context) as PolyflowPost;
            PolyflowRc pflrc = Utilities.GetPolyflowRcObject(Container, context) as PolyflowRc;
            ExternalDataOutput eo = Polyflow.Utilities.GetExternalDataOutputObject(Container, context) as ExternalDataOutput;           

            // The checks run in a fixed order, so the solution object's busy check runs before the
            // preference object is even tested for null.
            if (pflsol == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolyflowSolution object not found"));
            }
            else
            {
                // check for busy application
                pflsol.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Reset);
            }
            if (pflrc == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolyflowPreference object not found"));
            }
            else
            {
                // check for busy application
                pflrc.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Reset);
            }
            // The post and external output objects only have to exist; neither gets a busy check.
            if (pflpst == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolyflowPost object not found"));
            }
            if (eo == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: ExternalDataOutput object not found"));
            }

            // The working directory comes from the preference object, which is why that object had
            // to be found and checked first.
            string workdir = pflrc.GetWorkingDirectory(context);
            string outputDir = Path.Combine(workdir, "Outputs");

            // check files checked-in state
            string[] filesChecked = Directory.Exists(outputDir) ? Directory.GetFiles(outputDir, "*.lck", System.IO.SearchOption.AllDirectories) : new string[0];
            // When Outputs does not exist the array is empty and nothing is thrown. A single .lck
            // file at any depth, such as Outputs/a/b/x.lck, is enough to block the reset.
            if (filesChecked.Length != 0)
            {
                throw new ApplicationBusyException(Message.Format("{0} is not possible while {1} is running.",
                    PFLApplicationBusyOperations.EnumToTranslatedString(PFLApplicationBusyOperationEnums.Reset),
                    "CFD-Post"));
            }


        }
        #endregion
    }
}
