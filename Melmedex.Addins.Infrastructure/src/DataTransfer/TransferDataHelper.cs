/*
 * Moves data between components. RetrieveData and ReleaseDataConnection reach an entity through
 * its ITransferData binding or, when it has none, by invoking the entity's method of the same name
 * and waiting for it. TransferData copies the files of an upstream container into a folder built
 * by GetDataTransferDirectory under a working directory. TransferedData keeps a container, a
 * transfer type and a file set together.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Utilities.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    public static class TransferDataHelper
    {

        /// <summary>
        /// Acquires the output data for the specified entity.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="entity"></param>
        /// <param name="connectionKey"></param>
        /// <returns></returns>
        public static DataReference RetrieveData(IFullContext context, DataReference entity, Guid connectionKey)
        {
            DataReference data = null;

            // The bound interface is tried first; the generic method invocation in the else branch
            // is the fallback for entities that do not bind to ITransferData.
            ITransferData iTransferData = DataModelHelper.TryBind<ITransferData>(context, entity);
            if (iTransferData != null)
            {
                data = iTransferData.RetrieveData(context, connectionKey);
            }
            else
            {
                // The invoked method fills this output object, which is registered under "Data".
                // Get is only read after InvokeMethodAndWait has returned, so the value is set by
                // then.
                var result = new Output<DataReference>();

                ArgumentDictionary args = new ArgumentDictionary();

                // These keys are the parameter names of the RetrieveData command: Entity,
                // ConnectionKey and Data.
                args.Add("Entity", entity);
                args.Add("ConnectionKey", connectionKey);
                args.Add("Data", result);

                context.InvokeMethodAndWait(entity, "RetrieveData", args);

                data = result.Get();
            }

            return data;
        }

        public static void ReleaseDataConnection(IFullContext context, DataReference entity, Guid connectionKey)
        {
            // If the entity names a container that the project no longer holds, the release is
            // skipped entirely. A null entity, or an entity with no container, still goes on to
            // the binding below.
            if (entity != null && entity.Container != null && !context.Project.HasContainer(entity.Container))
                return;
            
            ITransferData iTransferData = DataModelHelper.TryBind<ITransferData>(context, entity);
            if (iTransferData != null)
            {
                iTransferData.ReleaseDataConnection(context, connectionKey);
            }
            else
            {
                ArgumentDictionary args = new ArgumentDictionary();

                args.Add("Entity", entity);
                args.Add("ConnectionKey", connectionKey);

                context.InvokeMethodAndWait(entity, "ReleaseDataConnection", args);
            }
        }

        public static string GetDataTransferDirectory(string baseDirectory, DataContainerReference sourceContainer, string dataTransferType)
        {
            // Example: a base of "C:\work", a container named "Mesh" and a type of "Results" give
            // "C:\work\InputConnections\Mesh\Results". Each missing level is created on the way.
            baseDirectory = Path.Combine(baseDirectory, "InputConnections");
            if (!Directory.Exists(baseDirectory))
                Directory.CreateDirectory(baseDirectory);
            string connectionDirectory = Path.Combine(baseDirectory, sourceContainer.Name);
            if (!Directory.Exists(connectionDirectory))
                Directory.CreateDirectory(connectionDirectory);
            string dataDirectory = Path.Combine(connectionDirectory, dataTransferType);
            if (!Directory.Exists(dataDirectory))
                Directory.CreateDirectory(dataDirectory);

            return dataDirectory;
        }

        public static List<string> TransferData(IFullContext context, string containerWorkingDirectory, DataContainerReference upstreamContainer, string dataTransferType, Set<DataReference> transferFiles)
        {
            // Copy input data to the location specified
            var transferDir = GetDataTransferDirectory(containerWorkingDirectory, upstreamContainer, dataTransferType);

            // Copy all output files from the ComponentSystem to the expected transfer directory of the connectiondata object
            List<string> transferedFiles = new List<string>();
            foreach (DataReference file in transferFiles)
            {
                // Each file is copied from its Location property into the transfer folder under
                // its own file name, overwriting any existing file. Two sources with the same name
                // end up as one file, and that path is listed twice.
                var sourcePath = DataModelHelper.GetProperty<string>(context, file, "Location");
                var fileName = Path.GetFileName(sourcePath);
                var destPath = Path.Combine(transferDir, fileName);
                File.Copy(sourcePath, destPath, true);
                transferedFiles.Add(destPath);
            }
            return transferedFiles;
        }

    }

    /// <summary>
    /// Data object that represents files that are transfered between components 
    /// </summary>
    public class TransferedData
    {
        private DataContainerReference _container;
        private Set<DataReference> _files;
        private string _transferType;

        /// <summary>
        /// The given set is stored by reference, so later changes to it show through
        /// TransferedFiles.
        /// </summary>
        public TransferedData(DataContainerReference container, string transferType, Set<DataReference> files)
        {
            _container = container;
            _files = files;
            _transferType = transferType;
        }

        public DataContainerReference Container { get { return _container; } }
        public string TransferType { get { return _transferType; } }
        public Set<DataReference> TransferedFiles { get { return _files; } }
    }

}
