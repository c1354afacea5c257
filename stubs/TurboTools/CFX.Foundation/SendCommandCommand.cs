// Stand-in for the outside CFX Foundation library: sending CCL commands to a CFX cell. The stand-in
// has no CFX editor; of the CCL it acts on the PARAMETERIZATION block, publishing each INPUT FIELD
// and RESPONSE FIELD as an input or output parameter of the cell, as the editor does.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ParameterManager.Data;

namespace Melmedex.CFX.Foundation.Commands
{
    [Command("SendCommand", Namespace = "CFX", Exposure = ExposureLevel.Public)]
    public partial class SendCommandCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string Command;

        public void Execute(IFullContext context)
        {
            var parameters = ParameterEntity.Parameters(context.Project);
            foreach (Match field in Regex.Matches(Command ?? "", @"^\s*(INPUT|RESPONSE) FIELD\s*:\s*(.+?)\s*$", RegexOptions.Multiline))
            {
                string name = field.Groups[2].Value;
                var all = parameters.GetDataObjectsByType<ParameterEntity>();
                if (all.Any(p => p.OwnerContainer == Container && p.DisplayText == name)) continue;
                int n = all.Count + 1;
                while (all.Any(p => p.Name == "P" + n)) n++;
                new ParameterEntity("P" + n, parameters)
                {
                    DisplayText = name,
                    OwnerContainer = Container,
                    Usage = field.Groups[1].Value == "INPUT" ? ParameterUsage.Input : ParameterUsage.Output
                };
            }
        }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command)
        {
            context.InvokeAsync(new SendCommandCommand { Container = Container, Command = Command }).Wait();
        }
    }
}
