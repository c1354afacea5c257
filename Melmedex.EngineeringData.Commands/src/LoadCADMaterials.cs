using System.IO;
using System.Collections.Generic;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.ProjectSchematic.Commands;

namespace Melmedex.EngineeringData.Commands
{
    #region LoadCADMaterials

    /// <summary>
    /// Performs creation of a <c>LibraryRecord</c> for the given CAD source file and will read in the source file if no user library exists for the the system.
    /// </summary>
    [CommandAttribute("LoadCADMaterials", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    public class LoadCADMaterials : ICommand
    {
        /// <summary>
        /// The source of the CAD system.
        /// </summary>
        [ParameterAttribute]
        public string Source;

        // This is optional - tells the calling context whether the system has an Engineering Data container.
        [ParameterAttribute(IsReturnValue = true, IsOptional = true)]
        public Output<DataContainerReference> Container;

        public void Execute(IFullContext context)
        {
            // find associated cad system

            // Get CAD Directory - need to only get up to the component
            DirectoryInfo sysDir = System.IO.Directory.GetParent(Source);
            // Access the system from the directory
            DataReference systemRef = null;
            DataContainerReference schematicContainer = context.Project.GetStaticContainer(CreateSchematicCommand.StaticID);
            foreach (DataReference dr in ProjectSchematicHelper.GetDataReferencesByType(context, schematicContainer, "System"))
            {
                using (LockHelper.ContainerReadLock(context, dr.Container))
                {
                    // No break here, so if several systems share the directory name the last one
                    // found wins.
                    if (context.Project.GetProperty(dr, "UniqueSystemDirectoryName") as string == sysDir.Name)
                    {
                        systemRef = dr;
                    }
                }
            }
            DataContainerReference cadDataContainer = null;

            if (systemRef != null)
            {
                using (LockHelper.ContainerReadLock(context, systemRef.Container))
                {
                    foreach (DataReference compRef in context.Project.GetProperty(systemRef, "Components") as IEnumerable<DataReference>)
                    {
                        DataContainerReference cRef = context.Project.GetProperty(compRef, "DataContainer") as DataContainerReference;
                        using (LockHelper.ContainerReadLock(context, cRef))
                        {
                            // Takes the first component whose container is of the Engineering Data
                            // type; the string must match that type name exactly.
                            if (context.Project.GetContainerType(cRef) == "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                            {
                                cadDataContainer = cRef;
                                break;
                            }
                        }
                    }
                }
            }

            // With no matching system or Engineering Data component the command does nothing and
            // Container stays unset.
            if (cadDataContainer != null)
            {
                // The source URI is the key used to look up an existing record, so the same file
                // maps to the same record.
                string sourceUri = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(Source, true);

                LibraryRecord cadLibrary = Addin.LibraryManager.GetRecord(sourceUri);

                EDContainer cadRecordContainer = null;

                if (cadLibrary != null && cadLibrary.IsLoaded)
                {
                    // A write lock with garbage collection is held while the old materials are
                    // deleted and the container removed.
                    using (LockingHelper.ContainerWriteLockAndGC(context, cadLibrary.Container.ContainerReference))
                    {
                        cadLibrary.UnloadContainer(context);
                    }
                }
                else if (cadLibrary == null)
                {
                    cadLibrary = Addin.LibraryManager.AddCADLibrary(context, cadDataContainer, sourceUri, Path.GetFileNameWithoutExtension(Source));
                }

                // After the unload above a record that was loaded is no longer loaded, so this
                // branch runs only if the container survives.
                if (cadLibrary.IsLoaded)
                {
                    // It shouldn't be possible for the CAD system to have already read in the source. But if a bug comes up as to discover this I'm leaving this in for the time being.
                    if (Container != null)
                    {
                        // Set the container to be returned to the calling context
                        Container.Set(cadLibrary.Container.ContainerReference);
                    }
                    return;
                }
                else
                {
                    // If saving a new file then do read to create the container - LibraryRecord doesn't create a container when you do a Save As...
                    cadLibrary = Addin.LibraryManager.AddCADLibrary(context, cadDataContainer, sourceUri, Path.GetFileNameWithoutExtension(Source));

                    if (cadLibrary.Container == null)
                    {
                        cadRecordContainer = cadLibrary.CreateContainer(context.Project);
                    }
                    else
                    {
                        cadRecordContainer = cadLibrary.Container;
                    }

                    // The default event carries no container reference, which is what gets
                    // published if no container could be made.
                    EDAStandardDataEvent fcEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", null); // assume we're setting this to null

                    // If there is a reader then read the data
                    if (cadRecordContainer != null)
                    {
                        // The disk is read only into an empty container, so an already populated
                        // container is never read twice.
                        if (!cadRecordContainer.Populated)
                        {
                            ReadMaterials diskReader = new ReadMaterials();
                            diskReader.Container = cadRecordContainer.ContainerReference;
                            diskReader.Source = Source;
                            diskReader.Execute(context);
                            // Source is set after the read, to the plain file path rather than the
                            // URI.
                            cadRecordContainer.Source = Source;
                        }
                        if (Container != null)
                        {
                            // Set the container to be returned to the calling context
                            Container.Set(cadRecordContainer.ContainerReference);
                        }

                        fcEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", cadRecordContainer.ContainerReference);
                    }
                    else
                    {
                        if (Container != null)
                        {
                            Container.Set(null);
                        }
                    }
                    // Published on both paths, and the call waits for handlers before the command
                    // returns.
                    context.EventManager.PublishAndWait(fcEvent);
                }
            }
        }
    }
    #endregion //LoadCADMaterials
}
