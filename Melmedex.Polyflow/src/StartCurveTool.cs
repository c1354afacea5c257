using System.Collections.Generic;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Threading.Base;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Starts Polycurve (curves viewer) given a Polyflow Solution Container
  /// <example> 
  /// <code>
  ///     solution1.StartCurveTool()
  /// </code>
  ///     This command will launch Polycurve of the selected Solution cell. 
  /// </example>
  /// </summary>
  [CommandAttribute("StartCurveTool", Namespace="Polyflow", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Public_)]
  [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSolution", "StartCurveTool")]
  public class StartCurveTool : ICommand
  {
    #region Command arguments
    /// <summary>
    /// Command argument giving the Polyflow Solution Container
    /// </summary>
    [ParameterAttribute()]
    public DataContainerReference SolutionContainer;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public bool _IsArgListProcessed_;

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    private List<string> _argumentsList_;

    #endregion // Command arguments

    public void Execute(IFullContext context)
    {
      // We need to convert from DataContainerReference to IContainerBase<>
      // The error case returns null and the PolyflowSolution class implements
      // IContainerBase<>
      PolyflowSolution solutionObject = (PolyflowSolution) Utilities.GetPolyflowResObject(this.SolutionContainer, context);
      // Error management
      if (solutionObject == null)
	      return;

      solutionObject.StartPolycurve(context);
    } // Execute()

    #region Command invokation methods
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      return context.InvokeAsync(cmd);
    } // InvokeAsync(IProtectedContext, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      var invokeConfig = new InvokeConfiguration();
      invokeConfig.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfig, cmd).Wait();
    } // InvokeAndWait(IProtectedContext, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      return context.InvokeAsync(progressMonitor, cmd);
    } // InvokeAsync(IProtectedContext, Melmedex.Core.ProgressMonitoring.IProgressMonitor, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      var invokeConfig = new InvokeConfiguration();
      invokeConfig.WillBeWaitedFor = true;
      invokeConfig.ProgressMonitor = progressMonitor;
      context.InvokeAsync(invokeConfig, cmd).Wait();
    } // InvokeAndWait(IProtectedContext, Melmedex.Core.ProgressMonitoring.IProgressMonitor, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      return context.InvokeAsync(invokeConfiguration, cmd);
    } // InvokeAsync(IProtectedContext, InvokeConfiguration, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      context.InvokeAsync(invokeConfiguration, cmd).Wait();
    } // InvokeAndWait(IProtectedContext, InvokeConfiguration, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      return CurrentContext.AsCommandContext.InvokeAsync(cmd);
    } // InvokeAsync(DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      var invokeConfig = new InvokeConfiguration();
      invokeConfig.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfig, cmd).Wait();
    } // InvokeAndWait(DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd);
    } // InvokeAsync(InvokeConfiguration, DataContainerReference)

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      invokeConfiguration = invokeConfiguration.Clone();
      invokeConfiguration.WillBeWaitedFor = true;
      CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, cmd).Wait();
    } // InvokeAndWait(InvokeConfiguration, DataContainerReference)
    #endregion // Command invokation methods

    #region Convenience methods for creating and chaining analysis result nodes
    /// <summary>
    /// Creates a new command instance.
    /// This can be useful for creating command sequence chains.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static StartCurveTool Create()
    {
      return new StartCurveTool();
    }

    /// <summary>
    /// Creates a new command instance for the results of DataContainerReference.
    /// This can be useful for creating command sequence chains.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static StartCurveTool Create(DataContainerReference SolutionContainer)
    {
      var cmd = new StartCurveTool();
      cmd.SetSolutionContainer(SolutionContainer);
      return cmd;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public StartCurveTool SetSolutionContainer(DataContainerReference new_SolutionContainer)
    {
      SolutionContainer = new_SolutionContainer;
      _arguments_.Add("SolutionContainer");
      return this;
    }
    #endregion // Convenience methods for creating and chaining analysis result nodes

    #region Explicit ICommand implementation
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(IProtectedContext context)
    {
      context.InvokeAsync(this).Wait();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public CommandAsyncResult InvokeAsync(IProtectedContext context)
    {
      return context.InvokeAsync(this);
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      context.InvokeAsync(progressMonitor, this).Wait();
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, IProtectedContext context)
    {
      return context.InvokeAsync(progressMonitor, this);
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public IEnumerable<string> _SpecifiedArguments_
    {
      get { return _argumentsList_; }
      set { _argumentsList_ = new List<string>(value); }
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static string _GetDocumentation_(string paramName)
    {
      if (paramName.Length == 0)
        return "<summary>\r\n Starts Polycurve (curves viewer) given a Polyflow Solution Container\r\n <example> \r\n <code>\r\n     solution1.StartCurveTool()\r\n </code>\r\n     This command will launch Polycurve of the selected Solution cell. \r\n </example>\r\n </summary>";
      if (paramName == "SolutionContainer")
        return "Command argument giving the Polyflow Solution Container";
      return null;
    }

    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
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
    #endregion // Explicit ICommand implementation
  } // StartCurveTool
} // Melmedex.Polyflow
