using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Polyflow
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ReleaseSolutionConnectionInvoker
    {
        /// <summary>
        /// Executes the ReleaseSolutionConnection action in Polyflow asynchronously.
        /// </summary>
        /// <param name="context">The calling context.</param>
        /// <param name="Entity">May either be a PolyflowSolution or a project item connected to PolyflowSolution.</param>
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, System.Object ConnectionKey)
        {
            ReleaseSolutionConnectionInvoker invoker = new ReleaseSolutionConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            return ((IQueryContext)context).InvokeAsync(Name, invoker._args);
        }
        /// <summary>
        /// Executes the ReleaseSolutionConnection action in Polyflow and waits for it to finish.
        /// </summary>
        /// <param name="context">The calling context.</param>
        /// <param name="Entity">May either be a PolyflowSolution or a project item connected to PolyflowSolution.</param>
        public static void InvokeAndWait(IProtectedContext context, DataReference Entity, System.Object ConnectionKey)
        {
            ReleaseSolutionConnectionInvoker invoker = new ReleaseSolutionConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetConnectionKey(ConnectionKey);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
        }
        /// <summary>The name of the query to invoke.</summary>
        public static string Name = "ReleaseSolutionConnection";

        /// <summary>
        /// Creates a new ReleaseSolutionConnectionInvoker.
        /// </summary>
        public static ReleaseSolutionConnectionInvoker Create()
        {
            return new ReleaseSolutionConnectionInvoker();
        }

        /// <summary>
        /// Sets the Entity argument of this invocation. May either be a PolyflowSolution or a project item connected to PolyflowSolution.
        /// </summary>
        ///<param name="Entity">May either be a PolyflowSolution or a project item connected to PolyflowSolution.</param> 
        public ReleaseSolutionConnectionInvoker SetEntity(DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }
        /// <summary>
        /// Sets the ConnectionKey argument of this invocation.
        /// </summary>
        ///<param name="ConnectionKey">The key of the connection to release.</param> 
        public ReleaseSolutionConnectionInvoker SetConnectionKey(System.Object ConnectionKey)
        {
            this._args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        /// <summary>
        /// Executes the ReleaseSolutionConnection action in Polyflow and waits for it to finish.
        /// </summary>
        /// <param name="context">The calling context.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Executes the ReleaseSolutionConnection action in Polyflow asynchronously.
        /// </summary>
        /// <param name="context">The calling context.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
