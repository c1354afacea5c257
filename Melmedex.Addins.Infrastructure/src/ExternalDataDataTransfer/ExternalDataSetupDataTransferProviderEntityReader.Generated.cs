using System;
using System.Reflection;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataSetupDataTransferProviderEntityReader
    {
        public const string TypeString = "ExternalDataSetup";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ExternalDataSetupDataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type ExternalDataSetup, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }

        public string ImportType =>
                (string)(_project.GetProperty(_entity, @"ImportType"));

        public static string GetImportType(DataReference entity, IReadDataModel project)
        {
            return new ExternalDataSetupDataTransferProviderEntityReader(entity, project).ImportType;
        }

        public static void SetImportType(DataReference entity,
                                      string ImportType,
                                      Project project)
        {
            new ExternalDataSetupDataTransferProviderEntityWriter(entity, project).ImportType = ImportType;
        }

    }

}
