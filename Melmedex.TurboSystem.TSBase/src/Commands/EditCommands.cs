using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Opens the editor of the Vista blade design held by a cell.
    /// </summary>
    [Command("EditVistaToolsBladeDesign", Namespace = "Turbo")]
    public partial class EditVistaToolsBladeDesignCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditVistaToolsBladeDesignCommand(); cmd.Container = Container;
            context.InvokeAsync(cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditVistaToolsBladeDesignCommand(); cmd.Container = Container;
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Container representing the Vista blade design cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            EditCommandHelper.First<VistaToolsDataObject>(context, Container).Edit(context);
        }
    }

    /// <summary>
    /// Opens the Turbo Setup editor of a Turbo Setup cell.
    /// </summary>
    [Command("EditTurboSetup", Namespace = "Turbo")]
    public partial class EditTurboSetupCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditTurboSetupCommand(); cmd.Container = Container;
            context.InvokeAsync(cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditTurboSetupCommand(); cmd.Container = Container;
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Container representing the Turbo Setup cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            EditCommandHelper.First<TurboSetup>(context, Container).Edit(context);
        }
    }

    /// <summary>
    /// Opens the Performance Map editor of a Performance Map cell.
    /// </summary>
    [Command("EditPerformanceMap", Namespace = "Turbo")]
    public partial class EditPerformanceMapCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditPerformanceMapCommand(); cmd.Container = Container;
            context.InvokeAsync(cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditPerformanceMapCommand(); cmd.Container = Container;
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Container representing the Performance Map cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            EditCommandHelper.First<PerformanceMap>(context, Container).Edit(context);
        }
    }

    /// <summary>
    /// Launches BladeGen on the case of a Blade Design (TurboGeometry) cell.
    /// </summary>
    [Command("EditBladeDesign", Namespace = "Turbo")]
    public partial class EditBladeDesignCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var cmd = new EditBladeDesignCommand(); cmd.Container = Container;
            context.InvokeAsync(cmd).Wait();
        }

        /// <summary>
        /// Container representing the Blade Design cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            EditCommandHelper.First<TurboGeometry>(context, Container).Edit(context);
        }
    }

    /// <summary>
    /// Opens TurboGrid on a Turbo Mesh cell, interactively or in batch, optionally with the
    /// topology suspended.
    /// </summary>
    [Command("EditMesh", Namespace = "Turbo")]
    public partial class EditMeshCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool Interactive, bool TopologySuspended)
        {
            var cmd = new EditMeshCommand(); cmd.Container = Container; cmd.Interactive = Interactive; cmd.TopologySuspended = TopologySuspended;
            context.InvokeAsync(cmd).Wait();
        }

        /// <summary>
        /// Container representing the Turbo Mesh cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Opens the editor with its user interface when true.
        /// </summary>
        [Parameter(IsOptional = true, Default = true)]
        public bool Interactive;

        /// <summary>
        /// Opens the editor with the mesh topology suspended.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool TopologySuspended;

        public void Execute(IFullContext context)
        {
            TurboMesh mesh = EditCommandHelper.First<TurboMesh>(context, Container);
            using (context.ContainerWriteLock(Container))
            {
                mesh.IsTopologySuspended = TopologySuspended;
            }
            mesh.OpenEditor(context, Interactive);
        }
    }

    /// <summary>
    /// Run when the external editor of a cell closed its case (ExitApp false) or quit (ExitApp
    /// true): the cell lets go of the editor.
    /// </summary>
    [Command("ExitExternalApp", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh", "Exit")] // the mesh cell's Exit after an update through its editor
    public partial class ExitExternalAppCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool ExitApp)
        {
            var cmd = new ExitExternalAppCommand(); cmd.Container = Container; cmd.ExitApp = ExitApp;
            context.InvokeAsync(cmd).Wait();
        }
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool ExitApp)
        {
            var cmd = new ExitExternalAppCommand(); cmd.Container = Container; cmd.ExitApp = ExitApp;
            return context.InvokeAsync(cmd);
        }

        /// <summary>
        /// Container whose editor closed.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// True when the application itself quit.
        /// </summary>
        [Parameter(IsOptional = true, Default = false)]
        public bool ExitApp;

        public void Execute(IFullContext context)
        {
            SourceDataObject source = EditCommandHelper.First<SourceDataObject>(context, Container);
            if (ExitApp)
                source.ShutdownSourceDataObject();
            else
                source.ReleaseEditor();
        }
    }

    /// <summary>
    /// Finds the first data object of a type in one of this add-in's cells.
    /// </summary>
    internal static class EditCommandHelper
    {
        internal static T First<T>(IFullContext context, DataContainerReference container) where T : class
        {
            using (context.ContainerReadLock(container))
            {
                foreach (var data in context.Project.GetContainerObject(container, TSBaseAddin.ContainerKey).GetAllDataObjects())
                {
                    if (data is T)
                        return (T)(object)data;
                }
            }
            throw new InvalidDataException("No " + typeof(T).Name + " object found in cell " + container + ".");
        }
    }
}
