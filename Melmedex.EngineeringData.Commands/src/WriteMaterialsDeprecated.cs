using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Core.DataSpecs;

namespace Melmedex.EngineeringData.Commands
{
    [Command("WriteMaterialsDeprecated", Exposure = ExposureLevel.Deprecated)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "WriteMaterials")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "WriteMaterials")]
    public class WriteMaterialsDeprecated : ICommand
    {
        [Parameter]
        public Melmedex.Core.DataModel.DataReferenceSet MaterialList;
        [Parameter(DeprecatedAlias = "Target")]
        public string FilePath;
        [Parameter]
        public string Format;
        [Parameter(IsOptional = false)]
        public string UnitSystem;
        [Parameter(IsOptional = true, Default = false)]
        public bool IgnoreSuppressed;
        [Parameter(IsOptional = true, Default = false)]
        public bool ReplaceMaterial;
        [Parameter(IsOptional = true, Default = false)]
        public bool OverwriteTarget;
        [Parameter(IsOptional = true, Default = false)]
        public bool ApplyScaleOffset;
        
        public void Execute(IFullContext context)
        {
            WriteMaterialsInvoker.InvokeAndWait(context,
                MaterialList,
                FilePath,
                Format,
                UnitSystem,
                IgnoreSuppressed,
                ReplaceMaterial,
                OverwriteTarget,
                ApplyScaleOffset,
                false);       
        }

        /// <summary>
        /// Invokes a command with the given parameters
        /// </summary>
        /// <param name="context">The protected context used for invoking the command</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            return context.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes a command with the given parameters and waits for completion
        /// </summary>
        /// <param name="context">The protected context used for invoking the command</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecated command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
	        var invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true };
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }    
        
        /// <summary>
        /// Invokes a command with the given parameters
        /// </summary>
        /// <param name="context">The protected context used for invoking the command</param>
        /// <param name="progressMonitor">A progress monitor used to pass to the invoked command for communicating progress and handling cancellation</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            return context.InvokeAsync(progressMonitor, command);
        }   
        
        /// <summary>
        /// Invokes a command with the given parameters and waits for completion
        /// </summary>
        /// <param name="context">The protected context used for invoking the command</param>
        /// <param name="progressMonitor">A progress monitor used to pass to the invoked command for communicating progress and handling cancellation</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecated command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
	        var invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true };
            invokeConfiguration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }    
        

        /// <summary>
        /// Invokes a command with the given parameters
        /// </summary>
        /// <param name="context">The protected context used for invoking the command</param>
        /// <param name="invokeConfiguration">The invoke configuration</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            return context.InvokeAsync(invokeConfiguration, command);
        }   
                
        
        /// <summary>
        /// Invokes a command with the given parameters and waits for completion
        /// </summary>
        /// <param name="context">The protected context used for invoking the command</param>
        /// <param name="invokeConfiguration">The invoke configuration</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecated command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }    
        
        /// <summary>
        /// Invokes a command with the given parameters
        /// </summary>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>
        /// Invokes a command with the given parameters and waits for completion
        /// </summary>
        /// <param name="MaterialList">The DataReferenceSet that is used for the invoke</param>
        /// <param name="FilePath">The string that is used for the invoke</param>
        /// <param name="Format">The string that is used for the invoke</param>
        /// <param name="UnitSystem">The string that is used for the invoke</param>
        /// <param name="IgnoreSuppressed">The bool that is used for the invoke</param>
        /// <param name="ReplaceMaterial">The bool that is used for the invoke</param>
        /// <param name="OverwriteTarget">The bool that is used for the invoke</param>
        /// <param name="ApplyScaleOffset">The bool that is used for the invoke</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecated command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
	        var invokeConfiguration = new InvokeConfiguration() { WillBeWaitedFor = true };
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }    
        
        /// <summary>
        /// Invokes a command with the given parameters
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration</param>
        /// <param name="MaterialList">The DataReferenceSet argument </param>
        /// <param name="FilePath">The string argument </param>
        /// <param name="Format">The string argument </param>
        /// <param name="UnitSystem">The string argument </param>
        /// <param name="IgnoreSuppressed">The bool argument </param>
        /// <param name="ReplaceMaterial">The bool argument </param>
        /// <param name="OverwriteTarget">The bool argument </param>
        /// <param name="ApplyScaleOffset">The bool argument </param>
        /// <returns></returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }   
        
             
        /// <summary>
        /// Invokes a command with the given parameters and waits for completion
        /// </summary>
        /// <param name="invokeConfiguration">The invoke configuration</param>
        /// <param name="MaterialList">The DataReferenceSet that is used for the invoke</param>
        /// <param name="FilePath">The string that is used for the invoke</param>
        /// <param name="Format">The string that is used for the invoke</param>
        /// <param name="UnitSystem">The string that is used for the invoke</param>
        /// <param name="IgnoreSuppressed">The bool that is used for the invoke</param>
        /// <param name="ReplaceMaterial">The bool that is used for the invoke</param>
        /// <param name="OverwriteTarget">The bool that is used for the invoke</param>
        /// <param name="ApplyScaleOffset">The bool that is used for the invoke</param>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecated command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }        
        /// <summary>
        /// Creates a WriteMaterialsDeprecated instance with the specified arguments
        /// </summary>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static WriteMaterialsDeprecated Create()
        {
            var command = new WriteMaterialsDeprecated();
            
            return command;
        }

        /// <summary>
        /// Creates a WriteMaterialsDeprecated instance with the specified arguments
        /// </summary>
        /// <param name="MaterialList">The DataReferenceSet Argument</param>
        /// <param name="FilePath">The string Argument</param>
        /// <param name="Format">The string Argument</param>
        /// <param name="UnitSystem">The string Argument</param>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static WriteMaterialsDeprecated Create(Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            return command;
        }

        /// <summary>
        /// Creates a WriteMaterialsDeprecated instance with the specified arguments
        /// </summary>
        /// <param name="MaterialList">The DataReferenceSet Argument</param>
        /// <param name="FilePath">The string Argument</param>
        /// <param name="Format">The string Argument</param>
        /// <param name="UnitSystem">The string Argument</param>
        /// <param name="IgnoreSuppressed">The bool Argument</param>
        /// <param name="ReplaceMaterial">The bool Argument</param>
        /// <param name="OverwriteTarget">The bool Argument</param>
        /// <param name="ApplyScaleOffset">The bool Argument</param>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static WriteMaterialsDeprecated Create(Melmedex.Core.DataModel.DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            var command = new WriteMaterialsDeprecated();
            command.SetMaterialList(MaterialList);
            command.SetFilePath(FilePath);
            command.SetFormat(Format);
            command.SetUnitSystem(UnitSystem);
            command.SetIgnoreSuppressed(IgnoreSuppressed);
            command.SetReplaceMaterial(ReplaceMaterial);
            command.SetOverwriteTarget(OverwriteTarget);
            command.SetApplyScaleOffset(ApplyScaleOffset);
            return command;
        }
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetMaterialList(Melmedex.Core.DataModel.DataReferenceSet new_MaterialList)
        {
            MaterialList = new_MaterialList;
            _arguments_.Add("MaterialList");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetFilePath(string new_FilePath)
        {
            FilePath = new_FilePath;
            _arguments_.Add("FilePath");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetFormat(string new_Format)
        {
            Format = new_Format;
            _arguments_.Add("Format");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetUnitSystem(string new_UnitSystem)
        {
            UnitSystem = new_UnitSystem;
            _arguments_.Add("UnitSystem");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetIgnoreSuppressed(bool new_IgnoreSuppressed)
        {
            IgnoreSuppressed = new_IgnoreSuppressed;
            _arguments_.Add("IgnoreSuppressed");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetReplaceMaterial(bool new_ReplaceMaterial)
        {
            ReplaceMaterial = new_ReplaceMaterial;
            _arguments_.Add("ReplaceMaterial");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetOverwriteTarget(bool new_OverwriteTarget)
        {
            OverwriteTarget = new_OverwriteTarget;
            _arguments_.Add("OverwriteTarget");
            return this;
        }
        
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public WriteMaterialsDeprecated SetApplyScaleOffset(bool new_ApplyScaleOffset)
        {
            ApplyScaleOffset = new_ApplyScaleOffset;
            _arguments_.Add("ApplyScaleOffset");
            return this;
        }
        
        
        /// <summary>
        /// Invokes the command and waits for its completion 
        /// </summary>
        /// <param name="context">The protected context used in invoking the command</param>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

	/// <summary>
        /// Invokes the command
        /// </summary>
        /// <param name="context">The protected context used in invoking the command</param>
        /// <returns>The CommandAsyncResult when invoking the command</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }
            

        /// <summary>
        /// Invokes the command and waits for its completion, while reporting progress to the specified monitor
        /// </summary>
        /// <param name="context">The protected context used in invoking the command</param>
        /// <param name="progressMonitor">A progress monitor used by the command for progressive reporting and automatic cancellation</param>
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }


        /// <summary>
        /// Invokes the command, while reporting progress to the specified monitor
        /// </summary>
        /// <param name="context">The protected context used in invoking the command</param>
        /// <param name="progressMonitor">A progress monitor used by the command for progressive reporting and automatic cancellation</param>
        /// <returns>The CommandAsyncResult when invoking the command</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }


        ///<summary> 
        ///The specified arguments for this command 
        ///</summary> 
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get
            {
                return _argumentsList_;
            }
            set
            {
                _argumentsList_ = new List<string>(value);
            }
        }

        /// <summary>
        /// Gets the documentation for a parameter
        /// </summary>
	/// <param name="paramName">The name of the parameter</param>
	/// <returns>The XML documentation string for the specified parameter</returns>
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0)
	    {
	        return 
@"<summary>
 <para>Deprecated version for OO journals.</para>
 </summary>";
	    }
	    if (paramName == "MaterialList")
	    {
	        return @"<para> The collection of materials that will be exported.</para>";
	    }
	    if (paramName == "FilePath")
	    {
	        return
@"<para>The target path for the Engineering Data file (""*.xml""). </para>";
	    }
	    if (paramName == "Format")
	    {
	        return @"<para> The file format in which engineering data will be exported.</para>";
	    }
	    if (paramName == "UnitSystem")
	    {
	        return @"<para> The unit system in which engineering data will be exported.</para>";
    	    }
	    if (paramName == "IgnoreSuppressed")
	    {
	        return @"<para> The flag to specify if suppressed engineering data will be ignored during export.</para>";
    	    }
	    if (paramName == "ReplaceMaterial")
	    {
	        return @"<para>The flag to specify if the earlier material data will be replaced in case of similar material names.</para>";
    	    }
	    if (paramName == "OverwriteTarget")
	    {
	        return @"<para> The flag to specify if the target file will be overwritten.</para>";
    	    }
	    if (paramName == "ApplyScaleOffset")
	    {
	        return @"<para> The flag to specify if the scale factor and offset value will be applied during export.</para>";
	    }
	    return null;
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_ = null;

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

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;        
    }

}
