using System.Collections;
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Utilities;
using System.CodeDom.Compiler;

namespace Melmedex.Polyflow
{
[CommandAttribute("CreateSetup", Namespace="Polyflow", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.MelmedexInternal)]
public class CreateSetup : ICommand
{
    /// <summary>
    /// Name of the Container to create
    /// </summary>
    [ParameterAttribute()]
    public string Name;
    
    /// <summary>
    /// Returns the reference of the created container
    /// </summary>
    [ParameterAttribute(IsReturnValue=true)]
    [OptionalAttribute()]
    public Output<DataContainerReference> CreatedContainer;
    
    /// <summary>
    /// Execute the command.
    /// </summary>
    public void Execute(IFullContext context)
    {
        Console.WriteLine(" === start of CreateSetupContainer ..");

        Melmedex.Polyflow.PFLContainer newPFLContainer = new Melmedex.Polyflow.PFLContainer("Melmedex.Polyflow.Addin:PolyflowSetup");

        Console.WriteLine(" PFLContainer {0} created", newPFLContainer.GetTypeString());

        DataContainerReference createdContainer = context.Project.AddContainer((IDataContainer)newPFLContainer, Name, (object)Addin.polyflowDatContainerKey);


        Output.SetIfNotNull<DataContainerReference>(this.CreatedContainer, createdContainer);

        if (Utilities.GetPolyflowMshObject(newPFLContainer.ContainerReference, context) == null)
        {
            using (context.ContainerWriteLock(newPFLContainer.ContainerReference))
            {
                PolyflowMesh mesh = new PolyflowMesh(newPFLContainer);
                mesh.ConnectPropertiesModifiedEvent();
            }
        }

        if (Utilities.GetPolyflowDatObject(newPFLContainer.ContainerReference, context) == null)
        {
            using (context.ContainerWriteLock(newPFLContainer.ContainerReference))
            {
                PolyflowSetup setup = new PolyflowSetup(newPFLContainer);
            }
        }
        if (Utilities.GetPolydataRcObject(newPFLContainer.ContainerReference, context) == null)
        {
            using (context.ContainerWriteLock(newPFLContainer.ContainerReference))
            {
                PolydataRc data = new PolydataRc(newPFLContainer);
            }
        }
        if (Utilities.GetPolyfuseSetupObject(newPFLContainer.ContainerReference, context) == null)
        {
            using (context.ContainerWriteLock(newPFLContainer.ContainerReference))
            {
                PolyfuseSetup fs = new PolyfuseSetup(newPFLContainer);
            }
        }
        if (Utilities.GetPolymatSetupObject(newPFLContainer.ContainerReference, context) == null)
        {
            using (context.ContainerWriteLock(newPFLContainer.ContainerReference))
            {
                PolymatSetup ms = new PolymatSetup(newPFLContainer);
            }
        }

        if (Utilities.GetPolyflowInputsObject(newPFLContainer.ContainerReference, context) == null)
        {
            using (context.ContainerWriteLock(newPFLContainer.ContainerReference))
            {
                PolyflowInputs inputs = new PolyflowInputs(newPFLContainer);
            }
        }

        string thisSystemID = Melmedex.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, newPFLContainer.ContainerReference);
        Console.WriteLine(" thisSystemID = " + thisSystemID);

        Melmedex.Core.DataModel.DataReference systemReference = Addin.findSystemIncludingObject(context, newPFLContainer.ContainerReference);

        string objectSystemID = "";
        if (systemReference != null)
        {
            using (context.ContainerReadLock(systemReference.Container))
                objectSystemID = (string)context.Project.GetProperty(systemReference, "UniqueSystemDirectoryName");
        }

        Console.WriteLine(" SystemID = " + objectSystemID);

