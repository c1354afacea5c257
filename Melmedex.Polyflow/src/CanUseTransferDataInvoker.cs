using System.Collections.Generic;
using System.Collections.Concurrent;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Polyflow
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class CanUseTransferDataInvoker
    {
        public static string Name = "CanUseTransferData";
        public static Output<System.Collections.Generic.List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var builder = new CanUseTransferDataInvoker();
            builder.SetSourceComponentTemplate(SourceComponentTemplate);
            builder.SetTargetComponentTemplate(TargetComponentTemplate);
            builder.SetTransferName(TransferName);
            builder.SetSourceSystemProperties(SourceSystemProperties);
            builder.SetTargetSystemProperties(TargetSystemProperties);
            builder.SetTransferDataTypes(TransferDataTypes);
            var output_CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            builder.SetCanUseDataTypes(output_CanUseDataTypes);
            context.InvokeAsync(Name, builder._args);
            return output_CanUseDataTypes;
        }
        public static System.Collections.Generic.List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var builder = new CanUseTransferDataInvoker();
            builder.SetSourceComponentTemplate(SourceComponentTemplate);
            builder.SetTargetComponentTemplate(TargetComponentTemplate);
            builder.SetTransferName(TransferName);
            builder.SetSourceSystemProperties(SourceSystemProperties);
            builder.SetTargetSystemProperties(TargetSystemProperties);
            builder.SetTransferDataTypes(TransferDataTypes);
            var output_CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            builder.SetCanUseDataTypes(output_CanUseDataTypes);
            context.InvokeAsync(Name, builder._args).Wait();
            return output_CanUseDataTypes.Get();
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
        public static CanUseTransferDataInvoker Create()
        {
            return new CanUseTransferDataInvoker();
        }
        public CanUseTransferDataInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        public CanUseTransferDataInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        public CanUseTransferDataInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }
        public CanUseTransferDataInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        public CanUseTransferDataInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        public CanUseTransferDataInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        public CanUseTransferDataInvoker SetCanUseDataTypes(Output<System.Collections.Generic.List<string>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
