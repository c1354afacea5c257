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
    public class ExternalDataMaterialFieldDataOutputEntityReader
    {
        public const string TypeString = "ExternalDataMaterialFieldDataOutput";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ExternalDataMaterialFieldDataOutputEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type ExternalDataMaterialFieldDataOutput, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }

        public DataReference TransferFile =>
                (DataReference)(_project.GetProperty(_entity, @"TransferFile"));

        public List<DataReference> InputFiles =>
                (List<DataReference>)(_project.GetProperty(_entity, @"InputFiles"));

        public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
        {
            return new ExternalDataMaterialFieldDataOutputEntityReader(entity, project).TransferFile;
        }

        public static void SetTransferFile(DataReference entity,
                                      DataReference TransferFile,
                                      Project project)
        {
            new ExternalDataMaterialFieldDataOutputEntityWriter(entity, project).TransferFile = TransferFile;
        }

        public static List<DataReference> GetInputFiles(DataReference entity, IReadDataModel project)
        {
            return new ExternalDataMaterialFieldDataOutputEntityReader(entity, project).InputFiles;
        }

        public static void SetInputFiles(DataReference entity,
                                      List<DataReference> InputFiles,
                                      Project project)
        {
            new ExternalDataMaterialFieldDataOutputEntityWriter(entity, project).InputFiles = InputFiles;
        }

    }

}
