using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
    [Command("StartFuseTool", Namespace = "Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "StartFuseTool")]
    public partial class StartFuseTool : ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Setup Container
        /// </summary>
        [Parameter]
        public DataContainerReference SetupContainer;

        /// <summary>
        /// Starts Polyfuse given a Polyflow Setup Container
        /// <example> 
        /// <code>
        ///     setup1.StartFuseTool()
        /// </code>
        ///     This command will launch the mesh manipulation tool (Polyfuse) on the selected Setup cell. 
        /// </example>
        /// </summary>
       
        public void Execute(IFullContext context)
        {
            // Preferences are initialized and awaited before the setup object is looked up or
            // created, so a newly created PolyfuseSetup sees them.
            InitSetupPreferences.InvokeAndWait(context, SetupContainer);
           
            DataObjectContainer setupContainer;
            PolyfuseSetup setupObject = (PolyfuseSetup)Utilities.GetPolyfuseSetupObject(this.SetupContainer, context);
            // A missing setup object is created here instead of aborting, so the tool can always
            // be opened on a setup cell.
            if (setupObject == null)
            {
                // The as-cast gives null if the container is not a DataObjectContainer, and the
                // lock call then dereferences it.
                setupContainer = context.Project.GetContainerObject(SetupContainer, Addin.polyflowDatContainerKey) as DataObjectContainer;
                //Prevent the container from being unexpectedly unloaded by other commands
                using (context.ContainerWriteLock(setupContainer.ContainerReference))
                {
                    // Construction happens while the write lock is held; the lock is released
                    // before the tool starts.
                    setupObject = new PolyfuseSetup(setupContainer);                   
                }
            } 
            // Runs on either the existing or the freshly created setup object.
            setupObject.StartPolyfuse(context);
        }

    }
}
