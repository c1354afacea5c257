/*
 * Adds a container of the Polyflow solution type to the project under the given name, then fills
 * it with its standard data objects. Each object is created only when the matching Utilities
 * lookup on the new container finds none, and each creation runs under its own write lock on that
 * container. The external data output is found or created before the external data setup, because
 * the setup's transfer reference is taken from it. The reference returned when the container was
 * added is handed back through the optional output.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Polyflow.Data;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Creates a Polyflow "Solution" Container
    /// </summary>
    [Command(Namespace = "Polyflow", Exposure = ExposureLevel.Protected)]
    public partial class CreateSolution
    {
        /// <summary>
        /// Name of the Container to create
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Returns the reference of the created container
        /// </summary>
        [Parameter(IsReturnValue = true)]
        [Optional]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            Console.WriteLine(" === start of CreateSolutionContainer ..");
            // The type string passed here selects the kind of container that the following lookups
            // and constructors work on.
            PFLContainer container = new PFLContainer("Melmedex.Polyflow.Addin:PolyflowSolution");
            Console.WriteLine(" PFLContainer {0} created", container.GetTypeString());
            // The container is added to the project before any object is created, so every later
            // lookup and write lock can use its ContainerReference.
            DataContainerReference createdRef = context.Project.AddContainer(container, Name, Addin.polyflowResContainerKey);

            // This check-then-create pattern repeats for each object, so an object the lookup
            // already finds in the container is left as it is and no duplicate is made.
            if (Utilities.GetPolyflowResObject(container.ContainerReference, context) == null)
            {
                // The lock is held only while the object is built and is released at the end of
                // the using block; each later step takes the lock again.
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    PolyflowSolution solution = new PolyflowSolution(container);
                    solution.ConnectPropertiesModifiedEvent();
                }
            }

            if (Utilities.GetPolyflowRcObject(container.ContainerReference, context) == null)
            {
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    new PolyflowRc(container);
                }
            }

            if (Utilities.GetPolyflowPostObject(container.ContainerReference, context) == null)
            {
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    new PolyflowPost(container);
                }
            }

            // The output object is kept in a local variable because the setup block below needs
            // its data reference.
            ExternalDataOutput externalDataOutput = (ExternalDataOutput)Utilities.GetExternalDataOutputObject(container.ContainerReference, context);
            if (externalDataOutput == null)
            {
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    externalDataOutput = new ExternalDataOutput("ExternalDataOutput", container);
                }
            }

            if (Utilities.GetExternalDataSetupObject(container.ContainerReference, context) == null)
            {
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    ExternalDataSetupDataTransferProvider externalDataSetup = new ExternalDataSetupDataTransferProvider("ExternalDataSetup", container);
                    // By this point externalDataOutput holds either the object that was found or
                    // the one just created above, so the setup is linked to the output in this
                    // same container.
                    externalDataSetup.TransferDataObject = externalDataOutput.GetDataReference();
                }
            }

            if (Utilities.GetComponentSolveSettingsEntity(container.ContainerReference, context) == null)
            {
                using (context.ContainerWriteLock(container.ContainerReference))
                {
                    // These three objects are created together, but only when the component solve
                    // settings entity is missing; they are not checked one by one.
                    new PolyFlowComponentSolveSettingsEntityFactory().Create("HiddenPollingComponentSolveSettings", container);
                    ExpertProperties.NewExpertProperties(container);
                    ComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(container);
                }
            }

            // The reference from AddContainer is the only result and is passed back through the
            // optional CreatedContainer parameter.
            Output.SetIfNotNull(CreatedContainer, createdRef);
            Console.WriteLine(" === end of CreateSolutionContainer ..");
        }
    }
}
