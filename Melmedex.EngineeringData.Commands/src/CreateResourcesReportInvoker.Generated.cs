namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.IO;
    using System.Runtime.Serialization.Json;
    
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Units;
    using Melmedex.Core.DataModel.ProjectSystem;



    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateResourcesReportContentInvoker
    {
        ///<returns>Content for the resources section of a report</returns>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerSource, 
            System.String ReportFilesDirectory)
        {
            var b = new CreateResourcesReportContentInvoker();
            b.SetContainerSource(ContainerSource);
            b.SetReportFilesDirectory(ReportFilesDirectory);
            
            return context.InvokeAsync(Name, b._args);
        }
        /// <summary>
        /// Synchronous version of InvokeAsync
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerSource, 
            System.String ReportFilesDirectory)
        {
            var b = new CreateResourcesReportContentInvoker();
            b.SetContainerSource(ContainerSource);
            b.SetReportFilesDirectory(ReportFilesDirectory);
            
            context.InvokeAsync(Name, b._args).Wait();
            return;
        }

        public static CreateResourcesReportContentInvoker Create()
        {
            return new CreateResourcesReportContentInvoker();
        }
        
        public CreateResourcesReportContentInvoker SetContainerSource(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference ContainerSource)
        {
            (_args)["ContainerSource"] = ContainerSource;
            return this;
        }
        ///<param name="ReportFilesDirectory">Directory in which report content files are to be placed</param>
        public CreateResourcesReportContentInvoker SetReportFilesDirectory(System.String ReportFilesDirectory)
        {
            (_args)["ReportFilesDirectory"] = ReportFilesDirectory;
            return this;
        }

        // Preferred method to invoke an Invoker. The context must be from an OverridablePropertyHandler.
        // This method blocks until the result of the command is available.  
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        // Use this method with care, as it introduces concurrency into the control-flow. Typically this will be used with Task.WhenAll()) which can have significant performance benefits.
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static string Name = "CreateResourcesReportContent";
        private Melmedex.Core.Commands.ArgumentDictionary _args = new Melmedex.Core.Commands.ArgumentDictionary();
    }
}
