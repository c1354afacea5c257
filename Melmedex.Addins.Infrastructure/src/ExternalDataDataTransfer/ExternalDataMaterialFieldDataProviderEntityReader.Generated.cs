using System;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataMaterialFieldDataProviderEntityReader
    {
        public const string TypeString = "ExternalDataMaterialFieldDataProvider";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ExternalDataMaterialFieldDataProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type ExternalDataMaterialFieldDataProvider, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }

    }

}
