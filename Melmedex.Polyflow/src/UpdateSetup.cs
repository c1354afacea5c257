using System;
using System.Collections.Generic;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Command called to update the polyflow setup cell when its Setup's "Update" is called
  /// </summary>
  [CommandAttribute("UpdateSetup", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
  [DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSetup", "UpdateSetup")]
  public class UpdateSetup : ICommand
  {
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public void Execute(IFullContext context)
    {
      // The returned container object is discarded; the call only has to succeed for the Setup
      // container before any lookup below, so a missing container fails here first.
      context.Project.GetContainerObject(Container, Addin.polyflowDatContainerKey);
      Console.WriteLine(" *****  STARTING UPDATE POLYFLOW SETUP  *****");
      // The three lookups run in a fixed order of preferences, mesh, then setup data, and the
      // first one missing stops the update with its own message, so nothing is changed on the
      // cell.
      var polydataRcObject = Utilities.GetPolydataRcObject(Container, context) as PolydataRc;
      if (polydataRcObject == null)
      {
        throw new Exception(Message.Format("Cannot update Setup: PolydataPreference object not found."));
      }

      var polyflowMshObject = Utilities.GetPolyflowMshObject(Container, context) as PolyflowMesh;
      if (polyflowMshObject == null)
      {
        throw new Exception(Message.Format("Cannot update Setup: PolyflowMesh object not found."));
      }

      var polyflowDatObject = Utilities.GetPolyflowDatObject(Container, context) as PolyflowSetup;
      if (polyflowDatObject == null)
      {
        throw new Exception(Message.Format("Cannot update Setup: PolyflowSetup object not found."));
      }
      // A Setup that is still running is refused before Update is called, so its data is never
      // rebuilt under an active run; this throws ApplicationException, unlike the plain Exception
      // used for missing objects.
      if(polyflowDatObject.isRunning())
      {
        throw new ApplicationException(Message.Format("Cannot update Setup, while {0} is running.", "Polydata"));
      }
      // Update receives the preferences and mesh objects found above, so both checks must stay
      // ahead of this call.
      var updateState = polyflowDatObject.Update(context, polydataRcObject, polyflowMshObject);
      // A null state is turned into a user-readable failure tied to the Setup container, so the
      // error points at this cell and not at a generic command failure.
      if (updateState == null)
      {
        var e = new UserReadableFailureException(Message.Format("No UpdateState object returned from PolyflowSetup.Update function."));
        e.SetDataContainerReference(Container);
        throw e;
      }
      Console.WriteLine(" *****  ENDING UPDATE POLYFLOW SETUP  *****");
      // UpdateState is an optional return parameter; when the caller gave no output holder, the
      // state is computed but not handed back.
      Output.SetIfNotNull(UpdateState, updateState);
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static Output<UpdateState> InvokeAsync(IProtectedContext context, DataContainerReference Container)
    {
            // Every static helper builds a fresh command, fills Container, and attaches an empty
            // output holder that Execute fills once the command has run.
            var command = new UpdateSetup();
            command.SetContainer(Container);
            var output0 = new Output<UpdateState>();
            command.SetUpdateState(output0);
            // The holder is returned before the command has finished; Get on it is only meaningful
            // after the asynchronous run completes.
            context.InvokeAsync(command);
            return output0;
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static UpdateState InvokeAndWait(IProtectedContext context, DataContainerReference Container)
    {
            var command = new UpdateSetup();
            command.SetContainer(Container);
            var output0 = new Output<UpdateState>();
            command.SetUpdateState(output0);
            var configuration = new InvokeConfiguration();
            // WillBeWaitedFor is set because this call blocks on Wait straight after invoking.
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
            return output0.Get();
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static Output<UpdateState> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
    {
            var command = new UpdateSetup();
            command.SetContainer(Container);
            var output0 = new Output<UpdateState>();
            command.SetUpdateState(output0);
            context.InvokeAsync(progressMonitor, command);
            return output0;
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static UpdateState InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference Container)
    {
            var command = new UpdateSetup();
            command.SetContainer(Container);
            var output0 = new Output<UpdateState>();
            command.SetUpdateState(output0);
            var configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
            return output0.Get();
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static Output<UpdateState> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
            var command = new UpdateSetup();
            command.SetContainer(Container);
            var output0 = new Output<UpdateState>();
            command.SetUpdateState(output0);
            context.InvokeAsync(invokeConfiguration, command);
            return output0;
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static UpdateState InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
            var command = new UpdateSetup();
            command.SetContainer(Container);
            var output0 = new Output<UpdateState>();
            command.SetUpdateState(output0);
            // The caller's configuration is cloned before WillBeWaitedFor is set, so the object
            // passed in keeps its own settings.
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
            return output0.Get();
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static Output<UpdateState> InvokeAsync(DataContainerReference Container)
    {
      var command = new UpdateSetup();
      command.SetContainer(Container);
      var output0 = new Output<UpdateState>();
      command.SetUpdateState(output0);
      // These overloads take no context and run the command on the current command context
      // instead.
      CurrentContext.AsCommandContext.InvokeAsync(command);
      return output0;
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static UpdateState InvokeAndWait(DataContainerReference Container)
    {
      var command = new UpdateSetup();
      command.SetContainer(Container);
      var output0 = new Output<UpdateState>();
      command.SetUpdateState(output0);
      var configuration = new InvokeConfiguration();
      configuration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
      return output0.Get();
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static Output<UpdateState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      var command = new UpdateSetup();
      command.SetContainer(Container);
      var output0 = new Output<UpdateState>();
      command.SetUpdateState(output0);
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
      return output0;
    }
    /// <summary>
    /// allows to update polyflow setup cell
    /// </summary>
    /// <param name="Container">
    /// Input : reference to Setup container
    /// </param>
    /// <param name="UpdateState">
    /// return value :  state of the setup cell, after the update
    /// </param>
    public static UpdateState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
    {
      var command = new UpdateSetup();
      command.SetContainer(Container);
      var output0 = new Output<UpdateState>();
      command.SetUpdateState(output0);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
      return output0.Get();
    }
    
    /// <summary>
    /// Returns a command with no arguments recorded; Container must be set before it is invoked,
    /// since Execute reads it.
    /// </summary>
    public static UpdateSetup Create()
    {
      return new UpdateSetup();
    }
    
    public static UpdateSetup Create(DataContainerReference Container)
    {
      var command = new UpdateSetup();
      command.SetContainer(Container);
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
    public UpdateSetup SetContainer(DataContainerReference new_Container)
    {
      Container = new_Container;
      // Each setter records the parameter name, so the argument list shows which inputs were
      // given; calling a setter twice records the name twice.
      _arguments_.Add("Container");
      return this;
    }
    /// <summary>
    /// return value :  state of the setup cell, after the update
    /// </summary>
    [ParameterAttribute(IsOptional = true, IsReturnValue = true)]
    public Output<UpdateState> UpdateState;
    /// <summary>
    /// return value :  state of the setup cell, after the update
    /// </summary>
    public UpdateSetup SetUpdateState(Output<UpdateState> new_UpdateState)
    {
      UpdateState = new_UpdateState;
      _arguments_.Add("UpdateState");
      return this;
    }
    public UpdateState InvokeAndWait(IProtectedContext context)
    {
      // The cast to object forces a reference check, so an overloaded equality operator on Output
      // cannot take part in the null test; a holder is created only when none was set.
      if ((object)UpdateState == null)
        SetUpdateState(new Output<UpdateState>());
      context.InvokeAsync(this).Wait();
      // Read after Wait, so the state set by Execute is already in the holder.
      return UpdateState.Get();
    }
    public Output<UpdateState> InvokeAsync(IProtectedContext context)
    {
      if ((object)UpdateState == null)
        SetUpdateState(new Output<UpdateState>());
      context.InvokeAsync(this);
      return UpdateState;
    }
    public UpdateState InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      if ((object)UpdateState == null)
        SetUpdateState(new Output<UpdateState>());
      context.InvokeAsync(progressMonitor, this).Wait();
      return UpdateState.Get();
    }
    public Output<UpdateState> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      if ((object)UpdateState == null)
        SetUpdateState(new Output<UpdateState>());
      context.InvokeAsync(progressMonitor, this);
      return UpdateState;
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
            // The list is created on first use, so a command built without any setter has a null
            // list, and _SpecifiedArguments_ then returns null rather than an empty sequence.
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
        // The setter copies the given sequence, so later changes to the caller's collection do not
        // reach the command; a null value throws.
        set { _argumentsList_ = new List<string>(value); }
    }
    
    /// <summary/>
    public static string _GetDocumentation_(string paramName)
    {
      // An empty name returns the command summary, a known parameter name returns its text, and
      // any other name returns null; a null name throws on Length.
      if (paramName.Length == 0)
      {
        return "<summary>\r\n allows to update polyflow setup cell\r\n </summary>";
      }
      if (paramName == "Container")
      {
        return "Input : reference to Setup container";
      }
      if (paramName == "UpdateState")
      {
        return "return value :  state of the setup cell, after the update";
      }
      return null;
    }
  }
}
