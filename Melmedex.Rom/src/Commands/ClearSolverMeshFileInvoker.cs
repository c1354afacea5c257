using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Rom.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ClearSolverMeshFileInvoker
    {
        public static string Name = "ClearSolverMeshFile";
        ArgumentDictionary _args = new ArgumentDictionary();

        /// <summary>
        /// Set Solver System Id
        /// </summary>
        /// <param name="SolverSystemId">System identifier</param>
        public ClearSolverMeshFileInvoker SetSolverSystemId(System.String SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }

        public static Melmedex.Core.Commands.CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context, System.String SolverSystemId)
        {
            var commandInvoker = new ClearSolverMeshFileInvoker();
            commandInvoker.SetSolverSystemId(SolverSystemId);
            return context.InvokeAsync(Name, commandInvoker._args);
        }


        public static void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, System.String SolverSystemId)
        {
            var commandInvoker = new ClearSolverMeshFileInvoker();
            commandInvoker.SetSolverSystemId(SolverSystemId);
            context.InvokeAsync(Name, commandInvoker._args).Wait();
        }



        public static ClearSolverMeshFileInvoker Create()
        {
            return new ClearSolverMeshFileInvoker();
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
