using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for ReadMaterialDeprecated command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class ReadMaterialDeprecatedInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "ReadMaterialDeprecated";

    /// <summary>
    /// Invoker for ReadMaterialDeprecated command.
    /// </summary>
    static public Output<DataReference> InvokeAsync(
      IProtectedContext context,
      DataContainerReference TargetContainer,
      String Name,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMaterialDeprecatedInvoker();
      invoker.SetTargetContainer(TargetContainer);
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataReference>();
      invoker.SetMaterial(outputs);
      context.InvokeAsync(ReadMaterialDeprecatedInvoker.Name, invoker._args);
      return outputs;
    }

    /// <summary>
    /// Invoker for ReadMaterialDeprecated command.
    /// </summary>
    static public DataReference InvokeAndWait(
      IProtectedContext context,
      DataContainerReference TargetContainer,
      String Name,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMaterialDeprecatedInvoker();
      invoker.SetTargetContainer(TargetContainer);
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataReference>();
      invoker.SetMaterial(outputs);
      context.InvokeAsync(ReadMaterialDeprecatedInvoker.Name, invoker._args).Wait();
      return outputs.Get();
    }

    /// <summary>
    /// Factory method for ReadMaterialDeprecated command.
    /// </summary>
    public static ReadMaterialDeprecatedInvoker Create()
    {
      return new ReadMaterialDeprecatedInvoker();
    }

    /// <summary>
    /// Set the value of TargetContainer.
    /// (no summary)
    /// </summary>
    public ReadMaterialDeprecatedInvoker SetTargetContainer(DataContainerReference TargetContainer)
    {
      _args["TargetContainer"] = TargetContainer;
      return this;
    }

    /// <summary>
    /// Set the value of Name.
    /// (no summary)
    /// </summary>
    public ReadMaterialDeprecatedInvoker SetName(String Name)
    {
      _args["Name"] = Name;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// (no summary)
    /// </summary>
    public ReadMaterialDeprecatedInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// (no summary)
    /// </summary>
    public ReadMaterialDeprecatedInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// (no summary)
    /// </summary>
    public ReadMaterialDeprecatedInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
      return this;
    }

    /// <summary>
    /// Set the value of Material.
    /// (no summary)
    /// </summary>
    public ReadMaterialDeprecatedInvoker SetMaterial(Output<DataReference> Material)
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
