using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Rom.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateEvaluationSnapshotInvoker
    {
        public static string Name = "CreateEvaluationSnapshot";
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Set Solver System Id
        /// </summary>
        /// <param name="SolverSystemId">System identifier</param>
        public CreateEvaluationSnapshotInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
        /// <summary>
        /// Set Design Point
        /// </summary>
        /// <param name="DesignPoint">The design point.</param>
        public CreateEvaluationSnapshotInvoker SetDesignPoint(Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            _args["DesignPoint"] = DesignPoint;
            return this;
        }


        /// <summary>
        /// Set Snapshot Path
        /// </summary>
        public CreateEvaluationSnapshotInvoker SetSnapshotPath(Melmedex.Core.Commands.Output<System.String> SnapshotPath)
        {
            _args["SnapshotPath"] = SnapshotPath;
            return this;
        }

        public static Melmedex.Core.Commands.Output<System.String> InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String SolverSystemId, Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            var commandInvoker = new CreateEvaluationSnapshotInvoker();
            commandInvoker.SetSolverSystemId(SolverSystemId);
            commandInvoker.SetDesignPoint(DesignPoint);
            var output = new Melmedex.Core.Commands.Output<System.String>();
            commandInvoker.SetSnapshotPath(output);
            context.InvokeAsync(Name, commandInvoker._args);
            return output;
        }


        public static System.String InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String SolverSystemId, Melmedex.Core.DataModel.DataReference DesignPoint)
        {
            var commandInvoker = new CreateEvaluationSnapshotInvoker();
            commandInvoker.SetSolverSystemId(SolverSystemId);
            commandInvoker.SetDesignPoint(DesignPoint);
            var output = new Melmedex.Core.Commands.Output<System.String>();
            commandInvoker.SetSnapshotPath(output);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
            return output.Get();
        }



        public static CreateEvaluationSnapshotInvoker Create()
        {
            return new CreateEvaluationSnapshotInvoker();
        }

        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }
        public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

    }
}
