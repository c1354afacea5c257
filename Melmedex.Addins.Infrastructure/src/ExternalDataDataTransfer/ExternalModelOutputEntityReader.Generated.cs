using System;
using System.Collections.Generic;
using System.Reflection;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalModelOutputEntityReader
    {
        public const string TypeString = "ExternalModelOutput";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ExternalModelOutputEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type ExternalModelOutput, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }

        public DataReference TransferFile =>
                (DataReference)(_project.GetProperty(_entity, @"TransferFile"));

        public List<DataReference> InputFiles =>
                (List<DataReference>)(_project.GetProperty(_entity, @"InputFiles"));

        public List<DataReference> InputAssemblyFiles =>
                (List<DataReference>)(_project.GetProperty(_entity, @"InputAssemblyFiles"));

        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new ExternalModelOutputEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity,
                                      DataReference TransferFile,
                                      Project project)
        {
            new ExternalModelOutputEntityWriter(entity, project).TransferFile = TransferFile;
        }

        public static List<DataReference> GetInputFiles(DataReference entity, IReadDataModel project)
        {
            return new ExternalModelOutputEntityReader(entity, project).InputFiles;
        }

        public static void SetInputFiles(DataReference entity,
                                      List<DataReference> InputFiles,
                                      Project project)
        {
            new ExternalModelOutputEntityWriter(entity, project).InputFiles = InputFiles;
        }

        public static List<DataReference> GetInputAssemblyFiles(DataReference entity, IReadDataModel project)
        {
            return new ExternalModelOutputEntityReader(entity, project).InputAssemblyFiles;
        }

        public static void SetInputAssemblyFiles(DataReference entity,
                                      List<DataReference> InputAssemblyFiles,
                                      Project project)
        {
            new ExternalModelOutputEntityWriter(entity, project).InputAssemblyFiles = InputAssemblyFiles;
        }

    }

}
