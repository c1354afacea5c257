/*
 * Loads materials into a container: if the add-in has not yet initialized, the library is
 * initialized first, then materials are read from the given file and the read is awaited.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    [Command("LoadEngineeringDataLibrary")]
    [DataContainerMethodForJournaling("Engineering Data", "LoadLibrary")]
    public class LoadEngineeringDataContainer : ICommand
    {
        [Parameter]
        public DataContainerReference container;

        [Parameter(IsOptional = true)]
        public string file;

        public void Execute(IFullContext context)
        {
            if (!Addin.HasInitialized)
            {
                InitializeEngineeringDataLibrary.ExecuteInitialize(context);
            }

            // Only an exact empty string skips the read, so a null file still reaches the material
            // read.
            if (file != string.Empty)
            {
                ReadMaterialsInvoker.InvokeAndWait(context, container, file, null, null);
            }

            return;
        }

    }
}
