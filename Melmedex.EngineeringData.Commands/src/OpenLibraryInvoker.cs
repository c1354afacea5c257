using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for OpenLibrary command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class OpenLibraryInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "OpenLibrary";

    /// <summary>
    /// Invoker for OpenLibrary command.
    /// </summary>
    static public Output<DataContainerReference> InvokeAsync(
      IProtectedContext context,
      String Name,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new OpenLibraryInvoker();
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataContainerReference>();
      invoker.SetLibrary(outputs);
      context.InvokeAsync(OpenLibraryInvoker.Name, invoker._args);
      return outputs;
    }

    /// <summary>
    /// Invoker for OpenLibrary command.
    /// </summary>
    static public DataContainerReference InvokeAndWait(
      IProtectedContext context,
      String Name,
      String Source,
      String Company,
      String ProviderName)
    {
      var invoker = new OpenLibraryInvoker();
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      var outputs = new Output<DataContainerReference>();
      invoker.SetLibrary(outputs);
      context.InvokeAsync(OpenLibraryInvoker.Name, invoker._args).Wait();
      return outputs.Get();
    }

    /// <summary>
    /// Factory method for OpenLibrary command.
    /// </summary>
    public static OpenLibraryInvoker Create()
    {
      return new OpenLibraryInvoker();
    }

    /// <summary>
    /// Set the value of Name.
    /// Name of the container including extension.
    /// </summary>
    public OpenLibraryInvoker SetName(String Name)
    {
      _args["Name"] = Name;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// Source of the Material provider.
    /// </summary>
    public OpenLibraryInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// Company name of the Material provider.
    /// </summary>
    public OpenLibraryInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// Material provider name.
    /// </summary>
    public OpenLibraryInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
      return this;
    }

    /// <summary>
    /// Set the value of Library.
    /// Reference to open container.
    /// </summary>
    public OpenLibraryInvoker SetLibrary(Output<DataContainerReference> Library)
    {
      _args["Library"] = Library;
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
