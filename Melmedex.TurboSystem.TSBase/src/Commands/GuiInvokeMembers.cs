using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

// Invoke members, in the shape of the generated ones, that the GUI operations (Melmedex.TurboSystem.Gui) call and
// no caller in this assembly does: forms with a progress monitor, and forms without a context (they run in the
// current context). Each class already has its Invoker class in its own file, which the build's generator would write again.
namespace Melmedex.TurboSystem.TSBase.Commands
{
    public partial class CreateGeometryFromBladeDesignCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new CreateGeometryFromBladeDesignCommand { Container = Container }).Wait();
        }
    }

    public partial class ReinitializeTurboGridMeshCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            context.InvokeAsync(new ReinitializeTurboGridMeshCommand { Container = Container }).Wait();
        }
    }

    public partial class ImportSelectedBladerowCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Filename)
        {
            context.InvokeAsync(new ImportSelectedBladerowCommand { Container = Container, Filename = Filename }).Wait();
        }
    }

    public partial class ReadTurboSetupFileCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Filename)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new ReadTurboSetupFileCommand { Container = Container, Filename = Filename }).Wait();
        }
    }

    public partial class WriteTurboSetupFileCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, string Filename)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new WriteTurboSetupFileCommand { Container = Container, Filename = Filename }).Wait();
        }
    }

    public partial class CreatePerformanceMapFromTurboSetupCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            var cmd = new CreatePerformanceMapFromTurboSetupCommand { Container = Container, turboFlowRef = new Output<DataReference>() };
            context.InvokeAsync(progressMonitor, cmd).Wait();
            return cmd.turboFlowRef.Get();
        }
    }

    public partial class CreateTFFromVistaToolsCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool UseBladegen)
        {
            context.InvokeAsync(progressMonitor, new CreateTFFromVistaToolsCommand { Container = Container, UseBladegen = UseBladegen }).Wait();
        }
    }

    public partial class CreateThroughflowFromVistaToolsCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool UseBladegen)
        {
            context.InvokeAsync(progressMonitor, new CreateThroughflowFromVistaToolsCommand { Container = Container, UseBladegen = UseBladegen }).Wait();
        }
    }

    public partial class CreateTurboflowFromVistaToolsCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool UseBladegen)
        {
            context.InvokeAsync(progressMonitor, new CreateTurboflowFromVistaToolsCommand { Container = Container, UseBladegen = UseBladegen }).Wait();
        }
    }
}
