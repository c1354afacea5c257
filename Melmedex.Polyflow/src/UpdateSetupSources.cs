using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.UI.Toolkit;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Command called when Polyflow Setup Cell has new upstream link connections, so that reconciliation can be carried out
  /// Especially, the mesh has to be tranfered in a Mesher container into Polyflow container even if the mesh dependencies are not linked to
  /// Project schematic (in order to avoid multiple meshing)
  /// </summary>
  [CommandAttribute("UpdateSetupSources", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
  [DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSetup", "UpdateSetupSources")]
  public class UpdateSetupSources : ICommand
  {
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public void Execute(IFullContext context)
    {
      // When no mesh object is found for the Setup container, the command does nothing and reports
      // no error.
      Console.WriteLine("==== Entering in UpdateSetupSources command ===");
      var meshObject = Utilities.GetPolyflowMshObject(Container, context) as PolyflowMesh;
      if (meshObject != null)
      {
        // Connections are updated before UpstreamChanged is signalled, so the mesh reacts to the
        // new set of sources rather than the old one.
        meshObject.UpdateUpstreamConnections(context, SourceContainers);
        // The mesh is told of the change on the existing object, so a mesh already present is kept
        // and passed on instead of being meshed again.
        meshObject.UpstreamChanged(context);
      }
      Console.WriteLine("==== Leaving in UpdateSetupSources command ===");
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            // Each static helper builds a fresh command with both Container and SourceContainers
            // set, since Execute reads both.
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            // This command has no return value, so the async helpers hand back the invocation
            // result itself for callers to wait on.
            return context.InvokeAsync(command);
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            var configuration = new InvokeConfiguration();
            // WillBeWaitedFor is set because the call blocks on Wait straight after invoking.
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(progressMonitor, command);
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            // The progress monitor goes through the configuration here, while the async overload
            // passes it to InvokeAsync directly.
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            return context.InvokeAsync(invokeConfiguration, command);
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the object
            // passed in is left unchanged.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static CommandAsyncResult InvokeAsync(DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
      var command = new UpdateSetupSources();
      command.SetContainer(Container);
      command.SetSourceContainers(SourceContainers);
      // These overloads take no context and run on the current command context instead.
      return CurrentContext.AsCommandContext.InvokeAsync(command);
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static void InvokeAndWait(DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
      var command = new UpdateSetupSources();
      command.SetContainer(Container);
      command.SetSourceContainers(SourceContainers);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
      var command = new UpdateSetupSources();
      command.SetContainer(Container);
      command.SetSourceContainers(SourceContainers);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    }
    /// <summary>
    /// This is the callback function called when the upstream dependencies change
    /// for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="SourceContainers">
    /// Input : list of upstream containers of the Setup container
    /// </param>
    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
            var command = new UpdateSetupSources();
            command.SetContainer(Container);
            command.SetSourceContainers(SourceContainers);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
    }
    
    /// <summary>
    /// Returns a command with no arguments recorded; Container and SourceContainers must both be
    /// set before invoking.
    /// </summary>
    public static UpdateSetupSources Create()
    {
      return new UpdateSetupSources();
    }
    
    public static UpdateSetupSources Create(DataContainerReference Container, SourceContainerDictionary SourceContainers)
    {
      var command = new UpdateSetupSources();
      command.SetContainer(Container);
      command.SetSourceContainers(SourceContainers);
      return command;
    }
    /// <summary>
    /// Input : reference to Setup container
    /// </summary>
    [ParameterAttribute]
    public DataContainerReference Container;
    /// <summary>
    /// Input : reference to Setup container
    /// </summary>
    public UpdateSetupSources SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      // Each setter records the parameter name in the argument list; setting the same parameter
      // again adds the name once more.
      _arguments_.Add("Container");
      return this;
    }
    /// <summary>
    /// Input : list of upstream containers of the Setup container
    /// </summary>
    [ParameterAttribute]
    public SourceContainerDictionary SourceContainers;
    /// <summary>
    /// Input : list of upstream containers of the Setup container
    /// </summary>
    public UpdateSetupSources SetSourceContainers(SourceContainerDictionary new_SourceContainers)
    {
      SourceContainers = new_SourceContainers;
      // The dictionary is stored by reference, so changes made to it before the command runs are
      // seen by Execute.
      _arguments_.Add("SourceContainers");
      return this;
    }
    public void InvokeAndWait(IProtectedContext context)
    {
      // Blocks until the command has run; the instance must already hold both arguments.
      context.InvokeAsync(this).Wait();
    }
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }
    public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      context.InvokeAsync(progressMonitor, this).Wait();
    }
    public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }
    /// <summary>
    /// Indicates whether the async process of gathering arguments is complete or not.
    /// </summary>
    public bool _IsArgListProcessed_;
    
    /// <summary/>
    private List<string> _argumentsList_;
    
    /// <summary/>
    private List<string> _arguments_
    {
        get
        {
            // The list is created on first use, so a command with no setter called has a null list
            // and _SpecifiedArguments_ then returns null.
            if (_argumentsList_ == null)
            {
                _argumentsList_ = new List<string>();
            }
            return _argumentsList_;
        }
    }
    /// <summary>
    /// Gets or sets names of the input arguments that have been specified for the command so far.
    /// </summary>
    public IEnumerable<string> _SpecifiedArguments_
    {
        get { return _argumentsList_; }
        // The setter copies the given sequence into a new list; a null value throws.
        set { _argumentsList_ = new List<string>(value); }
    }
    
    /// <summary/>
    public static string _GetDocumentation_(string paramName)
    {
      // An empty name returns the command summary, a known parameter name returns its text, any
      // other name returns null, and a null name throws on Length.
      if (paramName.Length == 0)
      {
        return "<summary>\r\n This is the callback function called when the upstream dependencies change\r\n for Polyflow Setup Cell.  Needed to transfer mesh from a Mesher system to a Polyflow system\r\n </summary>";
      }
      if (paramName == "Container")
      {
        return "Input : reference to Setup container";
      }
      if (paramName == "SourceContainers")
      {
        return "Input : list of upstream containers of the Setup container";
      }
      return null;
    }
  }
}
