/*
 * Command that runs InitSetupPreferences for the given setup container, then gets that container's
 * PolymatSetup and calls StartPolymat on it. If no PolymatSetup exists yet, one is built from the
 * container's data object container.
 */
using System.Runtime.CompilerServices;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Polyflow
{
    [Command("StartMaterialsTool", Namespace = "Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "StartMaterialsTool")]
    public partial class StartMaterialsTool : ICommand
    {
        [Parameter]
        public DataContainerReference SetupContainer;
        public void Execute(IFullContext context)
        {
            InitSetupPreferences.InvokeAndWait(context, SetupContainer);

            // A null result or a result of any other type fails this pattern match, so both cases
            // lead to building a new PolymatSetup.
            if (Utilities.GetPolymatSetupObject(SetupContainer, context) is not PolymatSetup pmSetup)
            {
                DataObjectContainer setupContainer = context.Project.GetContainerObject(SetupContainer, Addin.polyflowDatContainerKey) as DataObjectContainer;
                // The new PolymatSetup is built inside a write lock on the container's own
                // reference.
                using (context.ContainerWriteLock(setupContainer.ContainerReference))
                {
                    pmSetup = new PolymatSetup(setupContainer);
                }
            }
            pmSetup.StartPolymat(context);
        }
    }
}
