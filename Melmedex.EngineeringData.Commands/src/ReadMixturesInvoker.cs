using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for ReadMixtures command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class ReadMixturesInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "ReadMixtures";

    /// <summary>
    /// Invoker for ReadMixtures command.
    /// </summary>
    static public Output<DataReferenceSet> InvokeAsync(
      IProtectedContext context,
      DataContainerReference Container,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMixturesInvoker();
      invoker.SetContainer(Container);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataReferenceSet>();
      invoker.SetMixtureList(outputs);
      context.InvokeAsync(Name, invoker._args);
      return outputs;
    }

    /// <summary>
    /// Invoker for ReadMixtures command.
    /// </summary>
    static public DataReferenceSet InvokeAndWait(
      IProtectedContext context,
      DataContainerReference Container,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new ReadMixturesInvoker();
      invoker.SetContainer(Container);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataReferenceSet>();
      invoker.SetMixtureList(outputs);
      context.InvokeAsync(Name, invoker._args).Wait();
      return outputs.Get();
    }

    /// <summary>
    /// Factory method for ReadMixtures command.
    /// </summary>
    public static ReadMixturesInvoker Create()
    {
      return new ReadMixturesInvoker();
    }

    /// <summary>
    /// Set the value of Container.
    /// (no summary)
    /// </summary>
    public ReadMixturesInvoker SetContainer(DataContainerReference Container)
    {
      _args["Container"] = Container;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// (no summary)
    /// </summary>
    public ReadMixturesInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// (no summary)
    /// </summary>
    public ReadMixturesInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// (no summary)
    /// </summary>
    public ReadMixturesInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
      return this;
    }

    /// <summary>
    /// Set the value of MixtureList.
    /// (no summary)
    /// </summary>
    public ReadMixturesInvoker SetMixtureList(Output<DataReferenceSet> MixtureList)
    {
      _args["MixtureList"] = MixtureList;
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
