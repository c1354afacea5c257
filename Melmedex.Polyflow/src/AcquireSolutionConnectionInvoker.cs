using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.Polyflow
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AcquireSolutionConnectionInvoker
    {
        /// <summary>
        /// Executes the AcquireSolutionConnection action in Polyflow asynchronously.
        /// </summary>
        /// <param name="context">The calling context.</param>
        /// <param name="Entity">May either be a PolyflowSolution or a project item connected to PolyflowSolution.</param>
        /// <param name="DataType">one of file types. </param>
        public static Output<System.Guid> InvokeAsync(IProtectedContext context, DataReference Entity, string DataType)
        {
            AcquireSolutionConnectionInvoker invoker = new AcquireSolutionConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Output<System.Guid> output = new Output<System.Guid>();
            invoker.SetConnectionKey(output);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args);
            return output;
        }
        /// <summary>
        /// Executes the AcquireSolutionConnection action in Polyflow and waits for it to finish.
        /// </summary>
        /// <param name="context">The calling context.</param>
        /// <param name="Entity">May either be a PolyflowSolution or a project item connected to PolyflowSolution.</param> 
        /// <param name="DataType">one of file types. </param>
        public static System.Guid InvokeAndWait(IProtectedContext context, DataReference Entity, string DataType)
        {
            AcquireSolutionConnectionInvoker invoker = new AcquireSolutionConnectionInvoker();
            invoker.SetEntity(Entity);
            invoker.SetDataType(DataType);
            Output<System.Guid> output = new Output<System.Guid>();
            invoker.SetConnectionKey(output);
            ((IQueryContext)context).InvokeAsync(Name, invoker._args).Wait();
            return output.Get();
        }
        /// <summary>The name of the query to invoke.</summary>
        public static string Name = "AcquireSolutionConnection";

        /// <summary>
        /// Creates a new AcquireSolutionConnectionInvoker.
        /// </summary>
        public static AcquireSolutionConnectionInvoker Create()
        {
            return new AcquireSolutionConnectionInvoker();
        }

        /// <summary>
        /// Sets the Entity argument of this invocation. May either be a PolyflowSolution or a project item connected to PolyflowSolution.
        /// </summary>
        ///<param name="Entity">May either be a PolyflowSolution or a project item connected to PolyflowSolution.</param> 
        public AcquireSolutionConnectionInvoker SetEntity(DataReference Entity)
        {
            this._args["Entity"] = Entity;
            return this;
        }
        /// <summary>
        /// Sets the DataType argument of this invocation.
        /// </summary>
        ///<param name="DataType">one of file types.</param> 
        public AcquireSolutionConnectionInvoker SetDataType(string DataType)
        {
            this._args["DataType"] = DataType;
            return this;
        }
        /// <summary>
        /// Sets an optional output parameter.
        /// </summary>
        public AcquireSolutionConnectionInvoker SetConnectionKey(object ConnectionKey)
        {
            this._args["ConnectionKey"] = ConnectionKey;
            return this;
        }
        /// <summary>
        /// Executes the AcquireSolutionConnection action in Polyflow and waits for it to finish.
        /// </summary>
        /// <param name="context">The calling context.</param>
        public void InvokeAndWait(IProtectedContext context)
        {
            ((IQueryContext)context).InvokeAsync(Name, _args).Wait();
        }
        /// <summary>
        /// Executes the AcquireSolutionConnection action in Polyflow asynchronously.
        /// </summary>
        /// <param name="context">The calling context.</param>
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
        private ArgumentDictionary _args = new ArgumentDictionary();
    }
}
