/*
 * Creates a new normal library at a file path: it registers a library record, creates the record's
 * container in the project, writes an initial MatML file for disk sources, returns the container
 * reference and publishes a favorites-changed event. Execute first turns the given path into a
 * data source string, then branches on whether a record already exists there. The fields created
 * and libraryRec carry state from Execute to Undo and Redo. Undo removes the record and its disk
 * provider entry, and Redo reruns Execute only when the earlier run created the library.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.MatMLReaderWriter;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [Command("CreateLibrary", Exposure = ExposureLevel.Public)]
    public class CreateLibrary : ICommand
    {
        [Parameter]
        public string Name;

        /// <summary>
        /// May hold a data source string or a plain local path, which Execute converts; callers can
        /// still pass it as TargetPath.
        /// </summary>
        [Parameter(IsOptional = true, DeprecatedAlias = "TargetPath", SpecType = typeof(FilePathSpec))]
        public string FilePath;

        [Parameter(IsOptional = true,Exposure = ExposureLevel.Hidden)]
        public string Format;

        /// <summary>
        /// Holds the new container reference when a library is created, and null when a normal
        /// library already exists at the path.
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "library")]
        public Output<DataContainerReference> Library;

        /// <summary>
        /// Set only when Execute added a new record; Undo and Redo act only when it is true.
        /// </summary>
        private bool created;

        /// <summary>
        /// Record found or added by Execute, kept so that Undo can reach its data source string and
        /// container.
        /// </summary>
        private LibraryRecord libraryRec;

        public void Execute(IFullContext context)
        {
            // Execute always writes in MatML31, whatever Format was given.
            this.Format = "MatML31";
            string fullPath = this.FilePath;
            // A string that is not already a valid data source is wrapped into a local-file source
            // string; valid strings pass through unchanged.
            if (!DataProviderManager.IsValidDataSourcePath(this.FilePath))
            {
                fullPath = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(this.FilePath, true);
            }

            this.libraryRec = Addin.LibraryManager.GetRecord(fullPath);
            // A null record means no library is registered at this source yet.
            if (this.libraryRec == null)
            {
                this.libraryRec = Addin.LibraryManager.AddNormalLibrary(fullPath, this.Name);
                this.libraryRec.CreateContainer(context.Project);

                // The initial file is written only for disk sources; any other source removes the
                // new record and container again, then throws.
                if (DataProviderManager.DiskUtil.DataSourceIsFromDiskProvider(fullPath))
                {
                    // A read lock on the new container is held while its materials are written to
                    // fullPath.
                    using (context.ContainerReadLock(this.libraryRec.Container.ContainerReference))
                    {
                        WriteMaterials.WriteMaterialForContainer(context, this.libraryRec.Container.ContainerReference, this.Format, fullPath, string.Empty, true, true, false, false, false, false);
                    }
                }
                else
                {
                    // The record is removed under the graphing and curve-fit write locks, as Undo
                    // also does.
                    using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                    {
                        Addin.LibraryManager.Remove(context, fullPath);
                    }

                    throw new Exception("Could not locate Library : " + fullPath);
                }

                if (this.Library != null)
                {
                    this.Library.Set(this.libraryRec.Container.ContainerReference);
                }

                this.created = true;

                // Listeners learn of the new container through the favorites-changed event.
                var containerUpdateEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged",
                                                                    "EngineeringData",
                                                                    this.libraryRec.Container.ContainerReference);
                context.EventManager.PublishAndWait(containerUpdateEvent);
            }
            else if (this.libraryRec.IsNormalLibrary)
            {
                // An existing normal library is left as it is, and created stays false, so a later
                // Undo removes nothing.
                if (this.Library != null)
                {
                    this.Library.Set(null);
                }
            }
            else
            {
                throw new Exception("Does this code get hit?");
            }
        }

        public void Redo(IFullContext context)
        {
            if (this.created)
            {
                // Undo has removed the record by this point, so Execute takes the creation path
                // again and rewrites the file.
                this.Execute(context);
            }
        }

        public void Undo(IFullContext context)
        {
            this.Format = "MatML31";
            if (this.created)
            {
                using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                {
                    // The record's data source string is used because it holds the resolved path,
                    // not the raw FilePath.
                    string filePath = libraryRec.DataSourceAsString;
                    Addin.LibraryManager.Remove(context, filePath);
                    // Also drops the disk provider's entry for the same source string.
                    Melmedex.EngineeringData.DataProvider.DataProviderManager.DiskUtil.RemoveFromDiskProviderByDataSourceString(filePath);
                }

// Arrangement of favorites has been changed.
                if (this.libraryRec != null)
                {
                    using (context.ContainerReadLock(libraryRec.Container.ContainerReference))
                    {
                        var containerUpdateEvent = new EDAStandardDataEvent("EngineeringData:FavoriteChanged",
                                                                            "EngineeringData",
                                                                            this.libraryRec.Container.ContainerReference);
                        context.EventManager.PublishAndWait(containerUpdateEvent);
                    }
                }
            }
            else if (this.libraryRec != null && !this.libraryRec.IsNormalLibrary)
            {
                throw new Exception("Is this Called?");
            }
        }
    }
}
