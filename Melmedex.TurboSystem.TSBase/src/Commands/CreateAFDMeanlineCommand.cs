using System.Collections;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Melmedex.Core.Commands.Command("CreateAFDMeanline", Namespace = "Turbo", 
            Exposure = ExposureLevel.Internal)]
    public class CreateAFDMeanlineCommand : CreateVistaToolsBladeDesign
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        public override Melmedex.Core.DataModel.DataObjects.DataObject CreateMainEntity(string name, Melmedex.Core.DataModel.DataObjects.DataObjectContainer cont)
        {
            return new VistaAFDMeanline(name + " Source", cont);
        }

        public override string GetContainerType()
        {
            return "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline";
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return this._argumentsList_;
            }
            set
            {
                this._argumentsList_ = new System.Collections.Generic.List<string>(value);
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
            get
            {
                if ((this._argumentsList_ == null))
                {
                    this._argumentsList_ = new System.Collections.Generic.List<string>();
                }
                return this._argumentsList_;
            }
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            return context.InvokeAsync(createAFDMeanlineCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            Melmedex.Core.Commands.InvokeConfiguration config = 
                    new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            context.InvokeAsync(config, createAFDMeanlineCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            return context.InvokeAsync(progressMonitor, createAFDMeanlineCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            Melmedex.Core.Commands.InvokeConfiguration config = 
                    new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            config.ProgressMonitor = progressMonitor;
            context.InvokeAsync(config, createAFDMeanlineCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            return context.InvokeAsync(invokeConfiguration, createAFDMeanlineCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, createAFDMeanlineCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync()
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(createAFDMeanlineCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait()
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            Melmedex.Core.Commands.InvokeConfiguration config = 
                    new Melmedex.Core.Commands.InvokeConfiguration();
            config.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(config, createAFDMeanlineCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, createAFDMeanlineCommand);
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration)
        {
            Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand createAFDMeanlineCommand = 
                    new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, createAFDMeanlineCommand).Wait();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand Create()
        {
            return new Melmedex.TurboSystem.TSBase.Commands.CreateAFDMeanlineCommand();
        }
    }
}
