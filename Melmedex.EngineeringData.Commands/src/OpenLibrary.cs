using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Utilities;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Commands.Attributes;

using System.Collections; //IEnumerator
using Memento = System.Collections.Generic.Dictionary<string, object>;
using Melmedex.Core.Events;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <category>Engineering Data</category>
    /// <para>Opens a library of engineering information so that it can be viewed and if permissions allow, edited.</para>
    /// </summary>
    /// <example>
    /// <para>This code shows how to open a library from the provided samples.</para>
    /// <code>
    /// installDir = r"C:\Program Files\MELMEDEX Inc\v121"
    /// library1 = EngData.OpenLibrary(
    ///    Name="General Materials",
    ///    Source=installDir+r"\Addins\EngineeringData\Samples\General_Materials.xml")
    /// </code>
    /// </example>
    [Command("OpenLibrary", Exposure = ExposureLevel.Public)]
    public class OpenLibrary : ICommand
    {
        /// <summary>
        /// <para>The name of the Engineering Data library.</para>
        /// </summary>
        [Parameter(IsOptional=true, Exposure=ExposureLevel.Hidden)]
        public string Name;
        
        /// <summary>
        /// <para>The source of the library.</para>
        /// </summary>
        [Parameter(SpecType=typeof(UniqueIDSpec))]
        public string Source;

        /// <summary>
        /// <para><B>BETA</B>The company which published the data provider which can access the Source.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "MELMEDEX", Exposure = ExposureLevel.Hidden)]
        public string Company;

        /// <summary>
        /// <para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "Disk", Exposure = ExposureLevel.Hidden)]
        public string ProviderName;

        /// <summary>
        /// <para>The DataContainerReference for the library that was opened.</para>
        /// </summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "library", DeprecatedAlias = "Container")]
        public Output<DataContainerReference> Library;

        /// <summary>
        /// Set only when Execute finds the record already loaded; Redo and Undo then do nothing, so
        /// a repeat open neither reloads nor unloads the library.
        /// </summary>
        bool alreadyOpened = false;
        bool containerInProject = false;
        /// <summary>
        /// Set when this command registered the record, so Undo removes the library from the
        /// manager instead of only unloading its container.
        /// </summary>
        bool newLib = false;
 
        /// <summary>
        /// <see cref="ICommand.Execute"/>
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (string.IsNullOrEmpty(Source))
            {
                throw new ArgumentNullException("The Source argument must be provided.");
            }
            string dataSourceString = EngineeringData.Commands.Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);
            try
            {
                // Called only to check that a reader exists for this source; the returned format
                // is discarded and the real format is taken from ReadMaterialsWithoutUndo.
                DataProvider.DataProviderManager.GetFormat(dataSourceString, EngineeringDataType.Materials);
            }
            catch (DataProvider.UnknownFormatException)
            {
                throw new System.FormatException(Locale.NoReaderSupport);
            }

            // Records are keyed by the combined data source string, not by Source alone.
            LibraryRecord record = Addin.LibraryManager.GetRecord(dataSourceString);
            EDContainer container = null;
            
            if (record == null)
            {
                record = Addin.LibraryManager.AddNormalLibrary(dataSourceString, Name);
                newLib = true;
            }
            // An already loaded record returns early, before any event is published, so listeners
            // hear nothing for a repeat open.
            if (record.IsLoaded) // The record is already loaded into the project.
            {
                alreadyOpened = true;
                if (this.Library != null)
                    this.Library.Set(record.Container.ContainerReference);
                return;
            }
            if (record.Container == null)
            {
                container = record.CreateContainer(context.Project);
            }
            else // The record is already added to the project and later has been loaded again
            {
                // Container kept from an earlier unload; Undo must leave it in the project, since
                // this command did not add it.
                container = record.Container;
                containerInProject = true;
            }

            // Starts with no container reference; it is replaced below once a container exists.
            var evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", null);
            if (container != null)
            {
                // A reused container may already hold its materials, so it is read only once.
                // Source, Format and Populated are set under the same write lock so other code
                // never sees a populated flag without data.
                if (!container.Populated)
                {
                    string format;
                   using (LockingHelper.ContainerWriteLockAndGC(context, container.ContainerReference))
                   {
                       ReadMaterials.ReadMaterialsWithoutUndo(context, container, dataSourceString, out format, null);
                       container.Source = dataSourceString;
                       container.Format = format;
                       container.Populated = true;
                   }
                }

                if (this.Library != null)
                    this.Library.Set(container.ContainerReference);

                evt = new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", container.ContainerReference);
            }
            else
            {
                // Unlike the other branches, this writes to Library without a null check.
                this.Library.Set(null);
            }

            // Waits for subscribers to handle the change before the command completes.
            context.EventManager.PublishAndWait(evt);
        }


        /// <summary>
        /// <see cref="IUndoRedo.Redo"/>
        /// </summary>
        public void Redo(IFullContext context)
        {
            // Redo runs Execute again; the flags keep their values from the first run unless
            // Execute sets them again.
            if (alreadyOpened)
            {
                return;
            }
            Execute(context);
        }

        /// <summary>
        /// <see cref="IUndoRedo.Undo"/>
        /// </summary>
        public void Undo(IFullContext context)
        {
            if (alreadyOpened)
            {
                return;
            }
            // Looked up by the same data source string that Execute built from Source,
            // Company and ProviderName.
            LibraryRecord record = Addin.LibraryManager.GetRecord(EngineeringData.Commands.Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName));
            if (newLib)
            {
                // The container is removed under its write lock, and its materials are discarded
                // with it.
                using (LockingHelper.ContainerWriteLockAndGC(context, record.Container.ContainerReference))
                {
                    Addin.LibraryManager.Remove(context, record.Container);
                }
                return;
            }
            // Only a container this command created is unloaded; a container that was already in
            // the project stays loaded.
            if(!containerInProject)
            {
                using (LockingHelper.ContainerWriteLockAndGC(context, record.Container.ContainerReference))
                {
                    record.UnloadContainer(context);
                }
            }
        }

    }
}
