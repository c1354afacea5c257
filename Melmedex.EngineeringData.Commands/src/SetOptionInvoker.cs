using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SetOptionInvoker {
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue) {
            var invoker = new Melmedex.EngineeringData.Commands.SetOptionInvoker();
            invoker.SetDrVaraible(DrVaraible);
            invoker.SetOptionName(OptionName);
            invoker.SetOptionValue(OptionValue);
            return context.InvokeAsync(SetOptionInvoker.Name, invoker._args);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.DataReference DrVaraible, string OptionName, string OptionValue) {
            var invoker = new Melmedex.EngineeringData.Commands.SetOptionInvoker();
            invoker.SetDrVaraible(DrVaraible);
            invoker.SetOptionName(OptionName);
            invoker.SetOptionValue(OptionValue);
            context.InvokeAsync(SetOptionInvoker.Name, invoker._args).Wait();
        }
        public static Melmedex.EngineeringData.Commands.SetOptionInvoker Create() {
            return new Melmedex.EngineeringData.Commands.SetOptionInvoker(); 
        }
        public static string Name = "SetOption";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
        public Melmedex.EngineeringData.Commands.SetOptionInvoker SetDrVaraible(Melmedex.Core.DataModel.DataReference DrVaraible) {
            _args["DrVaraible"] = DrVaraible;
            return this;
        }
        public Melmedex.EngineeringData.Commands.SetOptionInvoker SetOptionName(string OptionName) {
            _args["OptionName"] = OptionName;
            return this;
        }
        public Melmedex.EngineeringData.Commands.SetOptionInvoker SetOptionValue(string OptionValue) {
            _args["OptionValue"] = OptionValue;
            return this;
        }
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context) {
            context.InvokeAsync(SetOptionInvoker.Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context) {
            return context.InvokeAsync(SetOptionInvoker.Name, _args);
        }
    }
}
