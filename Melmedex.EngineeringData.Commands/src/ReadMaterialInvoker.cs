using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for ReadMaterial command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class ReadMaterialInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "ReadMaterial";

    /// <summary>
    /// Invoker for ReadMaterial command.
    /// </summary>
    static public Output<DataReference> InvokeAsync(
      IProtectedContext context,
      DataContainerReference TargetContainer,
      String Name,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMaterialInvoker();
      invoker.SetTargetContainer(TargetContainer);
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataReference>();
      invoker.SetMaterial(outputs);
      context.InvokeAsync(ReadMaterialInvoker.Name, invoker._args);
      return outputs;
    }

    /// <summary>
    /// Invoker for ReadMaterial command.
    /// </summary>
    static public DataReference InvokeAndWait(
      IProtectedContext context,
      DataContainerReference TargetContainer,
      String Name,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMaterialInvoker();
      invoker.SetTargetContainer(TargetContainer);
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataReference>();
      invoker.SetMaterial(outputs);
      context.InvokeAsync(ReadMaterialInvoker.Name, invoker._args).Wait();
      return outputs.Get();
    }

    /// <summary>
    /// Factory method for ReadMaterial command.
    /// </summary>
    public static ReadMaterialInvoker Create()
    {
      return new ReadMaterialInvoker();
    }

    /// <summary>
    /// Set the value of TargetContainer.
    /// Reference to the container to read the Material into
    /// </summary>
    public ReadMaterialInvoker SetTargetContainer(DataContainerReference TargetContainer)
    {
      _args["TargetContainer"] = TargetContainer;
      return this;
    }

    /// <summary>
    /// Set the value of Name.
    /// (no summary)
    /// </summary>
    public ReadMaterialInvoker SetName(String Name)
    {
      _args["Name"] = Name;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// (no summary)
    /// </summary>
    public ReadMaterialInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// (no summary)
    /// </summary>
    public ReadMaterialInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// (no summary)
    /// </summary>
    public ReadMaterialInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
      return this;
    }

    /// <summary>
    /// Set the value of Material.
    /// Reference to the read Material
    /// </summary>
    public ReadMaterialInvoker SetMaterial(Output<DataReference> Material)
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
