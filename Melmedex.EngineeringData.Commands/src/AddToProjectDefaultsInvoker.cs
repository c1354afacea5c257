using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for AddToProjectDefaults command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class AddToProjectDefaultsInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "AddToProjectDefaults";

    /// <summary>
    /// Invoker for AddToProjectDefaults command.
    /// </summary>
    static public CommandAsyncResult InvokeAsync(
      IProtectedContext context,
      String Name,
      String Source,
      String Company,
      String ProviderName,
      String ItemType)
    {
      var invoker = new AddToProjectDefaultsInvoker();
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      invoker.SetItemType(ItemType);
      return context.InvokeAsync(AddToProjectDefaultsInvoker.Name, invoker._args);
    }

    /// <summary>
    /// Invoker for AddToProjectDefaults command.
    /// </summary>
    static public void InvokeAndWait(
      IProtectedContext context,
      String Name,
      String Source,
      String Company,
      String ProviderName,
      String ItemType)
    {
      var invoker = new AddToProjectDefaultsInvoker();
      invoker.SetName(Name);
      invoker.SetSource(Source);
      invoker.SetCompany(Company);
      invoker.SetProviderName(ProviderName);
      invoker.SetItemType(ItemType);
      context.InvokeAsync(AddToProjectDefaultsInvoker.Name, invoker._args).Wait();
    }

    /// <summary>
    /// Factory method for AddToProjectDefaults command.
    /// </summary>
    public static AddToProjectDefaultsInvoker Create()
    {
      return new AddToProjectDefaultsInvoker();
    }

    /// <summary>
    /// Set the value of Name.
    /// Name of the item to add to project defaults.
    /// </summary>
    public AddToProjectDefaultsInvoker SetName(String Name)
    {
      _args["Name"] = Name;
      return this;
    }

    /// <summary>
    /// Set the value of Source.
    /// Source of the item to add to project defaults.
    /// </summary>
    public AddToProjectDefaultsInvoker SetSource(String Source)
    {
      _args["Source"] = Source;
      return this;
    }

    /// <summary>
    /// Set the value of Company.
    /// Company name of the item to add to project defaults.
    /// </summary>
    public AddToProjectDefaultsInvoker SetCompany(String Company)
    {
      _args["Company"] = Company;
      return this;
    }

    /// <summary>
    /// Set the value of ProviderName.
    /// Material provider name.
    /// </summary>
    public AddToProjectDefaultsInvoker SetProviderName(String ProviderName)
    {
      _args["ProviderName"] = ProviderName;
      return this;
    }

    /// <summary>
    /// Set the value of ItemType.
    /// (no summary)
    /// </summary>
    public AddToProjectDefaultsInvoker SetItemType(String ItemType)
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
