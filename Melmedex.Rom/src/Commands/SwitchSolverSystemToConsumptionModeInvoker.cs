using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using System.CodeDom.Compiler;

namespace Melmedex.Rom.Commands

{
    /// <summary>
    /// Invoke the method SwitchSolverSystemToConsumptionMode
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SwitchSolverSystemToConsumptionModeInvoker
    {
        /// <summary>
        /// Invokes the SwitchSolverSystemToConsumptionMode command on the target object.
        /// Switch the solver system mode preventing the re-training when calling evaluated()
        /// <para>
        /// 
        /// </para>
        /// </summary>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, string SolverSystemId)
        {
            SwitchSolverSystemToConsumptionModeInvoker invoker = new SwitchSolverSystemToConsumptionModeInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            return context.InvokeAsync(Name, invoker._args);
        }

        /// <summary>
        /// Invokes the SwitchSolverSystemToConsumptionMode command on the target object.
        /// Switch the solver system mode preventing the re-training when calling evaluated()
        /// <para>
        /// 
        /// </para>
        /// </summary>
        public static void InvokeAndWait(IProtectedContext context, string SolverSystemId)
        {
            SwitchSolverSystemToConsumptionModeInvoker invoker = new SwitchSolverSystemToConsumptionModeInvoker();
            invoker.SetSolverSystemId(SolverSystemId);
            context.InvokeAsync(Name, invoker._args).Wait();
        }

        public static SwitchSolverSystemToConsumptionModeInvoker Create()
        {
            return new SwitchSolverSystemToConsumptionModeInvoker();
        }

        /// <summary>
        /// The id of the solver system to switch to consumption mode
      
        /// </summary>
        public SwitchSolverSystemToConsumptionModeInvoker SetSolverSystemId(string SolverSystemId)
        {
            _args["SolverSystemId"] = SolverSystemId;
            return this;
        }
        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// Write-back all member values before invoking
        /// </summary>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        /// <summary>
        /// Name of the command to invoke
        /// </summary>
        public static string Name = "SwitchSolverSystemToConsumptionMode";
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
