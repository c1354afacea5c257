/*
 * Duplicates a container through FoundationAddin, then clears connection maps on the copy and
 * prunes its external files. The duplicate is made first, using the upstream map and the system
 * properties. Its data object container is then looked up with TSBaseAddin.ContainerKey. For each
 * of three object types, the first instance found, if any, has a named connection property
 * replaced with an empty dictionary under a write lock on the new container. The optional output
 * is set before unused external files are removed from the new container.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ParameterManager;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Command class used to duplicate CFX cells.
    /// </summary>
    [Command("DuplicateTSBaseContainer", Namespace = "Turbo", Exposure = ExposureLevel.Internal)]

    public class DuplicateTSBaseContainerCommand
    {
        #region properties
        [Parameter]
        public String Name;

        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Passed unchanged to FoundationAddin.DuplicateContainer along with the source container
        /// and name.
        /// </summary>
        [Parameter]
        public Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap;

        /// <summary>
        /// Handed to the duplication as a Dictionary&lt;string, List&lt;string&gt;&gt; through an
        /// explicit cast.
        /// </summary>
        [Parameter]
        public SystemPropertyDictionary AllSystemProperties;

        /// <summary>
        /// Written with SetIfNotNull once the connection maps have been reset.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<DataContainerReference> CreatedContainer;
        #endregion

        /// <summary>
        /// Execute the command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            DataContainerReference createdContainer = FoundationAddin.DuplicateContainer(context, Name, Container, UpstreamContainerMap, (Dictionary<string, List<string>>)AllSystemProperties,
                    System.Reflection.Assembly.GetAssembly(typeof(TSBaseAddin)),
                    TSBaseAddin.ContainerKey);

            // This direct cast throws if the container object is not a DataObjectContainer.
            DataObjectContainer baseContainer = (DataObjectContainer)context.Project.GetContainerObject(createdContainer, TSBaseAddin.ContainerKey);

            // Only the first VistaAFDDesign is handled, and the null check skips the reset when
            // there is none.
            VistaAFDDesign design = baseContainer.GetDataObjectsByType<VistaAFDDesign>().TryFirst();
            if(design != null)
            {
                Dictionary<DataReference, Guid> designConnections = new Dictionary<DataReference, Guid>();
                // The write lock covers just the single SetProperty call and is released when the
                // using block ends.
                using (context.ContainerWriteLock(createdContainer))
                    context.Project.SetProperty(design.GetDataReference(), "MeanlineDataConnections", designConnections);
            }

            VistaAFDAnalysis analysis = baseContainer.GetDataObjectsByType<VistaAFDAnalysis>().TryFirst();
            if (analysis != null)
            {
                Dictionary<DataReference, Guid> designConnections = new Dictionary<DataReference, Guid>();
                using (context.ContainerWriteLock(createdContainer))
                    context.Project.SetProperty(analysis.GetDataReference(), "DesignDataConnections", designConnections);
            }

            VistaCCMBladeDesign design2d = baseContainer.GetDataObjectsByType<VistaCCMBladeDesign>().TryFirst();
            if (design2d != null)
            {
                Dictionary<DataReference, Guid> designConnections = new Dictionary<DataReference, Guid>(); 
                using (context.ContainerWriteLock(createdContainer))
                    context.Project.SetProperty(design2d.GetDataReference(), "CCDDataConnections", designConnections);
            }

            CreatedContainer.SetIfNotNull(createdContainer);

            // The container object is fetched again with `as`, so a result of another type reaches
            // the removal call as null.
            var baseContainerObject = context.Project.GetContainerObject(createdContainer, TSBaseAddin.ContainerKey);
            DataObjectContainer roOrStrContainerObject = baseContainerObject as DataObjectContainer;

            FoundationAddin.RemoveUnusedExternalFilesAfterDuplication(context, roOrStrContainerObject);
        }
    }
}
