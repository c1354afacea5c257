using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for ReadMaterials command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class ReadMaterialsInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "ReadMaterials";

    /// <summary>
    /// Invoker for ReadMaterials command.
    /// </summary>
    static public CommandAsyncResult InvokeAsync(
      IProtectedContext context,
      DataContainerReference Container,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMaterialsInvoker();
      invoker.SetContainer(Container);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      return context.InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invoker for ReadMaterials command.
    /// </summary>
    static public void InvokeAndWait(
      IProtectedContext context,
      DataContainerReference Container,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMaterialsInvoker();
      invoker.SetContainer(Container);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      context.InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Factory method for ReadMaterials command.
    /// </summary>
    public static ReadMaterialsInvoker Create()
    {
      return new ReadMaterialsInvoker();
    }

    /// <summary>
    /// Set the value of Container.
    /// (no summary)
    /// </summary>
    public ReadMaterialsInvoker SetContainer(DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// (no summary)
    /// </summary>
    public ReadMaterialsInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// (no summary)
    /// </summary>
    public ReadMaterialsInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// (no summary)
    /// </summary>
    public ReadMaterialsInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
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
