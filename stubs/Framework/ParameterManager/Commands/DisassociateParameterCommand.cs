// Host stand-in: unbinds a parameter from an entity property (none exist in the stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Commands
{
    [Command("DisassociateParameter", Exposure = ExposureLevel.Public)]
    public partial class DisassociateParameterCommand : ICommand
    {
        [Parameter] public DataReference Parameter;
        [Parameter] public DataReference Entity;
        [Parameter] public string PropertyName;
        public void Execute(IFullContext context) {  }
        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter, DataReference Entity, string PropertyName)
        {
            context.InvokeAsync(new DisassociateParameterCommand { Parameter = Parameter, Entity = Entity, PropertyName = PropertyName }).Wait();
        }
    }
}
