using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalDataSetupDataTransferProviderEntityWriter : ExternalDataSetupDataTransferProviderEntityReader
    {
        private readonly Project _project;
        public ExternalDataSetupDataTransferProviderEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }

        public new string ImportType
        {
            get
            {
                return base.ImportType;
            }

            set
            {
                var properties = new Dictionary<string, object> { { @"ImportType", value } };
                _project.SetProperties(_entity, properties);
            }
        }

    }

}