        Console.WriteLine(" === end of CreateSetupContainer ..");
    }
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        context.InvokeAsync(_newCommand_);
        return _newCreatedContainer_;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
        _invokeConfig_.WillBeWaitedFor = true;
        context.InvokeAsync(_invokeConfig_, _newCommand_).Wait();
        return _newCreatedContainer_.Get();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        context.InvokeAsync(progressMonitor, _newCommand_);
        return _newCreatedContainer_;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
        _invokeConfig_.WillBeWaitedFor = true;
        _invokeConfig_.ProgressMonitor = progressMonitor;
        context.InvokeAsync(_invokeConfig_, _newCommand_).Wait();
        return _newCreatedContainer_.Get();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        context.InvokeAsync(invokeConfiguration, _newCommand_);
        return _newCreatedContainer_;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        context.InvokeAsync(invokeConfiguration, _newCommand_).Wait();
        return _newCreatedContainer_.Get();
    }
    
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync (string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        CurrentContext.AsCommandContext.InvokeAsync(_newCommand_);
        return _newCreatedContainer_;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait (string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        InvokeConfiguration _invokeConfig_ = new InvokeConfiguration();
        _invokeConfig_.WillBeWaitedFor = true;
        CurrentContext.AsCommandContext.InvokeAsync(_invokeConfig_, _newCommand_).Wait();
        return _newCreatedContainer_.Get();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static Output<DataContainerReference> InvokeAsync (InvokeConfiguration invokeConfiguration, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _newCommand_);
        return _newCreatedContainer_;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static DataContainerReference InvokeAndWait (InvokeConfiguration invokeConfiguration, string Name)
    {
        CreateSetup _newCommand_ = new CreateSetup();
        _newCommand_.SetName(Name);
        Output<DataContainerReference> _newCreatedContainer_ = new Output<DataContainerReference>();
        _newCommand_.SetCreatedContainer(_newCreatedContainer_);
        invokeConfiguration = invokeConfiguration.Clone();
        invokeConfiguration.WillBeWaitedFor = true;
        CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _newCommand_).Wait();
        return _newCreatedContainer_.Get();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static CreateSetup Create()
    {
        return new CreateSetup();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static CreateSetup Create(string Name)
    {
        CreateSetup _command_ = new CreateSetup();
        _command_.SetName(Name);
        return _command_;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public CreateSetup SetName(string new_Name)
    {
        this.Name = new_Name;
        _arguments_.Add("Name");
        return this;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public CreateSetup SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
    {
        this.CreatedContainer = new_CreatedContainer;
        _arguments_.Add("CreatedContainer");
        return this;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public DataContainerReference InvokeAndWait(IProtectedContext context)
    {
        if (CreatedContainer == null) SetCreatedContainer(new Output<DataContainerReference>());
        context.InvokeAsync(this).Wait();
        return CreatedContainer.Get();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataContainerReference> InvokeAsync(IProtectedContext context)
    {
        if (CreatedContainer == null) SetCreatedContainer(new Output<DataContainerReference>());
        context.InvokeAsync(this);
        return CreatedContainer;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public DataContainerReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
    {
        if (CreatedContainer == null) SetCreatedContainer(new Output<DataContainerReference>());
        context.InvokeAsync(progressMonitor, this).Wait();
        return CreatedContainer.Get();
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public Output<DataContainerReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
    {
        if (CreatedContainer == null) SetCreatedContainer(new Output<DataContainerReference>());
        context.InvokeAsync(progressMonitor, this);
        return CreatedContainer;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
    {
        get { return _argumentsList_; }
        set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
    }
    
    /// <summary>
    /// Gets documentation for this command and its parameters.
    /// </summary>
    /// <param name="paramName">If not <c>null</c>, only return the documentation for the given parameter name.</param>
    /// <returns>A string which documents this command or a parameter.</returns>
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
        if (paramName.Length == 0) return "<summary>\r\n Creates a Polyflow \"Setup\" Container\r\n </summary>";
        if (paramName == "Name") return "Name of the Container to create";
        if (paramName == "CreatedContainer") return "Returns the reference of the created container";
        return null;
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _arguments_
    {
        get
        {
            if (_argumentsList_ == null)
            {
                _argumentsList_ = new System.Collections.Generic.List<string>();
            }
            return _argumentsList_;
        }
    }
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;
    
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    private System.Collections.Generic.List<string> _argumentsList_;
}
}
