// Host stand-in: deletes a parameter (none exist in the stand-in).
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ParameterManager.Commands
{
    [Command("DeleteParameter", Exposure = ExposureLevel.Public)]
    public partial class DeleteParameterCommand : ICommand
    {
        [Parameter] public DataReference Parameter;
        public void Execute(IFullContext context) {  }
        public static void InvokeAndWait(IProtectedContext context, DataReference Parameter)
        {
            context.InvokeAsync(new DeleteParameterCommand { Parameter = Parameter }).Wait();
        }
    }
}
