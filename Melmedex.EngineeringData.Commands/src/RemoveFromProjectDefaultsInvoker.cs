using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for RemoveFromProjectDefaults command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class RemoveFromProjectDefaultsInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "RemoveFromProjectDefaults";

    /// <summary>
    /// Invoker for RemoveFromProjectDefaults command.
    /// </summary>
    static public CommandAsyncResult InvokeAsync(
      IProtectedContext context,
      String Name,
      String Source,
      String Company,
      String ProviderName,
      String ItemType)
    {
      var invoker = new RemoveFromProjectDefaultsInvoker();
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      invoker.SetItemType(ItemType);
      return context.InvokeAsync(RemoveFromProjectDefaultsInvoker.Name, invoker._args);
    }

    /// <summary>
    /// Invoker for RemoveFromProjectDefaults command.
    /// </summary>
    static public void InvokeAndWait(
      IProtectedContext context,
      String Name,
      String Source,
      String Company,
      String ProviderName,
      String ItemType)
    {
      var invoker = new RemoveFromProjectDefaultsInvoker();
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      invoker.SetItemType(ItemType);
      context.InvokeAsync(RemoveFromProjectDefaultsInvoker.Name, invoker._args).Wait();
    }

    /// <summary>
    /// Factory method for RemoveFromProjectDefaults command.
    /// </summary>
    public static RemoveFromProjectDefaultsInvoker Create()
    {
      return new RemoveFromProjectDefaultsInvoker();
    }

    /// <summary>
    /// Set the value of Name.
    /// Name of the item to remove from project defaults.
    /// </summary>
    public RemoveFromProjectDefaultsInvoker SetName(String Name)
    {
      _args["Name"] = Name;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// Source of the item to remove from project defaults.
    /// </summary>
    public RemoveFromProjectDefaultsInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// Company name of the item to remove from project defaults.
    /// </summary>
    public RemoveFromProjectDefaultsInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// Material provider name.
    /// </summary>
    public RemoveFromProjectDefaultsInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
      return this;
    }

    /// <summary>
    /// Set the value of ItemType.
    /// (no summary)
    /// </summary>
    public RemoveFromProjectDefaultsInvoker SetItemType(String ItemType)
    {
      _args["ItemType"] = ItemType;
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
