// Stand-in for the outside CFX Foundation library: sending CCL commands to a CFX cell. The stand-in
// has no CFX editor; of the CCL it acts on the PARAMETERIZATION block, publishing each INPUT FIELD
// and RESPONSE FIELD as an input or output parameter of the cell, as the editor does, with the value
// the CCL gives it (until a solve, a response is its CEL expression's value).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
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
            var expressions = Regex.Matches(Command ?? "", @"^\s*([^=\r\n:]+?)\s*=\s*([-+0-9.eE]+(?:\s*\[[^\]]*\])?)\s*$", RegexOptions.Multiline)
                .Cast<Match>().GroupBy(m => m.Groups[1].Value).ToDictionary(g => g.Key, g => g.Last().Groups[2].Value);
            foreach (Match field in Regex.Matches(Command ?? "", @"^\s*(INPUT|RESPONSE) FIELD\s*:\s*(.+?)\s*$(.*?)^\s*END\s*$", RegexOptions.Multiline | RegexOptions.Singleline))
            {
                string name = field.Groups[2].Value, body = field.Groups[3].Value;
                var all = parameters.GetDataObjectsByType<ParameterEntity>();
                if (all.Any(p => p.OwnerContainer == Container && p.DisplayText == name)) continue;
                bool input = field.Groups[1].Value == "INPUT";
                // An input starts at its "WB Parameter Value"; a response is the CEL expression it names
                // (its value from the LIBRARY block, or the input parameter of that name in the cell's own system).
                var given = Regex.Match(body, input ? @"WB Parameter Value\s*=\s*(.+?)\s*$" : @"Expression Name\s*=\s*(.+?)\s*$", RegexOptions.Multiline);
                string expression = null;
                if (given.Success && input) expression = given.Groups[1].Value;
                else if (given.Success && !expressions.TryGetValue(given.Groups[1].Value, out expression))
                    expression = all.Where(p => p.Usage == ParameterUsage.Input && p.DisplayText == given.Groups[1].Value && Equals(SystemOf(context, p.OwnerContainer), SystemOf(context, Container)))
                        .Select(p => p.Name).FirstOrDefault();
                int n = all.Count + 1;
                while (all.Any(p => p.Name == "P" + n)) n++;
                new ParameterEntity("P" + n, parameters)
                {
                    DisplayText = name,
                    OwnerContainer = Container,
                    Expression = expression,
                    QuantityName = input ? null : "Dimensionless",
                    Usage = input ? ParameterUsage.Input : ParameterUsage.Output
                };
            }
        }

        static DataReference SystemOf(IFullContext context, DataContainerReference container) { return Melmedex.ProjectSchematic.Schematic.ComponentOf(context, container)?.System; }

        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Command)
        {
            context.InvokeAsync(new SendCommandCommand { Container = Container, Command = Command }).Wait();
        }
    }
}
