/*
 * Gives each Polyflow command class a pair of static entry points, InvokeAsync and InvokeAndWait.
 * Each one hands its arguments unchanged, and in the same order, to the matching static member of
 * that command's invoker class, and returns what that member returns. Most commands take an
 * IProtectedContext and a container reference and yield a CommandAsyncResult or nothing.
 * GetSetupStatus instead takes an IQueryContext and yields a ComponentState, EditSetup yields a
 * bool, and CreateSolution takes only a name and yields a DataContainerReference. No member adds
 * logic of its own, so changing a signature here means changing the invoker to match.
 */
namespace Melmedex.Polyflow
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.ProjectSchematic.Queries;

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class InitSetupPreferences
    {
        /// <summary>
        /// Returns the invoker's CommandAsyncResult as it is, so the caller gets whatever result
        /// object the invoker builds.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
        {
            return InitSetupPreferencesInvoker.InvokeAsync(context, SetupContainer);
        }
        /// <summary>
        /// Same arguments to the invoker's InvokeAndWait. Nothing is returned to the caller.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer)
        {
            InitSetupPreferencesInvoker.InvokeAndWait(context, SetupContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class SetMeshFile
    {
        /// <summary>
        /// FilePath follows SetupContainer both here and in the forwarded call. Their types differ,
        /// so swapping them would not compile.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            return SetMeshFileInvoker.InvokeAsync(context, SetupContainer, FilePath);
        }
        /// <summary>
        /// Mirrors InvokeAsync with identical arguments and returns nothing.
        /// </summary>
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, string FilePath)
        {
            SetMeshFileInvoker.InvokeAndWait(context, SetupContainer, FilePath);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class ResetExternalDataOutput
    {
        /// <summary>
        /// Takes any container reference, named Container rather than SetupContainer, and forwards
        /// it untouched.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            return ResetExternalDataOutputInvoker.InvokeAsync(context, Container);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            ResetExternalDataOutputInvoker.InvokeAndWait(context, Container);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class DeleteAllParameters
    {
        /// <summary>
        /// The short type names come from the using directives. They are the same Melmedex.Core
        /// types that the fully qualified signatures above spell out.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer)
        {
            return DeleteAllParametersInvoker.InvokeAsync(context, SetupContainer);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer)
        {
            DeleteAllParametersInvoker.InvokeAndWait(context, SetupContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class StartPreferences
    {
        /// <summary>
        /// Forwards only the context and container. Any further input has to come from the invoker
        /// itself.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            return StartPreferencesInvoker.InvokeAsync(context, Container);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            StartPreferencesInvoker.InvokeAndWait(context, Container);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class GetSetupStatus
    {
        /// <summary>
        /// Runs against an IQueryContext rather than an IProtectedContext, and returns the
        /// invoker's Output&lt;ComponentState&gt; instead of a CommandAsyncResult.
        /// </summary>
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            return GetSetupStatusInvoker.InvokeAsync(context, Container);
        }
        /// <summary>
        /// Returns the ComponentState from the invoker unchanged.
        /// </summary>
        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            return GetSetupStatusInvoker.InvokeAndWait(context, Container);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class CreateParameters
    {
        /// <summary>
        /// updfilename is passed through as given, with no check here. Any validation is left to
        /// CreateParametersInvoker.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string updfilename)
        {
            return CreateParametersInvoker.InvokeAsync(context, SetupContainer, updfilename);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string updfilename)
        {
            CreateParametersInvoker.InvokeAndWait(context, SetupContainer, updfilename);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class ConvertPolycemFile
    {
        /// <summary>
        /// NeutralFilePath is forwarded without a null or existence check.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string NeutralFilePath)
        {
            return ConvertPolycemFileInvoker.InvokeAsync(context, SetupContainer, NeutralFilePath);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string NeutralFilePath)
        {
            ConvertPolycemFileInvoker.InvokeAndWait(context, SetupContainer, NeutralFilePath);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class ConvertGambitFile
    {
        /// <summary>
        /// Same signature as the ConvertPolycemFile members but routed to a different invoker, so
        /// the two must not be merged.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string NeutralFilePath)
        {
            return ConvertGambitFileInvoker.InvokeAsync(context, SetupContainer, NeutralFilePath);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string NeutralFilePath)
        {
            ConvertGambitFileInvoker.InvokeAndWait(context, SetupContainer, NeutralFilePath);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class StartStatisticsTool
    {
        /// <summary>
        /// Takes a solution container, not a setup container, and forwards it unchanged.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SolutionContainer)
        {
            return StartStatisticsToolInvoker.InvokeAsync(context, SolutionContainer);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SolutionContainer)
        {
            StartStatisticsToolInvoker.InvokeAndWait(context, SolutionContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class StartMaterialsTool
    {
        /// <summary>
        /// Forwards the setup container as given.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer)
        {
            return StartMaterialsToolInvoker.InvokeAsync(context, SetupContainer);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer)
        {
            StartMaterialsToolInvoker.InvokeAndWait(context, SetupContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class StartFuseTool
    {
        /// <summary>
        /// Forwards the setup container as given.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer)
        {
            return StartFuseToolInvoker.InvokeAsync(context, SetupContainer);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer)
        {
            StartFuseToolInvoker.InvokeAndWait(context, SetupContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class StartDiagnosticsTool
    {
        /// <summary>
        /// Like the statistics tool, this works on a solution container.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SolutionContainer)
        {
            return StartDiagnosticsToolInvoker.InvokeAsync(context, SolutionContainer);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SolutionContainer)
        {
            StartDiagnosticsToolInvoker.InvokeAndWait(context, SolutionContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class SetResultsPreferences
    {
        /// <summary>
        /// solverRestartMode is typed object, so any value compiles here and reaches the invoker as
        /// it is. The three string keys follow in the order result, restart, csv, and a mix-up
        /// among them would not be caught by the compiler.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, object solverRestartMode, string resultKey, string restartKey, string csvKey)
        {
            return SetResultsPreferencesInvoker.InvokeAsync(context, SolutionContainer, solverRestartMode, resultKey, restartKey, csvKey);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SolutionContainer, object solverRestartMode, string resultKey, string restartKey, string csvKey)
        {
            SetResultsPreferencesInvoker.InvokeAndWait(context, SolutionContainer, solverRestartMode, resultKey, restartKey, csvKey);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class SetMeshPreferences
    {
        /// <summary>
        /// meshRestartMode is also typed object and is passed through unchecked, followed by
        /// meshKey.
        /// </summary>
        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, object meshRestartMode, string meshKey)
        {
            return SetMeshPreferencesInvoker.InvokeAsync(context, SetupContainer, meshRestartMode, meshKey);
        }
        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference SetupContainer, object meshRestartMode, string meshKey)
        {
            SetMeshPreferencesInvoker.InvokeAndWait(context, SetupContainer, meshRestartMode, meshKey);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class EditSetup
    {
        /// <summary>
        /// Returns the invoker's Output&lt;bool&gt;. templateMode precedes ConsoleFilePath in both
        /// the signature and the forwarded call.
        /// </summary>
        public static Output<bool> InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
        {
            return EditSetupInvoker.InvokeAsync(context, SetupContainer, templateMode, ConsoleFilePath);
        }
        /// <summary>
        /// Returns the bool from the invoker unchanged.
        /// </summary>
        public static bool InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, bool templateMode, string ConsoleFilePath)
        {
            return EditSetupInvoker.InvokeAndWait(context, SetupContainer, templateMode, ConsoleFilePath);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class Edit
    {
        /// <summary>
        /// Forwards only the context and setup container, unlike EditSetup, which also takes a mode
        /// and a file path.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer)
        {
            return EditInvoker.InvokeAsync(context, SetupContainer);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer)
        {
            EditInvoker.InvokeAndWait(context, SetupContainer);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class CreateSolution
    {
        /// <summary>
        /// The only command here with no container argument. The name alone goes to the invoker,
        /// and an Output&lt;DataContainerReference&gt; comes back.
        /// </summary>
        public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name)
        {
            return CreateSolutionInvoker.InvokeAsync(context, Name);
        }
        /// <summary>
        /// Returns the DataContainerReference the invoker yields.
        /// </summary>
        public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name)
        {
            return CreateSolutionInvoker.InvokeAndWait(context, Name);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class ConvertFluentFile
    {
        /// <summary>
        /// FluentFilePath is forwarded as given, after the setup container.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference SetupContainer, string FluentFilePath)
        {
            return ConvertFluentFileInvoker.InvokeAsync(context, SetupContainer, FluentFilePath);
        }
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference SetupContainer, string FluentFilePath)
        {
            ConvertFluentFileInvoker.InvokeAndWait(context, SetupContainer, FluentFilePath);
        }
    }

    /// <summary>Static invoke members of the command, through its invoker.</summary>
    partial class ClearTemporaryFiles
    {
        /// <summary>
        /// Takes any container reference and forwards it unchanged.
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            return ClearTemporaryFilesInvoker.InvokeAsync(context, Container);
        }
        /// <summary>
        /// Same single container, passed to the invoker's InvokeAndWait. Nothing is returned.
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            ClearTemporaryFilesInvoker.InvokeAndWait(context, Container);
        }
    }
}
