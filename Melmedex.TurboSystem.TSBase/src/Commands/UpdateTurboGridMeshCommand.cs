/*
 * Finds the first TurboMesh in the given container and updates it. When the mesh's UseInitCCL flag
 * is set, the update sits between an EditMeshCommand call and an "Exit" method invoked on the same
 * container, and both are waited on. Otherwise Update runs directly.
 */
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Messaging;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("UpdateTurboGridMesh", Namespace = "Turbo",Exposure= ExposureLevel.Ignored)]
    public class UpdateTurboGridMeshCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;
        public void Execute(IFullContext context)
        {
            //Fetch the TurboMesh object from the specified container
            TurboMesh turboMesh = null;
            // This lookup, unlike the one in the performance map command, takes no container read
            // lock.
            var turboMeshCont = (DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
            // Only the first TurboMesh found is used.
            foreach (var t in turboMeshCont.GetDataObjectsByType<TurboMesh>())
            {
                turboMesh = t;
                break;
            }
            if (turboMesh == null)
            {
                throw new System.IO.InvalidDataException("No TurboMesh object found in Turbo Mesh Cell.");
            }

            //Update Mesh

            if (turboMesh.UseInitCCL)
            {
                EditMeshCommand.InvokeAndWait(context, this.Container, false, false);
                turboMesh.Update(context);
                // Exit is invoked only after Update returns, so if Update throws, this call is not
                // reached.
                context.InvokeMethodAndWait(this.Container, "Exit", new ArgumentDictionary());
            }
            else
            {
                turboMesh.Update(context);
            }

        }
    }

}
