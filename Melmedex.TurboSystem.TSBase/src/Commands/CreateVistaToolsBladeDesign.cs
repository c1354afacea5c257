/*
 * Creates a new project container and fills it with a turbo blade design. Subclasses supply the
 * container type and the main entity. Execute adds the container to the project under Name,
 * reports its reference through the optional output, then builds the entity and its provider
 * objects.
 */
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    public abstract class CreateVistaToolsBladeDesign : ICommand
    {
        [ParameterAttribute]
        public string Name;
        [ParameterAttribute]
        public Output<DataContainerReference> CreatedContainer;
        /// <summary>
        /// Called only inside the write lock on the new container, so implementations can add
        /// objects to cont; every provider below is built on the returned object's data reference.
        /// </summary>
        abstract public DataObject CreateMainEntity(string name, DataObjectContainer cont);
        abstract public string GetContainerType();

        public void Execute(IFullContext context)
        {
            DataObjectContainer newCont = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(TSBaseAddin)), GetContainerType());

            context.Project.AddContainer(newCont, Name, TSBaseAddin.ContainerKey);

            // The output parameter is optional; when it is null, the container is still created
            // and added.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(newCont.ContainerReference);
            }

            // Entity and providers are created only while the container's write lock is held,
            // after the container has already joined the project.
            using (context.ContainerWriteLock(newCont.ContainerReference))
            {
                DataObject vistaTurbo = CreateMainEntity(Name, newCont);
           
                // Provider objects are not stored here; only their constructors run, each given
                // the main entity's reference and the container.
                new TFGeometryProvider(vistaTurbo.GetDataReference(), newCont);
                new TFPhysicsProvider(vistaTurbo.GetDataReference(), newCont);

                new VistaAFDMeanlineProvider(vistaTurbo.GetDataReference(), newCont);
                new VistaAFDDesignProvider(vistaTurbo.GetDataReference(), newCont);
                new VistaCCDBladeDesignProvider(vistaTurbo.GetDataReference(), newCont);
            }
        }
    }     
}
