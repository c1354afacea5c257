using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for RemoveMaterial command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class RemoveMaterialInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "RemoveMaterial";

    /// <summary>
    /// Invoker for RemoveMaterial command.
    /// </summary>
    static public CommandAsyncResult InvokeAsync(
      IProtectedContext context,
      DataReference Mixture,
      DataReference Material)
    {
      var invoker = new RemoveMaterialInvoker();
      invoker.SetMixture(Mixture);
      invoker.SetMaterial(Material);
      return context.InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invoker for RemoveMaterial command.
    /// </summary>
    static public void InvokeAndWait(
      IProtectedContext context,
      DataReference Mixture,
      DataReference Material)
    {
      var invoker = new RemoveMaterialInvoker();
      invoker.SetMixture(Mixture);
      invoker.SetMaterial(Material);
      context.InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Factory method for RemoveMaterial command.
    /// </summary>
    public static RemoveMaterialInvoker Create()
    {
      return new RemoveMaterialInvoker();
    }

    /// <summary>
    /// Set the value of Mixture.
    /// (no summary)
    /// </summary>
    public RemoveMaterialInvoker SetMixture(DataReference Mixture)
    {
      _args["Mixture"] = Mixture;
      return this;
    }

    /// <summary>
    /// Set the value of Material.
    /// (no summary)
    /// </summary>
    public RemoveMaterialInvoker SetMaterial(DataReference Material)
    {
      _args["Material"] = Material;
      return this;
    }

    /// <summary>
    /// Invoke command.
    /// </summary>
    public void InvokeAndWait(
      IProtectedContext context)
    {
      context.InvokeAsync(Name, _args).Wait();
    }

    /// <summary>
    /// Invoke command.
    /// </summary>
    public CommandAsyncResult InvokeAsync(
      IProtectedContext context)
    {
      return context.InvokeAsync(Name, _args);
    }

    private ArgumentDictionary _args = new ArgumentDictionary();
  }
}
