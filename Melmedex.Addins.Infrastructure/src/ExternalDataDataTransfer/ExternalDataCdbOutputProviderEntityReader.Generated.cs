using System;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataCdbOutputProviderEntityReader
    {
        public const string TypeString = "ExternalDataCdbOutputProvider";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        public ExternalDataCdbOutputProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type ExternalDataCdbOutputProvider, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }

    }

}
