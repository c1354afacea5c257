#pragma warning disable 1591

namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Locale;
    using Melmedex.Core.ProgressMonitoring;
    
    
    [CommandAttribute("DeleteMaterialDeprecated", Exposure = ExposureLevel.OO)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "DeleteMaterial")]
    [DataEntityMethodForJournaling("ignore:Engineering Data Favorite Library", "Material", "DeleteMaterial")]
    public class DeleteMaterialDeprecated : ICommand, ICommandBase
    {
        [Parameter]
        public Melmedex.Core.DataModel.DataReference Material;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        
        public void Execute(IFullContext context)
        {
            DeleteMaterial.InvokeAndWait(context, Material);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataReference Material)
        {
            DeleteMaterialDeprecated command = Create(Material);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteMaterialDeprecated Create()
        {
            return new DeleteMaterialDeprecated();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DeleteMaterialDeprecated Create(DataReference Material)
        {
            DeleteMaterialDeprecated command = new DeleteMaterialDeprecated();
            command.SetMaterial(Material);
            return command;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public DeleteMaterialDeprecated SetMaterial(DataReference new_Material)
        {
            this.Material = new_Material;
            _arguments_.Add("Material");
            return this;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
            {
                return "<summary>\r\n <para>Deprecated version for OO journals.</para>\r\n </summary>";
            }
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }
    }
}
#pragma warning restore 1591
