using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Melmedex
{
    namespace Polyflow
    {
        [Command("StartFuseToolInBatch", Namespace = "Polyflow", Exposure = ExposureLevel.Advanced)]
        [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling(GenericObjectFullName = "Melmedex.Polyflow.Addin:PolyflowSetup", MethodNameInDataContainer = "StartFuseToolInBatch")]
        public class StartFuseToolInBatch : ICommand
        {
            /// <summary> Command argument giving the Polyflow Setup Container </summary>
            [Parameter]
            public DataContainerReference SetupContainer;
            /// <summary> Input : Boolean indicating if we merge (mergeMode=true) or not (mergeMode=false) the subdomains and/or boundaries
            /// into a single sub-domain and a single boundary ! </summary>
            [Parameter]
            public bool mergeMode;
            /// <summary> Input : *.fus filepath (absolute path).  Contains the list of meshes + geometric operations (translation, rotation, scaling) to be performed in the batch process to generate a new mesh</summary>
            [Parameter(SpecType = typeof(Melmedex.Core.DataSpecs.FilePathSpec))]
            public string FilePath;
            /// <summary> Returns a flag indicating if a fused.msh file has been generated ! </summary>
            [Melmedex.Core.Commands.Parameter(IsReturnValue = true)]
            [Melmedex.Core.Commands.Optional]
            public Output<bool> returnFlag = null;
            public void Execute(IFullContext context)
            {
                bool returnFlag = false;
                Melmedex.Polyflow.InitSetupPreferences.InvokeAndWait(context, SetupContainer);
                // get the object contained in the SetupContainer => Polyfuse setup object
                Melmedex.Polyflow.PolyfuseSetup Setup = (Melmedex.Polyflow.PolyfuseSetup)Utilities.GetPolyfuseSetupObject(this.SetupContainer, context);
                //  launch the StartFuseToolInBatch in the Setup:
                if (Setup != null)
                {
                    returnFlag = Setup.StartPolyfuseInBatch(context, this.FilePath, this.mergeMode);
                }                
                // wrap up
                Output.SetIfNotNull<bool>(this.returnFlag, returnFlag);
            }
#region AUTO_GENERATED_CODE
#pragma warning disable 1591
            public bool _IsArgListProcessed_;
            private List<string> _argumentsList_;
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Output<bool> InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                context.InvokeAsync(_command_);
                return returnFlag;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static bool InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, _command_).Wait();
                return returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Output<bool> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                context.InvokeAsync(progressMonitor, _command_);
                return returnFlag;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static bool InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
                invokeConfiguration.WillBeWaitedFor = true;
                invokeConfiguration.ProgressMonitor = progressMonitor;
                context.InvokeAsync(invokeConfiguration, _command_).Wait();
                return returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Output<bool> InvokeAsync(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                context.InvokeAsync(invokeConfiguration, _command_);
                return returnFlag;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static bool InvokeAndWait(IProtectedContext context, Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                context.InvokeAsync(invokeConfiguration, _command_).Wait();
                return returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Output<bool> InvokeAsync(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(_command_);
                return returnFlag;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static bool InvokeAndWait(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration = new Melmedex.Core.Commands.InvokeConfiguration();
                invokeConfiguration.WillBeWaitedFor = true;
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
                return returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static Output<bool> InvokeAsync(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
                return returnFlag;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static bool InvokeAndWait(Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                Output<bool> returnFlag = new Output<bool>();
                _command_.SetreturnFlag(returnFlag);
                invokeConfiguration = invokeConfiguration.Clone();
                invokeConfiguration.WillBeWaitedFor = true;
                Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
                return returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static StartFuseToolInBatch Create()
            {
                return new StartFuseToolInBatch();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public static StartFuseToolInBatch Create(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, bool mergeMode, string FilePath)
            {
                Melmedex.Polyflow.StartFuseToolInBatch _command_ = new StartFuseToolInBatch();
                _command_.SetSetupContainer(SetupContainer);
                _command_.SetmergeMode(mergeMode);
                _command_.SetFilePath(FilePath);
                return _command_;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Polyflow.StartFuseToolInBatch SetSetupContainer(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference new_SetupContainer)
            {
                this.SetupContainer = new_SetupContainer;
                this._arguments_.Add("SetupContainer");
                return this;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Polyflow.StartFuseToolInBatch SetmergeMode(bool new_mergeMode)
            {
                this.mergeMode = new_mergeMode;
                this._arguments_.Add("mergeMode");
                return this;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Polyflow.StartFuseToolInBatch SetFilePath(string new_FilePath)
            {
                this.FilePath = new_FilePath;
                this._arguments_.Add("FilePath");
                return this;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Melmedex.Polyflow.StartFuseToolInBatch SetreturnFlag(Output<bool> new_returnFlag)
            {
                this.returnFlag = new_returnFlag;
                this._arguments_.Add("returnFlag");
                return this;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public bool InvokeAndWait(IProtectedContext context)
            {
                if (this.returnFlag == null)
                {
                    this.SetreturnFlag(new Output<bool>());
                }
                context.InvokeAsync(this).Wait();
                return this.returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Output<bool> InvokeAsync(IProtectedContext context)
            {
                if (this.returnFlag == null)
                {
                    this.SetreturnFlag(new Output<bool>());
                }
                context.InvokeAsync(this);
                return this.returnFlag;
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
            {
                if (this.returnFlag == null)
                {
                    this.SetreturnFlag(new Output<bool>());
                }
                context.InvokeAsync(progressMonitor, this).Wait();
                return this.returnFlag.Get();
            }
            [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
            public Output<bool> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
            {
                if (this.returnFlag == null)
                {
                    this.SetreturnFlag(new Output<bool>());
                }
                context.InvokeAsync(progressMonitor, this);
                return this.returnFlag;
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
 Starts Polyfuse in batch given a Polyflow Setup Container, a mergeMode and a fus file.
 The generated mesh will be called ""fused.msh"" and known by the PolyflowMesh object .. if generation is well done.
 (More specialized version of the 'edit')
 </summary>";
                }
                if (paramName == "SetupContainer")
                {
                    return @"Command argument giving the Polyflow Setup Container";
                }
                if (paramName == "mergeMode")
                {
                    return @"Input : Boolean indicating if we merge (mergeMode=true) or not (mergeMode=false) the subdomains and/or boundaries
 into a single sub-domain and a single boundary !";
                }
                if (paramName == "FilePath")
                {
                    return @"Input : *.fus filepath (absolute path).  Contains the list of meshes + geometric operations (translation, rotation, scaling) to be performed in the batch process to generate a new mesh";
                }
                if (paramName == "returnFlag")
                {
                    return @"Returns a flag indicating if a fused.msh file has been generated !";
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
