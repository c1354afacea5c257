using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;



namespace Melmedex
{
    namespace Polyflow
    {
        [Command("StartListingViewer", Namespace = "Polyflow")]
        [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling(GenericObjectFullName = "Melmedex.Polyflow.Addin:PolyflowSolution", MethodNameInDataContainer = "StartListingViewer")]
        public class StartListingViewer : ICommand
        {
            /// <summary> Command argument giving the Polyflow Solution Container </summary>
            [Parameter]
            public DataContainerReference SolutionContainer;

            /// <summary> Input : listing filename (absolute path)</summary>
            [Parameter]
            public string ListingFilePath;
           
            public void Execute(IFullContext context)
            {
                // get the object contained in the Solution Container
                PolyflowSolution solution = (PolyflowSolution)Utilities.GetPolyflowResObject(this.SolutionContainer, context);
                // launch the polylst:
                if (solution!= null)
                {
                    Console.WriteLine(" Starting solve.StartListingViewer ..");
                    solution.StartListingViewer(context, ListingFilePath);
                }
            }
#region AUTO_GENERATED_CODE
#pragma warning disable 1591
            public bool _IsArgListProcessed_;
            private List<string> _argumentsList_;
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                return context.InvokeAsync(_command_);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, _command_).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                return context.InvokeAsync(progressMonitor, _command_);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
                invokeConfiguration.WillBeWaitedFor = true;
                invokeConfiguration.ProgressMonitor = progressMonitor;
                context.InvokeAsync(invokeConfiguration, _command_).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                return context.InvokeAsync(invokeConfiguration, _command_);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, _command_).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_command_);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
                invokeConfiguration.WillBeWaitedFor = true;
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static void InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static StartListingViewer Create()
            {
                return new StartListingViewer();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static StartListingViewer Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, string ListingFilePath)
            {
                Melmedex.Polyflow.StartListingViewer _command_ = new StartListingViewer();
                _command_.SetSolutionContainer(SolutionContainer);
                _command_.SetListingFilePath(ListingFilePath);
                return _command_;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Polyflow.StartListingViewer SetSolutionContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_SolutionContainer)
            {
                this.SolutionContainer = new_SolutionContainer;
                this._arguments_.Add("SolutionContainer");
                return this;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Polyflow.StartListingViewer SetListingFilePath(string new_ListingFilePath)
            {
                this.ListingFilePath = new_ListingFilePath;
                this._arguments_.Add("ListingFilePath");
                return this;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public void InvokeAndWait(IProtectedContext context)
            {
                context.InvokeAsync(this).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(IProtectedContext context)
            {
                return context.InvokeAsync(this);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
            {
                context.InvokeAsync(progressMonitor, this).Wait();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
            {
                return context.InvokeAsync(progressMonitor, this);
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static string _GetDocumentation_(string paramName)
            {
                if (paramName == "")
                {
                    return @"<summary>
 Starts the listing viewer, given a Polyflow Solution Container, to present the content of a text file 
 <example> 
 <code>
     solution1.StartListingViewer(FilePath=""D:/temp/polyflow.lst"")
 </code>
     This command will launch the listing viewer tool (Polylst) on the selected Solution cell. 
 </example>
 </summary>";
                }
                if (paramName == "SolutionContainer")
                {
                    return @"Command argument giving the Polyflow Solution Container";
                }
                if (paramName == "ListingFilePath")
                {
                    return @"Input : listing filename (absolute path)";
                }
                return null;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            private List<string> _arguments_
            {
                get
                {
                    if (this._argumentsList_ == null)
                    {
                        this._argumentsList_ = new List<string>();
                    }
                    return this._argumentsList_;
                }
            }
#pragma warning restore 1591
#endregion
        }
    }
}
