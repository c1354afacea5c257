/*
 * Creates a new Engineering Data system from the Schematic template named "EngData" and loads the
 * materials in FilePath into it. Execute finds the template under a read lock and creates the
 * system with the PauseLoadingDefaultResuorce flag set. It then takes the data container of the
 * system's first component and reads the file into that container. The containerRef field carries
 * that container from Execute to Undo, which deletes it. Redo runs Execute again.
 */
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [CommandAttribute("ImportEngineeringData", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.API)]
    public class ImportEngineeringData : ICommand
    {
        [Parameter]
        public string FilePath;
        /// <summary>
        /// Set only by Execute, and only when the new system has at least one component; Undo
        /// deletes whatever container it names.
        /// </summary>
        DataContainerReference containerRef;

        ///<Execute>
        public void Execute(IFullContext context)
        {
            //Get engineering data template
            var staticContainer = context.Project.GetStaticContainer("Schematic");

            DataReference edtemplate = null;
            // The read lock covers just the scan. The first reference named "EngData" wins, and if
            // none matches, edtemplate stays null.
            using (LockHelper.ContainerReadLock(context, staticContainer))
            {
                foreach (var item in context.Project.GetDataReferencesByType(staticContainer, "Template"))
                {
                    if (item.Name == "EngData")
                    {
                        edtemplate = item;
                        break;
                    }
                }
            }

            //Create new Engineering Data
            var defaultMaterialLoading = InitializeEngineeringDataLibrary.PauseLoadingDefaultResuorce;
            DataReference edReference = null;
            try
            {
                // The flag is true only around the creation call; the finally block puts back the
                // value saved above, even if creation throws.
                InitializeEngineeringDataLibrary.PauseLoadingDefaultResuorce = true;
                edReference = Melmedex.ProjectSchematic.Commands.CreateSystemCommand.InvokeAndWait(context, edtemplate, "Engineering Data");
            }
            finally
            {
                InitializeEngineeringDataLibrary.PauseLoadingDefaultResuorce = defaultMaterialLoading;
            }
            // A null result ends the command before any file is read.
            if (edReference == null) return;
            List<DataReference> components;
            using (LockHelper.ContainerReadLock(context, edReference.Container))
            {
                components = (List<DataReference>)context.Project.GetProperty(edReference, "Components");
            }

            // Find the Material Data Container
            if (components.Count > 0)
            {
                // Only the first component is consulted; any others are ignored.
                using (LockHelper.ContainerReadLock(context, components[0].Container))
                {
                    containerRef = (DataContainerReference)context.Project.GetProperty(components[0], "DataContainer");
                }

                // Check if Engineering Data Container exists
                Util.GetEDContainer(context, containerRef, false);

                //Load files into the created Library
                ReadMaterialsInvoker.InvokeAndWait(context, containerRef, FilePath, null, null);
            }
        }

        ///<Redo>
        public void Redo(IFullContext context)
        {
            // re-Execute the Command
            this.Execute(context);
        }

        ///<Undo>
        public void Undo(IFullContext context)
        {
            // Undo Item Creation
            DeletingContainerInvoker.InvokeAndWait(context, containerRef);
        }
    }
}
