using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.Commands
{
  /// <summary>
  /// Invoker for WriteMixtures command.
  /// </summary>
  [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
  public class WriteMixturesInvoker
  {
    /// <summary>
    /// Name of the command.
    /// </summary>
    static public String Name = "WriteMixtures";

    /// <summary>
    /// Invoker for WriteMixtures command.
    /// </summary>
    static public CommandAsyncResult InvokeAsync(
      IProtectedContext context,
      DataContainerReference ContainerReference,
      DataReferenceSet MixtureList,
      String FilePath,
      String Format,
      Boolean ReplaceMixture,
      Boolean OverwriteTarget)
    {
      var invoker = new WriteMixturesInvoker();
      invoker.SetContainerReference(ContainerReference);
      invoker.SetMixtureList(MixtureList);
      invoker.SetFilePath(FilePath);
      invoker.SetFormat(Format);
      invoker.SetReplaceMixture(ReplaceMixture);
      invoker.SetOverwriteTarget(OverwriteTarget);
      return context.InvokeAsync(Name, invoker._args);
    }

    /// <summary>
    /// Invoker for WriteMixtures command.
    /// </summary>
    static public void InvokeAndWait(
      IProtectedContext context,
      DataContainerReference ContainerReference,
      DataReferenceSet MixtureList,
      String FilePath,
      String Format,
      Boolean ReplaceMixture,
      Boolean OverwriteTarget)
    {
      var invoker = new WriteMixturesInvoker();
      invoker.SetContainerReference(ContainerReference);
      invoker.SetMixtureList(MixtureList);
      invoker.SetFilePath(FilePath);
      invoker.SetFormat(Format);
      invoker.SetReplaceMixture(ReplaceMixture);
      invoker.SetOverwriteTarget(OverwriteTarget);
      context.InvokeAsync(Name, invoker._args).Wait();
    }

    /// <summary>
    /// Factory method for WriteMixtures command.
    /// </summary>
    public static WriteMixturesInvoker Create()
    {
      return new WriteMixturesInvoker();
    }

    /// <summary>
    /// Set the value of ContainerReference.
    /// Resource location(it could be folder or XML file).
    /// </summary>
    public WriteMixturesInvoker SetContainerReference(DataContainerReference ContainerReference)
    {
      _args["ContainerReference"] = ContainerReference;
      return this;
    }

    /// <summary>
    /// Set the value of MixtureList.
    /// List of Mixtures to be written at the given file path.
    /// </summary>
    public WriteMixturesInvoker SetMixtureList(DataReferenceSet MixtureList)
    {
      _args["MixtureList"] = MixtureList;
      return this;
    }

    /// <summary>
    /// Set the value of FilePath.
    /// Path to export the Mixture.
    /// </summary>
    public WriteMixturesInvoker SetFilePath(String FilePath)
    {
      _args["FilePath"] = FilePath;
      return this;
    }

    /// <summary>
    /// Set the value of Format.
    /// Format to write.
    /// </summary>
    public WriteMixturesInvoker SetFormat(String Format)
    {
      _args["Format"] = Format;
      return this;
    }

    /// <summary>
    /// Set the value of ReplaceMixture.
    /// Folder structure will be updated with Mixtures which are put along with the exported Mixture.
    /// </summary>
    public WriteMixturesInvoker SetReplaceMixture(Boolean ReplaceMixture)
    {
      _args["ReplaceMixture"] = ReplaceMixture;
      return this;
    }

    /// <summary>
    /// Set the value of OverwriteTarget.
    /// </summary>
    public WriteMixturesInvoker SetOverwriteTarget(Boolean OverwriteTarget)
    {
      _args["OverwriteTarget"] = OverwriteTarget;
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
