using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Core.Units;

using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.ParameterManager;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [Command(Namespace = "Polyflow", Name = "EditSetupNoStop", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Local)]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "EditSetupNoStop")]
  public class EditSetupNoStop : ICommand
  {
     /// <summary>
  /// Command argument giving the Polyflow Setup Container
  /// </summary>
  [Parameter]
  public DataContainerReference SetupContainer = default; // Melmedex.Polyflow.Datafiles.PolyflowSetup

  /// <summary>
  /// Boolean indicating if Polydata is run with a template (templateMode=true) or not (templateMode=false)
  /// </summary>
  [Parameter]
  public bool templateMode = default; // System.Boolean

  /// <summary>
  /// Input : console filepath (absolute path).  Polydata will be run in batch mode to execute the console file
  /// </summary>
  [Parameter(SpecType = typeof(FilePathSpec))]
  public string ConsoleFilePath = default; // System.String

  /// <summary>
  /// Returns a flag indicating if the generation/update of a datafile is well done!
  /// </summary>
  [Parameter(IsReturnValue = true), Optional]  // Why Optional ? (from 2019 R3, this variable is needed for update step, but we don't want an error to be raised if this Output is not set in case of pure edit. As it is an output, we can note framework that it is ok to have Optional output!)
  public Output<bool> returnFlag = default; // Melmedex.Core.Commands.Output<System.Boolean>

  #region ICommand Support

  /// This property allows to specify which of the arguments are actually
  /// specified (as opposed to them defaulting to their default values).
  /// This is in particular useful for optional arguments whose default
  /// value is specified in C# code (and not via the _specifiedArguments_).
  ///
  /// If you use invokeAndWait or invokeAsync, then the returned
  /// command's _SpecifiedArguments_ is the specified arguments list
  /// that can be copied to another command that you use InvokeAndWait with.
  ///
  /// Implementation note: we cannot use string instead of IEnumerable&lt;string&gt;
  /// because the universe doesn't seem to like object properties on ICommand.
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

  /// This function provides argument-specific help, the paramName
  /// parameter allowing to specify for which argument the help is desired.
  /// The function should return null if it doesn't recognize the passed
  /// argument name.  An argument name of empty string means overall
  /// command help.
  ///
  /// Caution: the passed in parameter name is not case-sensitive
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static string _GetDocumentation_(string paramName)
  {
      if (paramName.Length == 0)
          return "<summary>\r\n Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.\r\n (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)\r\n </summary>";
      else if (paramName == "SetupContainer")
          return "Command argument giving the Polyflow Setup Container";
      else if (paramName == "templateMode")
          return "Boolean indicating if Polydata is run with a template (templateMode=true) or not (templateMode=false)";
      else if (paramName == "ConsoleFilePath")
          return "Input : console filepath (absolute path).  Polydata will be run in batch mode to execute the console file";
      else if (paramName == "returnFlag")
          return "Returns a flag indicating if the generation/update of a datafile is well done!";
      else
          return null;
  }

  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public Boolean _IsArgListProcessed_ = false;

  #endregion

  #region Command Parameters Overloads

  public void Execute(IFullContext context)
  {
    PolyDataStarter.Start(context, SetupContainer, templateMode, ConsoleFilePath, returnFlag, false);
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);

      context.InvokeAsync(command);

      return returnFlag;
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static bool InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);


      InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;

      context.InvokeAsync(invokeConfiguration, command).Wait();
      return returnFlag.Get();
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static Melmedex.Core.Commands.Output<bool> InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);

      context.InvokeAsync(progressMonitor,command);

      return returnFlag;
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static bool InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);


      InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;
      invokeConfiguration.ProgressMonitor = progressMonitor;

      context.InvokeAsync(invokeConfiguration, command).Wait();
      return returnFlag.Get();
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
    EditSetupNoStop command = new EditSetupNoStop();

    command.SetSetupContainer(SetupContainer);
    command.SettemplateMode(templateMode);
    command.SetConsoleFilePath(ConsoleFilePath);

    Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
    command.SetreturnFlag(returnFlag);

    context.InvokeAsync(invokeConfiguration, command);
    
    return returnFlag;
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static bool InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);


      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;

      context.InvokeAsync(invokeConfiguration, command).Wait();
      return returnFlag.Get();
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);

      CurrentContext.AsCommandContext.InvokeAsync(command);

      return returnFlag;
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static bool InvokeAndWait(DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);


      InvokeConfiguration invokeConfiguration = new InvokeConfiguration();
      invokeConfiguration.WillBeWaitedFor = true;

      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
      return returnFlag.Get();
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
    EditSetupNoStop command = new EditSetupNoStop();

    command.SetSetupContainer(SetupContainer);
    command.SettemplateMode(templateMode);
    command.SetConsoleFilePath(ConsoleFilePath);

    Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
    command.SetreturnFlag(returnFlag);

    CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
    
    return returnFlag;
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static bool InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();

      command.SetSetupContainer(SetupContainer);
      command.SettemplateMode(templateMode);
      command.SetConsoleFilePath(ConsoleFilePath);

      Melmedex.Core.Commands.Output<bool> returnFlag = new Melmedex.Core.Commands.Output<bool>(); // Melmedex.Core.Commands.Output<System.Boolean>
      command.SetreturnFlag(returnFlag);


      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;

      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
      return returnFlag.Get();
  }

  #endregion

  #region Static Create Overloads

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static EditSetupNoStop Create()
  {
      return new EditSetupNoStop();
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public static EditSetupNoStop Create(DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
  {
      EditSetupNoStop command = new EditSetupNoStop();
    command.SetSetupContainer(SetupContainer);
    command.SettemplateMode(templateMode);
    command.SetConsoleFilePath(ConsoleFilePath);
    
      return command;
  }

  #endregion

  #region Chaining APIs

  /// <summary>
  /// Command argument giving the Polyflow Setup Container
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public EditSetupNoStop SetSetupContainer(DataContainerReference new_SetupContainer)
  {
      SetupContainer = new_SetupContainer;
      _arguments_.Add("SetupContainer");
      return this;
  }

  /// <summary>
  /// Boolean indicating if Polydata is run with a template (templateMode=true) or not (templateMode=false)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public EditSetupNoStop SettemplateMode(bool new_templateMode)
  {
      templateMode = new_templateMode;
      _arguments_.Add("templateMode");
      return this;
  }

  /// <summary>
  /// Input : console filepath (absolute path).  Polydata will be run in batch mode to execute the console file
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public EditSetupNoStop SetConsoleFilePath(string new_ConsoleFilePath)
  {
      ConsoleFilePath = new_ConsoleFilePath;
      _arguments_.Add("ConsoleFilePath");
      return this;
  }

  /// <summary>
  /// Returns a flag indicating if the generation/update of a datafile is well done!
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public EditSetupNoStop SetreturnFlag(Melmedex.Core.Commands.Output<bool> new_returnFlag)
  {
      returnFlag = new_returnFlag;
      _arguments_.Add("returnFlag");
      return this;
  }

  #endregion

  #region ICommand Invocation

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public bool InvokeAndWait(IProtectedContext context)
  {
      if (returnFlag == null) {
          SetreturnFlag(new Melmedex.Core.Commands.Output<System.Boolean>());
      }
      context.InvokeAsync(this).Wait();
      return returnFlag.Get();
  }


  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(IProtectedContext context)
  {
      if (returnFlag == null) {
          SetreturnFlag(new Melmedex.Core.Commands.Output<System.Boolean>());
      }
      context.InvokeAsync(this);
      return returnFlag;
  }


  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public bool InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
  {
      if (returnFlag == null) {
          SetreturnFlag(new Melmedex.Core.Commands.Output<System.Boolean>());
      }
      context.InvokeAsync(progressMonitor, this).Wait();
      return returnFlag.Get();
  }

  /// <summary>
  /// Starts Polydata given a Polyflow Setup Container.  Polydata will be run in batch mode to execute the console file.
  /// (More specialized version of the 'edit', but with no stop, if an error is encountered during the update.)
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public Melmedex.Core.Commands.Output<System.Boolean> InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
  {
      if (returnFlag == null) {
          SetreturnFlag(new Melmedex.Core.Commands.Output<System.Boolean>());
      }
      context.InvokeAsync(progressMonitor, this);
      return returnFlag;
  }

  #endregion

  #region ICommand Support

  /// The private _arguments_ property is used to track explicitly specified arguments, for use by the
  /// chaining validation logic.
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  private List<string> _arguments_ {
      get {
          if (_argumentsList_ == null) {
              _argumentsList_ = new List<string>();
          }
          return _argumentsList_;
      }
  }

  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  private List<string> _argumentsList_;

  #endregion
  }
}
